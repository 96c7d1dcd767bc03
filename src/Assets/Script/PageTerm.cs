/*
 * Runs a two-step agreement screen for two terms texts, switched by mTermNum. Ticking the check
 * box turns the submit button on. The first submit moves to the second text, and the second submit
 * posts the agreement with the device model and id. willAppear readies the scroller and camera
 * while the camera stays off, updatePage sizes the scroller to the visible label, and appear turns
 * scrolling on. A successful reply tagged "term" moves on to PageServerList.
 */
using UnityEngine;

public class PageTerm : PageManager
{
	private tk2dTextMesh Text_WindowTitle;
	private UILabel Label_Explanation;
	private UILabel Label_Explanation_2;
	
	private GameObject	Object_Check;
	private tk2dSprite	Sprite_Summit;
    private tk2dTextMesh Text_Summit;
	
	private Scroller mScroller;
	private GameObject Dumy_TouchArea;
	private CameraControl Camera_Control;
	
	private bool mIsInit = false;
	private int	mTermNum;

	/// <summary>
	/// Keeps no flag of its own: the button counts as enabled only while Text_Summit is white, so
	/// any other colour set on that text reads as disabled.
	/// </summary>
	private bool  IsEnableButton
	{
		get
		{
			if (Text_Summit.color == Color.white)
				return true;
			return false;
		}
			
		set
		{
			if (value == false)
			{
				Sprite_Summit.color	= Color.gray;
				Text_Summit.color	= Color.gray;
				// tk2dTextMesh shows a colour change only after Commit rebuilds the mesh.
				Text_Summit.Commit();				
			}
			else
			{
				Sprite_Summit.color	= Color.white;
				Text_Summit.color	= Color.white;
				Text_Summit.Commit();				
			}
		}
	}
	
	private void Awake()
	{
        Text_WindowTitle = FindComponent<tk2dTextMesh>("01_Text_WindowTitle");
		
        Object_Check = FindComponent<GameObject>("02_CheckV");
		Sprite_Summit = FindComponent<tk2dSprite>("03_Button_Summit");
        Text_Summit = FindComponent<tk2dTextMesh>("Text_Summit");

		Label_Explanation = FindComponent<UILabel>("02_Label_Explanation");
		Label_Explanation_2 = FindComponent<UILabel>("03_Label_Explanation_2");

		
		mScroller = AddComponent<Scroller>("04_Scroll");
        Dumy_TouchArea = FindComponent<GameObject>("05_Scroll_TouchArea");
        Camera_Control = AddComponent<CameraControl>("07_Camera_Scroll");
		
		// Stays off until willAppear and appear have set up the view area and turned it on.
		Camera_Control.gameObject.SetActiveRecursively(false);
		
		mScroller.Delegate = this;
    }

	private void Summit()
	{
		if (IsEnableButton == false)
			return;
		
        SoundManager.Play("button_Touch");
		
		// First press, with the box ticked: mTermNum goes 0→1, CheckBox unticks the box so the
		// button greys again, and updatePage shows the second text. The user must tick again
		// before the request can be sent.
		if (mTermNum == 0)
		{	
			mTermNum = 1;
			CheckBox ();
			updatePage ();
			
			return ;
		}

		string ver = TableData.select("pr", "3801", "value");
		if( string.IsNullOrEmpty(ver) )
			ver = "1.0";
		
		string sVer = HeroData.select ("sVer");
		if( sVer==null )  
			sVer = "1";

		
 		string deviceId = UnionSDKCallBackClz.GetInstance().number;

		if( string.IsNullOrEmpty(deviceId) )  
			deviceId = "1";       

		string phonemodel = SystemInfo.deviceModel;
		if( string.IsNullOrEmpty(phonemodel) )  
			phonemodel = "unknown";       
		
			// For example, an empty model and an empty id post as "unknown (" + STORE_NAME +
			// ")/1".
			phonemodel += " (" + PageCrystal.STORE_NAME + ")";
			URLRequest.SharedRequest.SelectServer("login");
			// ci is tagged only when the gm.URL call returns true, so success_Recv_Data reacts
			// only to this request.
			if (gm.URL( Util.Post(new string[] { "do", "terms", "if", Util.SB ( new string[] { phonemodel , "/" , deviceId }) }) ))
				ci = "term";
	}
	
	private void CheckBox()
	{
		Object_Check.SetActiveRecursively(!Object_Check.active);
		CheckSummitButton();
	}
	
	private void CheckSummitButton()
	{
		if (Object_Check.active)
			IsEnableButton = true;
		else
			IsEnableButton = false;
		
	}
	
	public override void success_Recv_Data()
	{
		if( ci.Equals("term") )
		{	
			// Cleared first so a later reply cannot move pages a second time.
			ci = "none";
			gm.MoveToPage("PageServerList");
		}
	}
	
	public override void willAppear()
	{
		Init_Camera_Scroll();
		Camera_Control.Enable(false);

        // Each appearance starts unticked with the button grey. mTermNum is not reset here.
        Object_Check.SetActiveRecursively(false);
		
		IsEnableButton = false;
		
		updatePage();
	}	
	
	public override void updatePage ()
	{	
		
		mScroller.init ();
		
		if (mTermNum == 0)
		{
			Text_WindowTitle.text = "이용약관";
			Label_Explanation.gameObject.SetActiveRecursively(true);
			
			// The scroll height follows the label that will stay visible, so it is set inside each
			// branch.
			mScroller.DimensionY = Util.LabelH (Label_Explanation);
			
			Label_Explanation_2.gameObject.SetActiveRecursively(false);
		}
		else
		{
			Text_WindowTitle.text = "개인정보의 수집 및 이용동의";
			Label_Explanation_2.gameObject.SetActiveRecursively(true);
			
			mScroller.DimensionY = Util.LabelH (Label_Explanation_2);
			
			Label_Explanation.gameObject.SetActiveRecursively(false);
		}
		Text_WindowTitle.Commit();
		
		mScroller.Comit();
	}
	
	public override void appear()
	{
		Camera_Control.Enable(true);
		mScroller.enable = true;
	}
	
    public override void Post_Before_Appear()
    {
	}
	  
  	private void Init_Camera_Scroll()
    {
        if (Dumy_TouchArea != null)
        {
			mScroller.touchArea = Dumy_TouchArea;
			mScroller.Delegate = this;
		
		    Camera_Control.viewArea = Dumy_TouchArea;
			
			// The touch area is nulled after handing it to the scroller and camera, so this setup
			// runs only once per page instance.
			Destroy(Dumy_TouchArea);
			
			Dumy_TouchArea = null;
        }
    }
}
