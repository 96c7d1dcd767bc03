using UnityEngine;
using System;

public delegate bool Delegate_PageLoading_URL();

public class PageLoading : PageManager
{
    GameObject mMivaNia;
    GameObject mBg;

    tk2dTextMesh Text_Loading;
    tk2dTextMesh Text_TouchScreen;
    tk2dButton Button_TouchArea;

    int mTableData_URL_Count;

    bool mIsDoTerm;
    bool mIsDownTable;

    int mDotCount;
    bool mCheckButtonActive;
    bool mFlag;
    float mOpacity;
    bool mIsShowGrade;

    bool mIsError;

    PageLogin Page_Login;

    void Awake()
    {
        mBg = FindComponent<GameObject>("07_Bg");
 
        Page_Login = FindComponent<PageLogin>("PageLogin");
        Page_Login.Delegate_URL = URL_ServerList;

        mMivaNia = FindComponent<GameObject>("01_MivaNia");
        Vector3 v = mMivaNia.transform.localPosition;
        v.y += 90f;
        mMivaNia.transform.localPosition = v;
        mMivaNia.transform.localScale = new Vector2(468, 405);
        Text_Loading = FindComponent<tk2dTextMesh>("02_Text_Loading");
        Text_TouchScreen = FindComponent<tk2dTextMesh>("05_Text_TouchScreen");
        Button_TouchArea = FindComponent<tk2dButton>("06_Button_TouchArea");

        Text_Loading.transform.localPosition = new Vector3(5000, 0, 0);
    }

    void URL_DownloadTableData()
    {
        mTableData_URL_Count++;
        ci = "Download_TableData";
        TableData.Shared.RemoveAll();
        ActivityIndicator.IsOnceHide = true;
        Text_Loading.transform.localPosition = new Vector3(0, -250, 0);
        Text_Loading.text = "正在更新中" + "\n" + "\n" + "请稍等";
        Text_Loading.color = Color.green;
        Text_Loading.Commit();

        URLRequest.SharedRequest.SelectServer("login");
        gm.URL
        (
            Util.Post(new string[] { "do", "tablelist" }),
            URLRequest.PHP_TABLEDATA
        );
    }
    
    bool URL_ServerList()
    {
        Page_Login.gameObject.SetActiveRecursively(false);

        if (!mIsDoTerm)
        {
            mIsDoTerm = true;
            ci = "Download_Version";
            ActivityIndicator.IsOnceHide = true;
            Text_Loading.transform.localPosition = new Vector3(0, -250, 0);
            Text_Loading.text = "更新确认中" + "\n" + "\n" + "请稍等";
            Text_Loading.Commit();
            URLRequest.SharedRequest.SelectServer("login");
            gm.URL(Util.Post(new string[] { "do", "isTerms" }));

#if UNITY_IPHONE
    	    iOS_Splash.GetInstance().start_splash();
#endif
            
            return true;
        }

        return false;
    }
    
    
    void updateColor(Color newValue)
    {
        
    }
    
    
    public override void willAppear()
    {
        mTableData_URL_Count = 0;

        mDotCount = 0;
        mIsDownTable = false;
        mIsError = false;

        EventManager.Change_Texture(mMivaNia, "12_Lodingo/01_Intro_epiclogo");
        EventManager.Change_Texture(mBg, "12_Lodingo/01_Intro_bg");
        
        Button_TouchArea.gameObject.SetActiveRecursively(false);
        Text_TouchScreen.gameObject.SetActiveRecursively(false);

        Page_Login.gameObject.SetActiveRecursively(false);
    }

    public override void appear()
    {
        Page_Login.gameObject.SetActiveRecursively(true);
        Page_Login.is_login();
    }
    
    
    public override void disappear()
    {
        mIsDoTerm = false;
    }

    void completeAppear()
    {
    }
    

    public override void err_Recv_Data()
    {
        mIsError = true;
    }


    public override void PopUp_disappear()
    {
        if (mIsError)
        {
            mIsError = false;
            if (ci.Equals("Download_TableData"))
            {
                mTableData_URL_Count = 0;
                URL_DownloadTableData();
            }

            else
            {
                mIsDoTerm = false;
                URL_ServerList();
            }
        }
    }

    
    public override void success_Recv_Data()
    {
        if (ci.Equals("Download_TableData"))
        {
            TableData.Shared.Parse();
            TableData.Shared.Save();
            if (mTableData_URL_Count < 5 && !TableData.Shared.IsExistData())
            {
                URL_DownloadTableData();
                return;
            }
            else
            {
                mIsDownTable = false;
            }
        }
        else if (ci.Equals("Download_Version"))
        {
            TableData.Shared.Init();

            if (!Check_Table())
            {
                return;
            }
        }        
        
        iOS_InAppPurchase.GetInstance().check_Version();
        
        Text_Loading.transform.localPosition = new Vector3(5000, 0, 0);

        string msg = TableData.select("pr", "3801", "value");
        StatusData.update("ver", Util.SB(new string[] { msg, ":", StatusData.CLIENT_VER }));

        if (mIsShowGrade)
        {
            GotoNextPage();
        }
        else
        {
            mIsShowGrade = true;
            Button_TouchArea.gameObject.SetActiveRecursively(true);
            Text_TouchScreen.gameObject.SetActiveRecursively(true);
            GotoNextPage();
#if UNITY_IPHONE
            iOS_Splash.GetInstance().end_splash();
#endif
        }
    }

    void GotoNextPage()
    {
        gm.MoveToPage("PageServerList");
    }

    bool Check_Table()
    {
        string StatusTableVer = StatusData.select("tVer");
        if (string.IsNullOrEmpty(StatusTableVer))
        {
            return false;
        }

        string tableVer = TableData.Shared.Ver;

        // Down
        if (!tableVer.Equals(StatusTableVer))
        {
            URL_DownloadTableData();
            return false;
        }

        return true;
    }

    bool Check_Client()
    {
        float gVer = StatusData.select_float("gVer");
        if (gVer == 0)
        {
            return true;
        }

        if (gVer > float.Parse(StatusData.CLIENT_VER, System.Globalization.CultureInfo.InvariantCulture))
        {
            return false;
        }

        return true;
    }

    void Update()
    {
    }



    void ActionButton()
    {
        if (!Text_TouchScreen.active)
        {
            return;
        }

        float fDeltaTime = Time.deltaTime;

        if (!mFlag)
        {
            mOpacity = mOpacity - (fDeltaTime * 0.5f);
            if (mOpacity <= 0.2f)
            {
                mOpacity = 0.2f;
                mFlag = true;
            }
        }
        else
        {
            mOpacity = mOpacity + (fDeltaTime * 0.5f);
            if (mOpacity >= 1.0f)
            {
                mOpacity = 1.0f;
                mFlag = false;
            }
        }

        Text_TouchScreen.color = new Color(0.7f, 0.7f, 0.7f, mOpacity);
        Text_TouchScreen.Commit();
    }
}
