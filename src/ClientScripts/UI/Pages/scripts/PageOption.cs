/*
 * Shows and toggles three saved switches (environment sound, effect sound, graphic effect) and
 * offers navigation to server select and credits, an external web page, a support popup, serial
 * key input and a review prompt. Each switch keeps an int status, both in a field and in
 * PlayerPrefs under its static key, where 0 means On and 1 means Off. willAppear reloads all three
 * so the labels and button images match the saved values. The review flow sends a request through
 * gm.URL and records it in severCommunication, so success_Recv_Data knows which reply has arrived.
 */
using UnityEngine;

public class PageOption : PageManager
{
	//Game Sound
	private GameObject m_Enviroment_Sound_Button;
	private GameObject m_Enviroment_Sound_Button_Text;
	private GameObject m_Effect_Sound_Button;
	private GameObject m_Effect_Sound_Button_Text;
    

	//Graphic Option
	private GameObject m_Graphic_Effect_Button;
	private GameObject m_Graphic_Effect_Button_Text;

	//Serial Key
	private UILabel m_Input_Key_Label;
	private KeyboardControl mKeyboardControl;

    /// <summary>
    /// Holds the server command that is waiting for a reply; success_Recv_Data reads it and then
    /// resets it to None.
    /// </summary>
    private SeverCommunication severCommunication;

    private enum SeverCommunication
    {
        None,
        Command_WarriorBlass,
        Command_GoReview,
    }


	public static string SOUND_ENVIR_KEY = "qwe23";
	public static string SOUND_EFFECT_KEY = "asd32";
	public static string GRAPHIC_KEY = "zxc32";
	public enum GRAPHIC { HIGH = 0, LOW = 1 }

	/// <summary>
	/// 0 is On and 1 is Off, the same meaning Option_Status and the touch handlers use when they
	/// read and write these.
	/// </summary>
	private int Envir_Status = 0;
	private int Effect_Status = 0;
	private int Graphic_Status = 0;
	private GameObject HideGraphiEffect;
    public static bool Graphic_Effect = false;

    #region Framework Functions
    void Awake ()
	{
		m_Enviroment_Sound_Button = this.FindComponent<GameObject> ("02_Enviroment_Button_Option");
		m_Enviroment_Sound_Button_Text = this.FindComponent<GameObject> ("Text_Enviroment_Button_Option");
		
		m_Effect_Sound_Button = this.FindComponent<GameObject> ("02_Effect_Button_Option");
		m_Effect_Sound_Button_Text = this.FindComponent<GameObject> ("Text_Effect_Button_Option");

		m_Graphic_Effect_Button = this.FindComponent<GameObject> ("02_Graphic_Effect_Button_Option");
		m_Graphic_Effect_Button_Text = this.FindComponent<GameObject> ("Text_Graphic_Effect_Button_Option");

		m_Input_Key_Label = this.FindComponent<UILabel> ("03_Key_Text");
		HideGraphiEffect = this.FindComponent<GameObject>("05_Graphic_Effect_Option");
	}

    public override void willAppear()
    {
	    Option_Status ();

    }

	//Check out to SOund and Heap Option Status
	void Option_Status()
	{

		// PlayerPrefs.GetInt returns 0 for a missing key, so on first run every switch shows On.
		Envir_Status = PlayerPrefs.GetInt (SOUND_ENVIR_KEY);
		Effect_Status = PlayerPrefs.GetInt (SOUND_EFFECT_KEY);
		Graphic_Status = PlayerPrefs.GetInt (GRAPHIC_KEY);

		// Any nonzero value shows Off here, while the touch handlers treat only exactly 1 as Off.
		if (Envir_Status == 0)
		{//On Setting
			EventManager.Change_TextMesh(m_Enviroment_Sound_Button_Text,"On");
            EventManager.Change_2DTKButton_Img_ByName(m_Enviroment_Sound_Button, "03_Town_perfrom04");
		}else
		{//Off Setting
			EventManager.Change_TextMesh(m_Enviroment_Sound_Button_Text,"Off");
            EventManager.Change_2DTKButton_Img_ByName(m_Enviroment_Sound_Button, "03_Town_perfrom05");
		}
		
		
		if (Effect_Status == 0)
		{//On Setting
			EventManager.Change_TextMesh(m_Effect_Sound_Button_Text, "On");
			EventManager.Change_2DTKButton_Img_ByName(m_Effect_Sound_Button, "03_Town_perfrom04");
		}else
		{//Off Setting
			EventManager.Change_TextMesh(m_Effect_Sound_Button_Text, "Off");
			EventManager.Change_2DTKButton_Img_ByName(m_Effect_Sound_Button, "03_Town_perfrom05");
		}
		
		
		
		if (Graphic_Status == 0)
		{//On Setting
			EventManager.Change_TextMesh(m_Graphic_Effect_Button_Text, "On");
			EventManager.Change_2DTKButton_Img_ByName(m_Graphic_Effect_Button, "03_Town_perfrom04");
		}else
		{//Off Setting
			EventManager.Change_TextMesh(m_Graphic_Effect_Button_Text, "Off");
			EventManager.Change_2DTKButton_Img_ByName(m_Graphic_Effect_Button, "03_Town_perfrom05");
		}
		
	}

