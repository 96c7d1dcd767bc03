/*
 * Animates a floating number on a tk2d text mesh with iTween and reports completion through the
 * static NumberActionCompleteDelegate. Callers set the write-only Delay, Number, Direction and
 * Color, then call one of the RunAction methods. The delayed variants park the object away during
 * the wait and then restore its recorded world position. Damage and critical damage both end in a
 * shared jump, where mActionNum counts the pending tweens and each oncomplete callback decrements
 * it, firing the delegate at zero or below. The rise and drift variants fade the existing text
 * color and rely on a single completion.
 */
using UnityEngine;
using System.Collections;

public class ActionNumber : MonoBehaviour {

	public delegate void ActionCompleteDelegate(ActionNumber actionNum);
    /// <summary>
    /// Static, so one handler receives the completions of every ActionNumber instance, each passing
    /// itself as the argument.
    /// </summary>
    public static ActionCompleteDelegate NumberActionCompleteDelegate;

	private tk2dTextMesh mTextMesh;
	// Writing Property..
	public tk2dTextMesh TextMesh {get{return mTextMesh;}}
	
	// INPUT action parameter
	private float mDelay;
	/// <summary>
	/// Setter-only inputs that are read only when an action runs, so set them before calling a
	/// RunAction method.
	/// </summary>
	public float Delay {set{mDelay = value;}}
	private int mNumber;
	public int Number {set{mNumber = value;}}
	/// <summary>
	/// Multiplies the horizontal jump distance, so its sign picks the side the number drifts to.
	/// </summary>
	private int mDirection;
	public int Direction {set{mDirection = value;}}
	private Color mColor;
	public Color Color {set{mColor = value;}}
	
	// VAR
	private float mPosStartX;
	// Jump motion variable
	private float mHalfMoveY;
	/// <summary>
	/// Extra fall distance and extra fall time added at the peak, so the number lands lower than
	/// where it started.
	/// </summary>
	private float mHalfMoveMarginY;
	private float mHalfDuration; 
	private float mHalfDurationMargin;
	
	// simple number variable
	private int mActionNum;
	/// <summary>
	/// World position captured before the delay, used to restore the object and as the jump's
	/// horizontal origin.
	/// </summary>
	private Vector3 mPosStart;
	

    void Awake()
    {
        mTextMesh = GetComponent<tk2dTextMesh>();
    }

	void ActionNumberColorUpdate(Color value)
	{		
		mTextMesh.color = value;		
		// Commit makes tk2d rebuild the mesh so each color value from iTween's onupdate becomes
		// visible.
		mTextMesh.Commit();
	}
	
    void ActionNumberCompleteDelegate()
    {
        // Predecrement: with 3 pending (horizontal drift, fall and fade), the third completion
        // brings the count to 0 and fires the delegate.
        if ( --mActionNum <= 0)
        {
            NumberActionCompleteDelegate(this);
        }
    }
	// 0000000000000000000000000000000
	// Action functions 
	// 0000000000000000000000000000000

	IEnumerator RunAction_Plus_Wait()
    {	
		mPosStart = this.transform.position;
		// Parks the object at local z -2000 during the wait and puts it back afterwards; both
		// steps are skipped when there is no delay.
		if(mDelay > 0)
	    	this.transform.localPosition = new Vector3(0,0, -2000);
	    yield return new WaitForSeconds(mDelay);
		if(mDelay > 0)
			this.transform.position = mPosStart;
		
		float moveTo = PageManager.HEIGHT(28);
        // The rise takes 2 to 2.5 s, and the fade starts at about 20% and lasts 80%, so both end
        // together; e.g. 2.2 s gives about a 0.44 s delay and a 1.76 s fade.
        float duration = 2 + UnityEngine.Random.value * 0.5f;
        float fadeDuration = duration * 0.80f;
        iTween.MoveBy(gameObject, iTween.Hash("y", moveTo, "time", duration));

        // Only alpha changes from the current color. This path never raises mActionNum, so the
        // fade's completion fires the delegate while the count is 0 or less.
        Color fromColor = mTextMesh.color;
        Color toColor = new Color(fromColor.r, fromColor.g, fromColor.b, 0f);
        
		// fade out 
        iTween.ValueTo(gameObject, iTween.Hash("from", fromColor, "to", toColor,
                                               "time", fadeDuration, "delay", duration * 0.20016f,
        									   "onupdate", "ActionNumberColorUpdate"
        									   , "oncomplete", "ActionNumberCompleteDelegate"));
    }
		
