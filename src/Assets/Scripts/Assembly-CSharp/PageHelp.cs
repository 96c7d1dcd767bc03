/*
 * Builds a five-tab help page from the "help" table. Update_PageInformation scans five id blocks
 * (1–20, 101–120, 201–220, 301–320, 401–420). It keeps rows whose category matches that block's
 * tab and appends "[title]" plus the wrapped description to that tab's string. Touching a tab
 * resets all tabs, raises and highlights the touched one, writes its string into the single shared
 * text mesh, and resizes the scroller to the text height. disappear clears the strings, which
 * matters because willAppear appends to them each time.
 */
using UnityEngine;


public class PageHelp : PageManager
{
    #region Const
    private const int MAX_TABBUTTON = 5;
    #endregion

    #region Parameter
    private tk2dButton[] m_TabButtons;
    private tk2dTextMesh m_HelpTextMesh;

    /// <summary>
    /// Accumulated text per tab, built with +=, so it must be emptied before the next willAppear or
    /// the text would repeat.
    /// </summary>
    private string m_HeroText_Total;
    private string m_CityText_Total;
    private string m_WarText_Total;
    private string m_EtcText_Total;
    private string m_PolicyText_Total;

    private Scroller mScroller;
    private GameObject mTouchArea;
    
    /// <summary>
    /// Rest positions taken from the first tab in Awake; every tab is reset to this y and z,
    /// keeping its own x.
    /// </summary>
    private Vector3 m_TabButtonLocation;
    private Vector3 m_TabButtonTextLocstion;

    private float mScrollHeight;
    #endregion
    		
	public PageHelp()
    {                
    }

    private void Awake()
    {
        m_TabButtons = new tk2dButton[MAX_TABBUTTON];
        m_TabButtons[0] = FindComponent<tk2dButton>("01_Button_Hero");
        m_TabButtons[1] = FindComponent<tk2dButton>("02_Button_City");
        m_TabButtons[2] = FindComponent<tk2dButton>("03_Button_War");
        m_TabButtons[3] = FindComponent<tk2dButton>("04_Button_Etc");
        m_TabButtons[4] = FindComponent<tk2dButton>("05_Button_Policy");

        m_HelpTextMesh = FindComponent<tk2dTextMesh>("03_Help_Text");

        for (int i = 0; i < MAX_TABBUTTON; i++)        
        {            
            // ButtonDownEvent is used, so the tab switches on press.
            m_TabButtons[i].ButtonDownEvent += Touch_TabButton;
        }

        m_TabButtonLocation = m_TabButtons[0].transform.localPosition;
        m_TabButtonTextLocstion = m_TabButtons[0].transform.FindChild("Text_Name").transform.localPosition;
        mScroller = Util.AddComponent<Scroller>(gameObject, "03_Herp_TextList");
        mTouchArea = Util.FindComponent<GameObject>(gameObject, "03_Scroll_TouchArea");
    }
    public override void willAppear()
    {
        Update_PageInformation();
        Initialization_TabPosition();
        // Opening the page always selects the first tab.
        Touch_TabButton(m_TabButtons[0]);
    }
	
	/// <summary>
	/// Hands the touch area to the scroller once; the field is then set to null, so later calls do
	/// nothing.
	/// </summary>
	public void InitScrollTouchArea()
    {
		if (mTouchArea != null)
        {
			mScroller.touchArea = mTouchArea;
			GameObject.Destroy(mTouchArea);
			mTouchArea = null;
		}
	}
	
	/// <summary>
	/// The scroller is given its height, then Comit and init are called in that order on each tab
	/// change.
	/// </summary>
	public void InitScrollHeight()
    {
		mScroller.DimensionY = mScrollHeight;
		mScroller.Comit();
		mScroller.init();
	}
		
