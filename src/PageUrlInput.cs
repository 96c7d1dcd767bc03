using UnityEngine;

public class PageUrlInput : PageManager
{
    private const string mHttp = "http://";

    private tk2dTextMesh mText;
    private string mUrlString;
    private string mNowKeyText = string.Empty;

    private void Awake()
    {
        mText = FindComponent<tk2dTextMesh>("Text");
        GameObject pageLogo = (GameObject)Resources.Load(Util.SB(new string[] { "04_PagePrefab/00_DorvoTix/", "PageLogo" }));
        pageLogo.SetActive(false);        
    }

    private void Start()
    {
        mUrlString = PlayerPrefs.GetString("url");
        // GetString returns an empty string when nothing is saved, so the default text stays.
        if (0 < mUrlString.Length)
        {
            mText.text = mUrlString;
            mText.Commit();
        }
    }
	
	public override void appear()
	{
        
	}

    private void OnGUI()
    {
    }
    
    private void WriteText()
    {
    }

    private void Connect ()
    {		
        if (mText.text != null)
        {
			StatusData.LOGIN_URL = mHttp + mText.text;
			StatusData.GAME_URL = mHttp + mText.text;
			
			// Saved without the prefix, so Start shows the bare host and a later Connect adds the
			// prefix only once.
			PlayerPrefs.SetString ("url", mText.text);
			
            Debug.Log(mHttp+mText.text);
            gm.MoveToPage("PageLogo");
        }
    }  
}
