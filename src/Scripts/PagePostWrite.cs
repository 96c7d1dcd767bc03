/*
 * Mail compose page. A KeyboardControl binds the receiver, title and content labels to their
 * buttons, each with a placeholder text. willAppear fills receiver and title from static fields
 * set by the calling page, then clears them, and sizes the scroller to the content label. SendMail
 * trims and checks the three fields, posts the mail and marks the pending command as SendMail.
 * success_Recv_Data confirms it through the "ms" flag, shows a notice, resets the fields and
 * resets the mail list's send state.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Label")]
public class PagePostWrite : PageManager {
	private enum TextIndex {
		Name = 0,
		Title,
		Content
	}
	
	private UILabel Text_Receiver;
	private UILabel Text_Title;
	private UILabel Label_Content;
	
	private Scroller mScroller;

	private CameraControl mCamera_Control;
	private GameObject Dumy_TouchArea;
	
	private KeyboardControl mKeyBoardControl;
	
	public static string FromPageName = null;
	public static string ToHeroName = null;
	public static string Title = null;
	
	#region init
	void Awake() {
		mKeyBoardControl = base.gameObject.AddComponent("KeyboardControl") as KeyboardControl;
		mKeyBoardControl.ActivityColor = Color.black;
		this.Text_Receiver = this.FindComponent<UILabel>("00_Text_Receiver");
		this.Text_Title	= this.FindComponent<UILabel>("00_Text_Title");
		this.Label_Content	= this.FindComponent<UILabel>("00_Label_Content");
		
		// Each receiver shows its placeholder until edited; SendMail treats that placeholder as an
		// empty field.
		this.mKeyBoardControl.SetReceiver(this.Text_Receiver,this.FindComponent<tk2dButton>("00_Button_Name"),"请输入名称");
		this.mKeyBoardControl.SetReceiver(this.Text_Title,this.FindComponent<tk2dButton>("01_Button_Title"),"请输入标题");
		this.mKeyBoardControl.SetReceiver(this.Label_Content,this.FindComponent<tk2dButton>("02_Button_Content"),"请输入内容");
		
		mScroller = this.AddComponent<Scroller>("06_Scroll");
		this.Dumy_TouchArea = this.FindComponent<GameObject>("97_Dumy_Scroll_TouchArea");
		
		this.mCamera_Control = this.AddComponent<CameraControl>("07_Camera_Scroll");		
		this.mCamera_Control.gameObject.SetActiveRecursively(false);

	}

	private void InitText() {
		this.mKeyBoardControl.Init(this.Text_Receiver,ToHeroName);
		this.mKeyBoardControl.Init(this.Text_Title,Title);
		
		// Content always starts blank, while receiver and title may be prefilled.
		this.mKeyBoardControl.Init(this.Label_Content,null);
		
		// The prefill values are one-shot: the next visit starts empty unless the caller sets them
		// again.
		ToHeroName = null;
		Title = null;
	}
	#endregion

	private void MoveToBack() {
		mCamera_Control.Enable(false);

		// A null FromPageName falls back to the page manager's back navigation; otherwise the
		// named page is opened and the name is then cleared.
		if (PagePostWrite.FromPageName == null)
			gm.MoveToBack();
		else
			gm.MoveToPage(PagePostWrite.FromPageName, 0.25f);
		
		PagePostWrite.FromPageName = null;
	}
	
	private void SendMail() {
		SoundManager.Play("button_Touch", 0f);

		string alert_msg= null;
		
		this.Text_Title.text = this.Text_Title.text.Trim();
		this.Text_Receiver.text = this.Text_Receiver.text.Trim();
		this.Label_Content.text = this.Label_Content.text.Trim();
		
		// Checks run in the order receiver, title, content, so only the first missing field is
		// reported, and its placeholder text doubles as the alert message.
		if (Text_Receiver.text.Length == 0 || Text_Receiver.text.Equals("请输入名称"))
			alert_msg = "请输入名称";
		
		else if (Text_Title.text.Length == 0 || Text_Title.text.Equals("请输入标题")) 
			alert_msg = "请输入标题";
		
		else if (Label_Content.text.Length == 0 || Label_Content.text.Equals("请输入内容"))
			alert_msg = "请输入内容";
		
		
		if (alert_msg != null) {
			PopAlert pop = GMPop.Get("PopAlert") as PopAlert;
			pop.content = alert_msg;
			
			gm.ShowAlert(null,null);
			return;
		}
		
		WWWForm form = Util.Post("do","mail","cmd","mailS:" + this.Text_Receiver.text,
									"title",this.Text_Title.text,"content",
									this.Label_Content.text);

		// ci is set only when gm.URL returns true, so success_Recv_Data does not react to a send
		// that was never posted.
		if (gm.URL(form))
			ci = "SendMail";
	}
	
	
	public override void willAppear () {
		this.InitText();
		Init_Camera_Scroll();

		mCamera_Control.Enable(false);
		// The scroll range follows the content label height.
		mScroller.DimensionY = Util.LabelH(Label_Content);
	 	mScroller.init();
 		mScroller.Comit();
	}
	
	/// <summary>
	/// Needs both the pending SendMail command and an ms value of 1; the flag is deleted so the
	/// same reply is not handled twice.
	/// </summary>
	public override void success_Recv_Data () { if (ci.Equals("SendMail") && HeroData.select_int ("ms",false) == 1) {
			HeroData.delete("ms",false);
			
			this.gm.ShowAlert(null,null);
			(GMPop.Get("PopAlert") as PopAlert).content = "给[00ff00]" + this.Text_Receiver.text + "[-]发送了邮件.";
			
			this.mKeyBoardControl.Init(Text_Receiver,null);
			this.mKeyBoardControl.Init(Text_Title,null);
			this.mKeyBoardControl.Init(Label_Content,null);
			PagePostList.ResetSend();
		}
	}
	
	public override void appear () {
		mCamera_Control.Enable(true);
	}
	
	/// <summary>
	/// Same one-time handover as the detail page: the dummy area feeds the scroller and camera,
	/// then is destroyed and the field cleared.
	/// </summary>
	private void Init_Camera_Scroll() {
		if (Dumy_TouchArea != null) {
			mScroller.touchArea = Dumy_TouchArea;
			mScroller.Delegate = this;
			
			mCamera_Control.viewArea = Dumy_TouchArea;
			Destroy(Dumy_TouchArea);
			Dumy_TouchArea = null;
		}
	}
}
