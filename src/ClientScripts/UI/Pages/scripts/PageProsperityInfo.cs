/*
 * Shows a scrollable explanation page using a Scroller on "02_Explanation" and a CameraControl on
 * "04_Camera_Scroll". Awake creates both and leaves them disabled. willAppear hands the touch area
 * object to them once, sets a 900 scroll height and commits it, and appear then turns scrolling
 * on. MoveToBack turns the camera off before leaving.
 */
using UnityEngine;



public class PageProsperityInfo : PageManager
{
    #region Members
    Scroller mScroller;
    GameObject mTouchArea;
    float mScrollHeight;
    public CameraControl Camera_Control;

  
    #endregion
    #region Framework Functions

    void Awake()
    {
        mScroller = Util.AddComponent<Scroller>(this.gameObject, "02_Explanation");
        mTouchArea = Util.FindComponent<GameObject>(this.gameObject, "03_Scroll_TouchArea");
        Camera_Control = this.AddComponent<CameraControl>("04_Camera_Scroll");
        Camera_Control.gameObject.SetActiveRecursively(false);

        mScroller.enable = false;
    }
    void MoveToBack()
    {
        Camera_Control.Enable(false);
        SoundManager.SoundPlay_ByName("button_Touch");

        gm.MoveToBack();
    }

    public override void willAppear()
    {
       
        Init_Camera_Scroll();
        mScroller.enable = false;
        Camera_Control.Enable(false);
        
        mScrollHeight = 900f;
 
        InitScrollHeight();
    }

    public void InitScrollTouchArea()
	{
		if (mTouchArea != null)
		{
			mScroller.touchArea = mTouchArea;
			Destroy(mTouchArea);
			mTouchArea = null;
		}
	}

    public void InitScrollHeight()
    {
        // The height is assigned first, and then Comit and init run on the scroller, in that
        // order.
        mScroller.DimensionY = mScrollHeight;
        mScroller.Comit();
        mScroller.init();
    }
    public override void appear()
    {
         mScroller.enable = true;
         Camera_Control.Enable(true);
    }
    public override void disappear()
    {

    }
    public override void updatePage()
    {

    }

    /// <summary>
    /// The touch area is passed to the scroller and the camera, then destroyed and set to null, so
    /// later appearances skip this block.
    /// </summary>
    void Init_Camera_Scroll()
    {
        if (mTouchArea != null)
        {
            mScroller.touchArea = mTouchArea;
            mScroller.Delegate  = this;
            Camera_Control.viewArea = mTouchArea;
            Destroy(mTouchArea);
            mTouchArea = null;        
        }
    
    }
    #endregion
}