	private void Update_PageInformation()
    {
        string categoryText = string.Empty;
        string titleText = string.Empty;
        string desc0Text = string.Empty;

        // Keys are i + 1, so this block reads help ids 1 to 20; the later blocks start at 101,
        // 201, 301 and 401.
        for (int i = 0; i < 20; i++)
        {
            categoryText = TableData.select("help", (i + 1).ToString(), "category");
            if (!string.IsNullOrEmpty(categoryText))
            {
                if (categoryText.Equals("英雄"))
                {
                    titleText = TableData.select("help", (i + 1).ToString(), "title");
                    desc0Text = TableData.select("help", (i + 1).ToString(), "desc0");

                    // Rows with an empty title or description are skipped. Descriptions are passed
                    // through Insert_EnterLine with 33.
                    if (!string.IsNullOrEmpty(titleText) && !string.IsNullOrEmpty(desc0Text))
                    {
                        m_HeroText_Total += Util.StringBuild(
                        "[", titleText, "]\n",
                        EventManager.Insert_EnterLine(desc0Text, 33), "\n\n"
                        );
                    }
                }
            }
        }

        for (int i = 100; i < 120; i++)
        {
            categoryText = TableData.select("help", (i + 1).ToString(), "category");
            if (!string.IsNullOrEmpty(categoryText))
            {
                if (categoryText.Equals("城池"))
                {
                    titleText = TableData.select("help", (i + 1).ToString(), "title");
                    desc0Text = TableData.select("help", (i + 1).ToString(), "desc0");

                    if (!string.IsNullOrEmpty(titleText) && !string.IsNullOrEmpty(desc0Text))
                    {
                        m_CityText_Total += Util.StringBuild(
                        "[", titleText, "]\n",
                        EventManager.Insert_EnterLine(desc0Text, 33), "\n\n"
                        );
                    }
                }
            }
        }

        for (int i = 200; i < 220; i++)
        {
            categoryText = TableData.select("help", (i + 1).ToString(), "category");
            if (!string.IsNullOrEmpty(categoryText))
            {
                if (categoryText.Equals("战争"))
                {
                    titleText = TableData.select("help", (i + 1).ToString(), "title");
                    desc0Text = TableData.select("help", (i + 1).ToString(), "desc0");

                    if (!string.IsNullOrEmpty(titleText) && !string.IsNullOrEmpty(desc0Text))
                    {
                        m_WarText_Total += Util.StringBuild(
                        "[", titleText, "]\n",
                        EventManager.Insert_EnterLine(desc0Text, 33), "\n\n"
                        );
                    }
                }
            }
        }

        for (int i = 300; i < 320; i++)
        {
            categoryText = TableData.select("help", (i + 1).ToString(), "category");
            if (!string.IsNullOrEmpty(categoryText))
            {
                if (categoryText.Equals("其他"))
                {
                    titleText = TableData.select("help", (i + 1).ToString(), "title");
                    desc0Text = TableData.select("help", (i + 1).ToString(), "desc0");

                    if (!string.IsNullOrEmpty(titleText) && !string.IsNullOrEmpty(desc0Text))
                    {
                        m_EtcText_Total += Util.StringBuild(
                        "[", titleText, "]\n",
                        EventManager.Insert_EnterLine(desc0Text, 33), "\n\n"
                        );
                    }
                }
            }
        }

        for (int i = 400; i < 420; i++)
        {
            categoryText = TableData.select("help", (i + 1).ToString(), "category");
            if (!string.IsNullOrEmpty(categoryText))
            {
                if (categoryText.Equals("限制"))
                {
                    titleText = TableData.select("help", (i + 1).ToString(), "title");
                    desc0Text = TableData.select("help", (i + 1).ToString(), "desc0");

                    if (!string.IsNullOrEmpty(titleText) && !string.IsNullOrEmpty(desc0Text))
                    {
                        m_PolicyText_Total += Util.StringBuild(
                        "[", titleText, "]\n",
                        EventManager.Insert_EnterLine(desc0Text, 33), "\n\n"
                        );
                    }
                }
            }
            else
            {
                // In this last block only, an empty category ends the whole scan at the first gap.
                // The earlier blocks read past gaps.
                return;
            }
        }
    }

	private void Touch_TabButton(tk2dButton sender)
    {
        SoundManager.SoundPlay_ByName("button_Touch");
        // All tabs are reset before the touched one is highlighted, so only one tab stays raised
        // and yellow.
        Initialization_TabPosition();
        tk2dTextMesh textMesh = sender.transform.FindChild("Text_Name").GetComponent<tk2dTextMesh>();

        textMesh.transform.localPosition = new Vector3(m_TabButtonTextLocstion.x, m_TabButtonTextLocstion.y, m_TabButtonTextLocstion.z);
        EventManager.Change_TextMesh(textMesh, textMesh.text, Color.yellow);

        // The touched tab moves 9 units along its local y from the rest position set just above.
        sender.transform.Translate(0.0f, 9.0f, 0.0f);
        Update_HelpText(sender, textMesh);
    }

    private void Update_HelpText(tk2dButton sender, tk2dTextMesh textMesh)
    {
        string tmpText;
        string sendText = string.Empty;
        mScrollHeight = 0;
        tmpText = textMesh.text;
        
        // Tabs are matched by GameObject name, so the five buttons need distinct names.
        if (sender.name.Equals(m_TabButtons[0].name))
        {
            sendText = m_HeroText_Total;  
            EventManager.Change_TextMesh(m_HelpTextMesh, sendText);
        }
        else if (sender.name.Equals(m_TabButtons[1].name))
        {
            sendText = m_CityText_Total;
            EventManager.Change_TextMesh(m_HelpTextMesh, sendText);
        }
        else if (sender.name.Equals(m_TabButtons[2].name))
        {
            sendText = m_WarText_Total;
            EventManager.Change_TextMesh(m_HelpTextMesh, sendText);
        }
        else if (sender.name.Equals(m_TabButtons[3].name))
        {
            sendText = m_EtcText_Total;
            EventManager.Change_TextMesh(m_HelpTextMesh, sendText);
        }
        else if (sender.name.Equals(m_TabButtons[4].name))
        {
            sendText = m_PolicyText_Total;
            EventManager.Change_TextMesh(m_HelpTextMesh, sendText);
        }       

        // The scroll height is the negated y of the mesh size measured for the chosen text, and it
        // is measured before the scroller is set up.
        mScrollHeight = -m_HelpTextMesh.GetMeshDimensionsForString(sendText).y;

        InitScrollTouchArea();
		InitScrollHeight();
        mScroller.enable = true;
    }

    private void Initialization_TabPosition()
    {
        foreach (tk2dButton sender in m_TabButtons)
        {
            sender.transform.localPosition = new Vector3(sender.transform.localPosition.x,
                m_TabButtonLocation.y, m_TabButtonLocation.z);
            tk2dTextMesh textMesh = sender.transform.FindChild("Text_Name").GetComponent<tk2dTextMesh>();
            textMesh.transform.localPosition = m_TabButtonTextLocstion;

            EventManager.Change_TextMesh(textMesh, textMesh.text, Color.white);
        }
    }

    /// <summary>
    /// Clears all five strings so the next willAppear rebuilds them from empty.
    /// </summary>
    public override void disappear()
    {
       m_HeroText_Total = string.Empty;
       m_CityText_Total = string.Empty;
       m_WarText_Total = string.Empty;
       m_EtcText_Total = string.Empty;
       m_PolicyText_Total = string.Empty;
    }
    
}