	void MoveToBack()
	{
		gm.MoveToBack ();
	}

	#endregion

	#region User define function

	void Touch_Enviroment_SoundButton()
	{
		SoundManager.SoundPlay_ByName ("button_Touch");

		// Besides flipping the SoundManager environment switch, turning on starts the "bg" track
		// and turning off stops it.
		if (Envir_Status == 1)
		{//Off to On Touch Sound And Translate On Image
			EventManager.Change_TextMesh(m_Enviroment_Sound_Button_Text,"On");
			EventManager.Change_2DTKButton_Img_ByName(m_Enviroment_Sound_Button, "03_Town_perfrom04");
			SoundManager.TurnOn_EnviromentSound();
            SoundManager.SoundPlay_ByName("bg");
			Envir_Status = 0;

		}else
		{//On to Off Setting
			EventManager.Change_TextMesh(m_Enviroment_Sound_Button_Text,"Off");
			EventManager.Change_2DTKButton_Img_ByName(m_Enviroment_Sound_Button, "03_Town_perfrom05");
			Envir_Status = 1;
			SoundManager.Turnoff_EnviromentSound();
            SoundManager.Stop("bg");
		}
		
		// Save flushes the change to disk at once, instead of waiting for the application to quit.
		PlayerPrefs.SetInt (SOUND_ENVIR_KEY, Envir_Status);
		PlayerPrefs.Save ();
	}
	
	
	void Touch_Effect_SoundButton()
	{
		SoundManager.SoundPlay_ByName ("button_Touch");
		if (Effect_Status == 1)
		{//Off to On Touch Sound And Translate On Image
			EventManager.Change_TextMesh(m_Effect_Sound_Button_Text,"On");
			EventManager.Change_2DTKButton_Img_ByName(m_Effect_Sound_Button, "03_Town_perfrom04");
			SoundManager.TurnOn_EffectSound();
			Effect_Status = 0;

		}else
		{//On to Off Setting
			EventManager.Change_TextMesh(m_Effect_Sound_Button_Text,"Off");
			EventManager.Change_2DTKButton_Img_ByName(m_Effect_Sound_Button, "03_Town_perfrom05");
			SoundManager.TurnOff_EffectSound();
			Effect_Status = 1;
		}
		
		PlayerPrefs.SetInt (SOUND_EFFECT_KEY, Effect_Status);
		PlayerPrefs.Save ();
	}

	
	/// <summary>
	/// Only the label, the image and the saved status change here; this page does not apply the
	/// graphic setting anywhere else.
	/// </summary>
	void Touch_Graphic_EffectButton()
	{
		SoundManager.SoundPlay_ByName ("button_Touch");
		
		if (Graphic_Status == 1)
		{//Off to On Touch Sound And Translate On Image
			EventManager.Change_TextMesh(m_Graphic_Effect_Button_Text,"On");
			EventManager.Change_2DTKButton_Img_ByName(m_Graphic_Effect_Button, "03_Town_perfrom04");
			Graphic_Status = 0;
		}else
		{//On to Off Setting
			EventManager.Change_TextMesh(m_Graphic_Effect_Button_Text,"Off");
			EventManager.Change_2DTKButton_Img_ByName(m_Graphic_Effect_Button, "03_Town_perfrom05");
			Graphic_Status = 1;
		}

		PlayerPrefs.SetInt (GRAPHIC_KEY, Graphic_Status);
		PlayerPrefs.Save ();
	}

