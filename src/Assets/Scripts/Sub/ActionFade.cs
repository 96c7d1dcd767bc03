/*
 * Awake wraps the first of UILabel, tk2dTextMesh or tk2dBaseSprite found on the object in an
 * RGBAClass. In and Out set start and end colours, and Update waits out the delay, then lerps
 * between them.
 */
using UnityEngine;

// 같은 오브젝트의 글자/스프라이트를 time 초 동안 나타나게(In) 하거나 사라지게(Out) 하고, 끝나면 알린다.
public class ActionFade : MonoBehaviour
{
	public delegate void CompleteDelegate(RGBAClass rgba);

	public CompleteDelegate Delegate_On;
	public CompleteDelegate Delegate_Out;

	private RGBAClass mRGBA;
	private Color mFrom, mTo;
	private float mTime, mDelay, mElapsed;
	private bool mIsRunning, mIsIn;

	void Awake()
	{
		Object target = GetComponent<UILabel>();
		if (target == null) target = GetComponent<tk2dTextMesh>();
		if (target == null) target = GetComponent<tk2dBaseSprite>();
		mRGBA = new RGBAClass(target);
	}

	public void In(float time, float delay, Color color)
	{
		Color from = color;
		// Fades from a fully transparent copy of the given colour up to the given alpha.
		from.a = 0f;
		Run(time, delay, from, color, true);
	}

	public void Out(float time, float delay)
	{
		// Fades from the current colour to the same RGB at zero alpha.
		Color to = mRGBA.color;
		to.a = 0f;
		Run(time, delay, mRGBA.color, to, false);
	}

	private void Run(float time, float delay, Color from, Color to, bool isIn)
	{
		mTime = time;
		mDelay = delay;
		mElapsed = 0f;
		mFrom = from;
		mTo = to;
		mIsIn = isIn;
		mIsRunning = true;
		// The start colour applies at once, so during the delay an In target is already invisible.
		mRGBA.color = from;
	}

	void Update()
	{
		if (!mIsRunning) return;

		mElapsed += Time.deltaTime;
		if (mElapsed < mDelay) return;

		// A zero time jumps straight to the end colour on the first frame after the delay.
		float ratio = mTime > 0f ? Mathf.Clamp01((mElapsed - mDelay) / mTime) : 1f;
		mRGBA.color = Color.Lerp(mFrom, mTo, ratio);
		if (ratio < 1f) return;

		mIsRunning = false;
		// Calling In or Out again before the end replaces the run without firing the earlier
		// callback.
		CompleteDelegate done = mIsIn ? Delegate_On : Delegate_Out;
		if (done != null) done(mRGBA);
	}
}
