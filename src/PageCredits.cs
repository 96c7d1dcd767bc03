/*
 * Shows a fixed-height scrolling credits list. The scroller and its camera are created disabled in
 * Awake, then sized and wired to the touch area in willAppear. They are switched on only in
 * appear, and off again on disappear or when moving back.
 */
using System;
using UnityEngine;

public class PageCredits : PageManager
{
	private Scroller mScroller;

	/// <summary>
	/// Fixed scroll extent for the credits content; InitScrollHeight applies it on every
	/// willAppear.
	/// </summary>
	private float mScrollHeight = 1190f;

	public CameraControl Camera_Control;

	private GameObject Dumy_TouchArea;
	
	private void Awake()
	{
		this.mScroller = Util.AddComponent<Scroller>(base.gameObject, "02_List");

		this.Dumy_TouchArea = Util.FindComponent<GameObject>(base.gameObject, "04_Scroll_TouchArea", false);

		this.Camera_Control = base.AddComponent<CameraControl>("05_Camera_Scroll");
		this.Camera_Control.gameObject.SetActiveRecursively(false);

		this.mScroller.enable = false;
	}
	
	public void InitScrollHeight()
	{
		this.mScroller.DimensionY = this.mScrollHeight;
		this.mScroller.Comit();
		this.mScroller.init();
	}
	
	/// <summary>
	/// The body runs once: the touch area is handed over, then destroyed and the field cleared.
	/// </summary>
	private void Init_Camera_Scroll()
	{
		if (this.Dumy_TouchArea != null) {
			this.mScroller.touchArea = this.Dumy_TouchArea;
			this.mScroller.Delegate = this;
			this.Camera_Control.viewArea = this.Dumy_TouchArea;
			UnityEngine.Object.Destroy(this.Dumy_TouchArea);
			this.Dumy_TouchArea = null;
		}
	}
	
	private void MoveToBack()
	{
		this.Camera_Control.Enable(false);
		this.gm.MoveToBack();
	}
	
	public override void willAppear()
	{
		this.Init_Camera_Scroll();

		this.Camera_Control.Enable(false);
		this.mScroller.enable = false;

		this.InitScrollHeight();
	}
	
	public override void appear()
	{
		this.Camera_Control.Enable(true);
		this.mScroller.enable = true;
	}
	
	public override void disappear()
	{
		this.Camera_Control.Enable(false);
		this.mScroller.enable = false;
	}
	
	public override void updatePage()
	{
	}
	
}