    /// <summary>
    /// Resets PageCity's held scroll selection to 1 and deactivates that page before the switch to
    /// the server list.
    /// </summary>
    private void Set_InitializationcitySelectNumber()
    {
        PageCity mPageCity = (PageCity)GMPage.Get("PageCity");
        mPageCity.SelectedCityButtonNumber = 1; //Hold Currently CityPage Scroll Number
        mPageCity.gameObject.SetActiveRecursively(false);
    }

	
	void MoveToSeverSelect()
	{
		SoundManager.SoundPlay_ByName ("button_Touch");
        Set_InitializationcitySelectNumber();
        gm.MoveToPage("PageServerList", 0.25f);


	}
	
	/// <summary>
	/// Opens the review popup through Check_WritingReview instead of going to another page.
	/// </summary>
	void MoveToHeroList()
	{
        Check_WritingReview();
	}
	
	
	void MoveToCredits()
	{
		SoundManager.SoundPlay_ByName ("button_Touch");
		gm.MoveToPage ("PageCredits",0.25f);
	}
	
	
	void MoveToWeb_MivaNiaCafe()
	{
		SoundManager.SoundPlay_ByName ("button_Touch");
        Application.OpenURL("http://forum.example/");
	}

    void Inquiry_Game()
    {
        SoundManager.SoundPlay_ByName("button_Touch");

        PopNormal mPopup = (PopNormal)GMPop.Get("PopNormal");
        // Set on the PopNormal class before showing; the popup gets only a confirm label and a
        // null confirm_delegate.
        PopNormal.IsRemoveCancelButton = true;
        mPopup.title = "客服信息";
        mPopup.content = Util.StringBuild("官方QQ1群：100000001\n","官方QQ2群：100000002\n","官方QQ3群：100000003");
        mPopup.confirm = "确认";
        mPopup.confirm_delegate = null;
        mPopup.SetBlueButton();  
        gm.ShowPopUp("PopNormal", false);
    }

	void Share()
	{
	}
	void Exchange()
	{
	}
	

	void Input_Key()
	{
		tk2dButton mBtn = this.FindComponent<tk2dButton> ("03_Button_Input_Option");
		
		// Each call adds a new KeyboardControl component and points it at the key label and the
		// input button, passing Color.black.
		mKeyboardControl = base.gameObject.AddComponent ("KeyboardControl") as KeyboardControl;
		mKeyboardControl.SetReceiver (m_Input_Key_Label, mBtn, Color.black);
	}

    /// <summary>
    /// Confirm sends the review command and hides the popup. Cancel defers the prompt by storing
    /// the hero's level plus 5 under "ReviewPosibleLevel".
    /// </summary>
    void Check_WritingReview()
    {
        PopNormal mPopNormal = (PopNormal)GMPop.Get("PopNormal");
        mPopNormal.content = "回复5星评论即可获得水晶奖励.\r\n\n回复评论将获得10水晶."; ;
        mPopNormal.confirm = "撰写评论";
        mPopNormal.title = "游戏评论";

        mPopNormal.confirm_delegate = delegate_confirm;
        mPopNormal.cancel_delegate = delegate_ReviewCancle;

        gm.ShowPopUp("PopNormal");
    }

    void delegate_confirm()
    {
        Command_GoReview();
        gm.HidePopUp(true);
    }

    void delegate_ReviewCancle()
    {
        int hero_level = HeroData.select_int("level");
        // E.g. a level 12 hero stores 17.
        PlayerPrefs.SetInt("ReviewPosibleLevel", hero_level + 5);
        gm.HidePopUp(true);
    }
    void Command_GoReview()
    {
        WWWForm form = Util.Post(new string[]
	        { 
		        // Crystal 
		        "do",  "hero",
		        "cmd", "review",
		        "request",  "r2:e1",
	        });
        gm.URL(form);
        // Set after the request is sent; success_Recv_Data checks it to decide what to do with the
        // reply.
        severCommunication = SeverCommunication.Command_GoReview;

    }

    public override void success_Recv_Data()
    {
        switch (severCommunication)
        {
            case SeverCommunication.Command_GoReview:
                // A reply to the review command opens the update URL from iOS_InAppPurchase and
                // then calls gm.Go_Store.
                Application.OpenURL(iOS_InAppPurchase.GetInstance().get_UpdateURL());                
                gm.Go_Store();
            break;
        }
        // Reset after every reply, so a later response with no pending command matches no case.
        severCommunication = SeverCommunication.None;
    }
	#endregion
}