    public void RunAction_Plus()
    {
        StartCoroutine(RunAction_Plus_Wait());
    }
	
	public void RunAction_Plus2()
    {
        // Drifts sideways for 1.75 to 2.25 s, right for a positive mNumber and left otherwise; the
        // fade starts at 30% and runs the remaining 70%.
        float delay = 1.75f + UnityEngine.Random.value * 0.5f;
		iTween.MoveBy(gameObject, iTween.Hash("x",(mNumber > 0 ? 1 : -1) *  PageManager.HEIGHT(20 + UnityEngine.Random.value * 20) , "time", delay));

        Color fromColor = mTextMesh.color;
		// to color..
        Color toColor = new Color(fromColor.r, fromColor.g, fromColor.b, 0f);
        // fade out 
        iTween.ValueTo(gameObject, iTween.Hash("from", fromColor, "to", toColor,
                                               "time", (float)delay * 0.70f, "delay", (float)delay * 0.3016f,
        									   "onupdate", "ActionNumberColorUpdate"
        									   , "oncomplete", "ActionNumberCompleteDelegate"));
    }
	// Damage
	IEnumerator RunAction_Damage_Wait()
    {	
		mPosStart = this.transform.position;
		if(mDelay > 0)
	    	this.transform.localPosition = new Vector3(0,0, -2000);
	    yield return new WaitForSeconds(mDelay);
		if(mDelay > 0)
			this.transform.position = mPosStart;
		
		// Set data
		mTextMesh.text = mNumber.ToString();
		mTextMesh.color = mColor;
		mTextMesh.scale = new Vector3(0.85f, 0.85f, 1f);
		// Text, color and scale are applied only after the delay, so the number appears in its
		// final look when it returns.
		mTextMesh.Commit();
		
		// Start Jumping Motion
		RunAction_Jump();
		
		// change scale to small (1.75 -> 1.0)
		transform.localScale = (new Vector3(1.75f, 1.50f, 1f));
		// The 0.15 s squash-back runs alongside the jump, which has already started.
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.15f, "easetype", "easeInSine"));
    }
    
    public void RunAction_Damage()
    {
        StartCoroutine(RunAction_Damage_Wait());
    }
	
	void RunAction_Jump()
	{
		// Motion variables
		mHalfMoveY = PageManager.HEIGHT(35 + UnityEngine.Random.value * 25);
		// Each jump randomizes its height, rise time and extra fall; when the rise ends, its
		// oncomplete starts the fall.
		mHalfDuration = 0.18f + UnityEngine.Random.value * 0.035f;
		mPosStartX = mPosStart.x;
		
		mHalfMoveMarginY = PageManager.HEIGHT(20 + UnityEngine.Random.value * 50);
		// Fall time grows with the extra distance: with mHalfMoveY 50, mHalfMoveMarginY 40 and
		// mHalfDuration 0.2, the margin is 0.8 * 0.2 + 0.2 = 0.36.
		mHalfDurationMargin = mHalfMoveMarginY / mHalfMoveY * mHalfDuration + 0.2f;
		// Jump first
        iTween.MoveBy(gameObject, iTween.Hash("y", mHalfMoveY, "time", mHalfDuration, "easetype", iTween.EaseType.easeOutQuad
											  , "oncomplete", "complete_JumpDownStart"));
		 // Horizontal Motion
        float x2 = PageManager.WIDTH(40 + UnityEngine.Random.value * 30) * mDirection;
        // In that example the horizontal tween takes 0.2 * 1.99 + 0.36 = 0.758 s, close to the 0.2
        // s rise plus the 0.56 s fall. update_MoveX applies it as an absolute x offset so it does
        // not fight the vertical MoveBy tweens.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", x2,
                                               "time", mHalfDuration * 1.99f + (mHalfDurationMargin),
        									   "onupdate", "update_MoveX",
		 								  	  "oncomplete", "ActionNumberCompleteDelegate"));
		// Set after the tweens start; their callbacks arrive on later frames, and the rise ends
		// before the horizontal tween, so complete_JumpDownStart raises this to 3 in time.
		mActionNum = 1;
	}
	
	void update_MoveX(float moveX)
	{
		Vector3 pos = transform.position;
		// Set from the stored start x rather than added, so per-frame values never accumulate.
		pos.x = mPosStartX + moveX;
		transform.position = pos;
	}
	
	void complete_JumpDownStart()
	{
		mHalfMoveY += mHalfMoveMarginY;
		// Both values grow before the fall uses them, e.g. 0.2 + 0.36 = 0.56 s.
		mHalfDuration += mHalfDurationMargin;
		// jump - down
        iTween.MoveBy(gameObject, iTween.Hash("y", -mHalfMoveY, "time", mHalfDuration, "easetype", iTween.EaseType.easeInQuad,
		 								  	  "oncomplete", "ActionNumberCompleteDelegate"));
		// The fade starts at 55% of the fall and lasts 45%, ending as the number lands.
		Color fromColor = mTextMesh.color;
		// to color..
        Color toColor = new Color(fromColor.r, fromColor.g, fromColor.b, 0f);
        // fade out 
        iTween.ValueTo(gameObject, iTween.Hash("from", fromColor, "to", toColor,					   
                                               "time", mHalfDuration * 0.45f, "delay", mHalfDuration * 0.55f, "easetype", iTween.EaseType.easeOutSine,
        									   "onupdate", "ActionNumberColorUpdate",
		 								  	  "oncomplete", "ActionNumberCompleteDelegate"));
		                                      
		// Adds the fall and the fade to the horizontal tween that is still pending.
		mActionNum += 2;
	}
	//  Critical damage
	IEnumerator RunAction_CriticalDamage_Wait()
    {	
		mPosStart = this.transform.position;
		if(mDelay > 0)
	    	this.transform.localPosition = new Vector3(0,0, -2000);
	    yield return new WaitForSeconds(mDelay);
		if(mDelay > 0)
			this.transform.position = mPosStart;
		
		// Set data (Critical color..)
		mTextMesh.text = mNumber.ToString();
		// Critical hits ignore mColor and always show red at full text scale.
		mTextMesh.color = Color.red;
		mTextMesh.scale = new Vector3(1f, 1f, 1f);
		mTextMesh.Commit();
		
		transform.localScale = (new Vector3(2.8f, 2.0f, 1f));
		// Pops from 2.8 by 2.0 down to 1.15 in 0.15 s; WaitAndJump waits the same 0.15 s, so the
		// jump starts once the pop ends.
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1.15f, "y", 1.15f, "time", 0.15f, "easetype", "easeInSine"));
		
		StartCoroutine(WaitAndJump(0.15f));
		
    }
    
    public void RunAction_CriticalDamage()
    {
		StartCoroutine(RunAction_CriticalDamage_Wait());
    }

	void oncomplete_CriticalDamage()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1.2f, "y", 1.2f, "time", 0.15f, "easetype", "easeOutElastic"));
		RunAction_Jump();
	}
	
    IEnumerator WaitAndJump(float delay)
	{
		yield return new WaitForSeconds(delay);
		RunAction_Jump();
		
	}
}
