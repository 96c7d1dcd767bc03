/*
 * Plays tk2d sprite animations, optionally after a delay, and reports each finished clip through
 * the static SpriteActionCompleteDelegate. During a delay the object is parked at local x -1000
 * and returned to its recorded local position when the clip starts.
 */
using UnityEngine;
using System.Collections;

public class ActionSprite : MonoBehaviour {

    public delegate void ActionCompleteDelegate(ActionSprite actionNum);
    /// <summary>
    /// Static, so every instance reports to the same handler and passes itself.
    /// </summary>
    public static ActionCompleteDelegate SpriteActionCompleteDelegate;

    private tk2dAnimatedSprite mAnimatedSprite;

    private string mActionName;
    private Vector3 mPos;
    private int mRotationZ;

    private bool mIsFlipX;
    public bool FlipX
    {
        set
        {
            // Writes to the sprite only on change; the field starts false, so assigning false
            // first leaves the sprite as authored.
            if (value != mIsFlipX)
            {
                mIsFlipX = value;
                mAnimatedSprite.FlipX = mIsFlipX;
            }
        }
    }

    private bool mIsFlipY;
    public bool FlipY
    {
        set
        {
            if (value != mIsFlipY)
            {
                mIsFlipY = value;
                mAnimatedSprite.FlipY = mIsFlipY;
            }
        }
    }

    public tk2dAnimatedSprite AnimatedSprite
    {
        get { return mAnimatedSprite; }
    }

    void Awake()
    {
        mAnimatedSprite = GetComponent<tk2dAnimatedSprite>();
        // Hooked in Awake, so every completed clip of this sprite triggers the static delegate.
        mAnimatedSprite.animationCompleteDelegate = AnimationCompleteDelegate;        
    }

    public void RandRotateZ(int maxZ)
    {
        if (maxZ == mRotationZ)
            return;
        mRotationZ = (int)(Util.RandPolar() * Util.RandRange(0, maxZ));
        mAnimatedSprite.transform.localRotation = Quaternion.Euler(0, 0, mRotationZ);
    }

    public void Play(string ActionName, float delay)
    {
        if (delay > 0)
        {
            mActionName = ActionName;
            // RandomPos..
            mPos.x += Util.RandRange(0, 15);
            mPos.y += Util.RandRange(0, 15);

            // Records the current local position before parking, so Delay can restore it.
            mPos = transform.localPosition;
            transform.localPosition = new Vector3(-1000, 0, 0);

            StartCoroutine(Delay(delay));



        }
        else
        {
            // Without a delay, the clip starts at once and in place.
            mAnimatedSprite.Play(ActionName);
        }
    }

    IEnumerator Delay(float delay)
    {
        yield return new WaitForSeconds(delay);

        transform.localPosition = mPos;
        mAnimatedSprite.Play(mActionName);
    }

    private void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId)
    {
        SpriteActionCompleteDelegate(this);
    }

}
