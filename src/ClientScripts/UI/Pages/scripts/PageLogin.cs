/*
 * Drives the login screen's buttons from the login state held by UnionSDKCallBackClz's singleton.
 * Awake finds four buttons and routes three of them to ButtonUp, which uses the sender's tag to
 * choose between SDK login, account change and the Delegate_URL callback. is_login sets the first
 * visibility from isLogin. login_success and logout_success then swap the visible set, so the two
 * Play variants are never shown together.
 */
using UnityEngine;


public class PageLogin : PageManager
{
    #region Members

    private tk2dButton Button_Login;
    private tk2dButton Button_Change;
    private tk2dButton Button_Play;
    private tk2dButton Button_unPlay;
    public Delegate_PageLoading_URL Delegate_URL;
    #endregion

    #region Framework Functions
    private void Awake()
	{
        Button_Login   = Util.FindComponent<tk2dButton>(this.gameObject, "01_Button_Login_01");
        Button_Login.ButtonUpEvent += ButtonUp;

        Button_Change   = Util.FindComponent<tk2dButton>(this.gameObject, "01_Button_Change_01");
        Button_Change.ButtonUpEvent += ButtonUp;

        Button_Play	= Util.FindComponent<tk2dButton>(this.gameObject, "01_Button_Play_01");
        Button_Play.ButtonUpEvent += ButtonUp;

        // Unlike the other lookups, this one passes false, and no ButtonUpEvent handler is
        // attached, so tapping this button does nothing here.
        Button_unPlay = Util.FindComponent<tk2dButton>(this.gameObject, "01_Button_Play_02", false);
	}

    /// <summary>
    /// Only hides buttons and never shows them, so it relies on all four starting active: logged in
    /// leaves Change and Play, logged out leaves Login and unPlay.
    /// </summary>
    public void is_login()
    {
        if (UnionSDKCallBackClz.GetInstance().isLogin)
        {
            Button_Login.gameObject.SetActiveRecursively(false);
            Button_unPlay.gameObject.SetActiveRecursively(false);
        }
        else
        {
            Button_Change.gameObject.SetActiveRecursively(false);
            Button_Play.gameObject.SetActiveRecursively(false);
        }
    }

    public void login_success()
    {
        Button_Login.gameObject.SetActiveRecursively(false);
        Button_Change.gameObject.SetActiveRecursively(true);
        Button_Play.gameObject.SetActiveRecursively(true);
        Button_unPlay.gameObject.SetActiveRecursively(false);
    }

    public void logout_success()
    {
        Button_Login.gameObject.SetActiveRecursively(true);
        Button_Change.gameObject.SetActiveRecursively(false);
        Button_Play.gameObject.SetActiveRecursively(false);
        Button_unPlay.gameObject.SetActiveRecursively(true);
    }
    private void ButtonUp(tk2dButton sender)
	{
	    if (sender.tag == "BUTTON_100")
	    {
	        UnionSDKCallBackClz.GetInstance().login();
	        SoundManager.Play("button_Touch", 0f);
	    }
	    else if (sender.tag == "BUTTON_101")
	    {
	        UnionSDKCallBackClz.GetInstance().changeAccount();
	        SoundManager.Play("button_Touch", 0f);
	    }
	    else if (sender.tag == "BUTTON_102")
	    {
	        // Play goes on to Delegate_URL only while the SDK reports a login, but the touch sound
	        // plays either way.
	        if (UnionSDKCallBackClz.GetInstance().isLogin)
	        {
	            Delegate_URL();
	        }
	        SoundManager.Play("button_Touch", 0f);
	    }

	}

    private void Update()
    {

    }
    #endregion

}
