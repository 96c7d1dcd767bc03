/*
 * Drives a popup for drafting one army type in one city. It reads the city's drafting and army
 * counts, and it works out the largest draft that the remaining population, gold and mana allow.
 * The player picks an amount with a horizontal slider or a numeric keypad. Post_Before_Appear
 * posts a request for the city's drafting data, and willAppear resets the count and lays out the
 * texts and slider bounds. ScrollTouchEvent and Update keep m_DraftCount, the count text, the
 * gauge position and the gold and mana costs in step. Touch_DraftButton posts the draft command
 * and marks severCommunication, so success_Recv_Data closes the popup for that reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PopConscript : PopManager
{
    //- 大軍編號
    public static List<string> WhitArmyNumber = new List<string>()
    {
        "2","3","4","5","6","7"
    };
    private int m_ArmyNumber;
    /// <summary>
    /// Not assigned inside this class, so it must hold the chosen army before Post_Before_Appear
    /// and willAppear run. Numbers 2 to 7 form one group whose per-type lists are indexed from 2.
    /// Any other number is treated as a second group indexed from 9.
    /// </summary>
    public int ArmyNumber
    {
        get
        {
            return m_ArmyNumber;
        }

        set
        {
            m_ArmyNumber = value;
        }
    }
    private int m_CurrentCityNumber;
    /// <summary>
    /// Appended to every HeroData path and to the caI- request key, so city 1 gives
    /// city/army_drafting/1 and caI-1.
    /// </summary>
    public int CurrentCityNumber
    {
        get
        {
            return m_CurrentCityNumber;
        }

        set
        {
            m_CurrentCityNumber = value;
        }
    }
    /// <summary>
    /// Both fields first hold a raw count from HeroData. Create_ConscriptInformation then replaces
    /// each with a labelled, thousands-grouped string.
    /// </summary>
    private string m_ArmyAmount;
    private string m_ArmyDraftingAmout;
 
    private EpicKeyPadController epicKeyPadController;
    private tk2dTextMesh m_Text_Army_Name;
    private tk2dTextMesh m_Text_Army_Retention_Force_Now;
    private tk2dTextMesh m_Text_Army_Retention_Force_Later;
    private tk2dTextMesh m_Text_Army_Time;

    //- 征召滾動條
    private GameObject m_Button_Scroll_Area;
    private GameObject m_Img_Gage_Scroll;
    private GameObject m_Scroll_LeftPosition;
    private GameObject m_Scroll_RightPosition;
    private GameObject m_Button_InputBox_Area;

    //- 最多征召數量
    private tk2dTextMesh m_Text_Count;

    //- 可征召最大數量
    private tk2dTextMesh m_Text_Max_Posible_Now_Count;

    private tk2dTextMesh m_Text_Need_Gold;
    private tk2dTextMesh m_Text_Need_Mana;

    private float m_Scroll_Length;
    private float m_Scroll_Image_Potition;
    private float m_percent_ByScrollImage;

    /// <summary>
    /// Upper bound for the slider and the keypad, computed once per appearance by
    /// Posible_Max_ArmyDraft. The full slider width maps to this number.
    /// </summary>
    private int m_Max_ArmyDraft_Amount;

    private int m_Army_Cost_Gold;       
    private int m_Army_Cost_Mana;

    private Vector3 hitPos = Vector3.zero; 
    private Vector3 maxLeftPos = Vector3.zero; 
    private Vector3 maxLRightPos = Vector3.zero;
    /// <summary>
    /// Only x is used. It holds the width from the left stop to the right stop, which is the
    /// divisor for the slider percent and the multiplier when the gauge is placed from a count.
    /// </summary>
    private Vector3 m_Calculation_Position = Vector3.zero;
    private Vector3 m_Ccroll_Position = Vector3.zero;

    /// <summary>
    /// Last seen count text. Update compares against it to notice when m_Text_Count has changed
    /// since the previous frame.
    /// </summary>
    private string m_Posible_BuyItemCount_Before;

    private bool m_MouseDown;

    /// <summary>
    /// Amount to draft. It is set by the slider or by the keypad callback and sent in the draft
    /// command.
    /// </summary>
    private int m_DraftCount;

    void Awake()
    {
        epicKeyPadController = new EpicKeyPadController();
        // Starts with no pending command, so a reply that arrives before any draft falls through
        // the switch in success_Recv_Data.
        severCommunication = SeverCommunication.None;

        m_Text_Army_Name = FindComponent<tk2dTextMesh>("03_Text_Army_Name");                                  
        m_Text_Army_Retention_Force_Now = FindComponent<tk2dTextMesh>("04_Text_Army_Retention_Force_Now");    
        m_Text_Army_Retention_Force_Later = FindComponent<tk2dTextMesh>("05_Text_Army_Retention_Force_Later");  
        m_Text_Army_Time = FindComponent<tk2dTextMesh>("06_Text_Army_Time");                              

        //征召滾動條
        m_Button_Scroll_Area = FindComponent<GameObject>("06_Button_Scroll_Area");
        m_Img_Gage_Scroll = FindComponent<GameObject>("07_Img_Gage_Scroll");
        m_Scroll_LeftPosition = FindComponent<GameObject>("11_Scroll_MaxLeftPosition");
        m_Scroll_RightPosition = FindComponent<GameObject>("12_Scroll_Max_RightPosition");
        m_Button_InputBox_Area = FindComponent<GameObject>("08_Button_InputBox_Area");

        //最多征召數量
        m_Text_Count = FindComponent<tk2dTextMesh>("03_Text_Count");                              

        //可征召最大數量
        m_Text_Max_Posible_Now_Count = FindComponent<tk2dTextMesh>("16_Text_Max_Posible_Now_Count");    

        m_Text_Need_Gold = FindComponent<tk2dTextMesh>("19_Text_Need_Gold");
        m_Text_Need_Mana = FindComponent<tk2dTextMesh>("21_Text_Need_Mana");

        //- 物件事件通知
        tk2dButton aButton = m_Button_Scroll_Area.GetComponent<tk2dButton>();
        // Auto-fire events from the scroll area feed ScrollTouchEvent. That method reads the
        // pointer position itself and does not use the sender.
        aButton.ButtonAutoFireEvent += ScrollTouchEvent;                                    // m_Button_Scroll_Area
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // A change of the count text moves the gauge only while mIsRunning is set, and
        // SummonKeyPad is what sets it. Comparing against the cached text keeps MoveScrollPosition
        // from running on every frame.
        if (mIsRunning == true &&
            !m_Posible_BuyItemCount_Before.Equals(m_Text_Count.text)
            )
        {
            m_Posible_BuyItemCount_Before = m_Text_Count.text;
            MoveScrollPosition();
        }
    }

    public override void Post_Before_Appear()
    {
        // Holds the city's per-type drafting counts. When the count for this army is zero the
        // method returns without posting. When the list is null the request is posted anyway.
        List<string> aArmyDrafitingAmoutList = HeroData.select_list("city/army_drafting/"       //- 當前城市目前征召各兵種數量
                                                                    + m_CurrentCityNumber, false);     //city/army_drafting/1

        if (aArmyDrafitingAmoutList != null)
        {
            // Army 2 reads index 0 and army 7 reads index 5 of the list. Any other army subtracts
            // 9, so army 9 also reads index 0.
            if (WhitArmyNumber.Contains(m_ArmyNumber.ToString()))
            {
                //- 這項征召士兵的數量為0
                if (int.Parse(aArmyDrafitingAmoutList[m_ArmyNumber - 2]) == 0)
                {
                    // Nothing is posted while no soldiers of this type are being drafted.
                    return;
                }
            }
            else
            {
                //- 這項征召士兵的數量為0
                if (int.Parse(aArmyDrafitingAmoutList[m_ArmyNumber - 9]) == 0)
                {
                    return;
                }
            }
        }

        //- 與伺服器拿資料
        WWWForm p = Util.Post(
            "request", "caI-" + m_CurrentCityNumber                            //- 當前城市目前征召各兵種數量
            );
        // The form asks for caI- plus the city number, which is the same key the draft command
        // requests after drafting.
        gm.URL(p);
    }

    public override void willAppear()
    {
        // Reset so that an amount from an earlier appearance does not carry over.
        m_DraftCount = 0;                                                                       //- 征召數量初始化
        // Must run first, because it fills the army strings, unit costs and m_Max_ArmyDraft_Amount
        // that Update_ConscriptContents and the maximum text below read.
        Create_ConscriptInformation();
        Update_ConscriptContents();

        #region 設定用來計算的初始值
        // maxLeftPos takes y and z from the scroll area, while maxLRightPos takes them from the
        // gauge image. The gauge is later placed at maxLeftPos, so it takes the scroll area's
        // height.
        maxLeftPos = new Vector3(m_Scroll_LeftPosition.transform.position.x, 
                                 m_Button_Scroll_Area.transform.position.y, 
                                 m_Button_Scroll_Area.transform.position.z);

        maxLRightPos = new Vector3(m_Scroll_RightPosition.transform.position.x, 
                                   m_Img_Gage_Scroll.transform.position.y, 
                                   m_Img_Gage_Scroll.transform.position.z);

        // Example: stops at x = -2 and x = 2 give a width of 4.
        m_Calculation_Position.x = m_Scroll_RightPosition.transform.position.x - m_Scroll_LeftPosition.transform.position.x;
        #endregion


        // Overwrites the name that Update_ConscriptContents wrote, this time looking the row up
        // with the army number as a string.
        EventManager.Change_TextMesh(m_Text_Army_Name, TableData.select("army", m_ArmyNumber.ToString(), "name"));
        EventManager.Change_TextMesh(m_Text_Max_Posible_Now_Count, "最多可征召兵力 : " + m_Max_ArmyDraft_Amount.ToString());

        m_Img_Gage_Scroll.transform.position = maxLeftPos ;
        // {0:D} of 0 yields "0". The cache is copied right after this, so Update does not treat
        // the reset as a keypad change.
        EventManager.Change_TextMesh(m_Text_Count, string.Format("{0:D}", 0));                              //征召數量

        m_Posible_BuyItemCount_Before = m_Text_Count.text;
        EventManager.Change_TextMesh(m_Text_Need_Gold, "0");
        EventManager.Change_TextMesh(m_Text_Need_Mana, "0");

        IsRun = true;
    }

    private void Update_ConscriptContents()
    {
        // Duration is parsed as an integer for Time_Display_All. A non-numeric table value makes
        // int.Parse throw.
        string aArmyName = TableData.select("army", m_ArmyNumber, "name");                    //- 士兵名稱
        string aTime = TableData.select("army", m_ArmyNumber, "duration");                    //- 士兵征召花費時間
        aTime = "个别征召时间 : " + EventManager.Time_Display_All(int.Parse(aTime));
        EventManager.Change_TextMesh(m_Text_Army_Name, aArmyName);
        EventManager.Change_TextMesh(m_Text_Army_Retention_Force_Now, m_ArmyAmount);
        EventManager.Change_TextMesh(m_Text_Army_Retention_Force_Later, m_ArmyDraftingAmout);
        EventManager.Change_TextMesh(m_Text_Army_Time, aTime);
    }

    private void Create_ConscriptInformation()
    {
        m_ArmyAmount = string.Empty;
        m_ArmyDraftingAmout = string.Empty;
        // Per-unit gold and mana costs come from static strings on PageDraft and must be numeric
        // before this popup appears.
        m_Army_Cost_Gold = int.Parse(PageDraft.m_ArmyCost_Gold);
        m_Army_Cost_Mana = int.Parse(PageDraft.m_AmryCost_Mana);   

        int aRemain_ArmyPopulation;                                                                         //- 這城剩餘可征召兵力
        // Remaining population is the draftable total minus what is already drafted. For example,
        // 1,200 draftable and 200 drafted leave 1,000.
        int aNowCityDraft_Population = int.Parse(HeroData.select("city/army_force_sum/"                     //- 當前城市目前已征召兵力
                                                            + m_CurrentCityNumber, false));  
        aRemain_ArmyPopulation = int.Parse(HeroData.select("city/army_force/draft_able/"                    //- 當前城市目前可徵召兵力
                                                           + m_CurrentCityNumber, false))           
                                 - aNowCityDraft_Population;                                    
        // Balances are parsed as long and are only narrowed inside Posible_Max_ArmyDraft.
        long aCurrentGold = long.Parse(HeroData.select("gold", false));                                     //- 當前金幣
        long aCurrentMana = long.Parse(HeroData.select("mana", false));                                     //- 當前魔力
        m_Max_ArmyDraft_Amount = Posible_Max_ArmyDraft(m_ArmyNumber, aRemain_ArmyPopulation, aCurrentGold, aCurrentMana);         //- 這城可征召總兵力

        // Same grouping as in Post_Before_Appear: army 7 reads index 5, and army 10 reads index 1.
        if (WhitArmyNumber.Contains(m_ArmyNumber.ToString()))
        {
            m_ArmyAmount = HeroData.select_list("city/army_num/"                                            //- 當前城市目前各兵種數量
                                                    + m_CurrentCityNumber,                                  
                                                    false)[m_ArmyNumber - 2];                                //- 抓 [2~7]
            m_ArmyDraftingAmout = HeroData.select_list("city/army_drafting/"                                //- 當前城市目前征召各兵種數量
                                                           + m_CurrentCityNumber,
                                                           false)[m_ArmyNumber - 2];                        //- 抓 [2~7]
        }
        else
        {
            m_ArmyAmount = HeroData.select_list("city/army_num/"                                            //- 當前城市目前各兵種數量
                                                    + m_CurrentCityNumber, 
                                                    false)[m_ArmyNumber - 9];
            m_ArmyDraftingAmout = HeroData.select_list("city/army_drafting/"                                //- 當前城市目前征召各兵種數量
                                                           + m_CurrentCityNumber,
                                                           false)[m_ArmyNumber - 9];
        }

        // ###,##0 groups thousands and keeps at least one digit, so 12345 becomes 12,345 and 0
        // stays 0.
        m_ArmyAmount = "目前持有兵力 : " + int.Parse(m_ArmyAmount).ToString("###,##0");                                                  //- 當前城市目前各兵種數量
        m_ArmyDraftingAmout = "征召中的兵力 : " + int.Parse(m_ArmyDraftingAmout).ToString("###,##0");                                   //- 當前城市目前征召各兵種數量
    }

    public override void PopUp_disappear()
    {
        StatusData.IsTryPostTrue("PopConscript");                                           //"PopConscript";

        IsRun = false;
    }

    /// <summary>
    /// Title, content and confirm are unused here: each getter returns an empty string and each
    /// setter discards the value.
    /// </summary>
    public override string title
    {
        get
        {
            return string.Empty;
        }

        set
        {
        }
    }

    public override string content
    {
        get
        {
            return string.Empty;
        }

        set
        {
        }
    }

    public override string confirm
    {
        get
        {
            return string.Empty;
        }

        set
        {
        }
    }

    #region 征召軸舵
    /// <summary>
    /// The gauge follows the pointer only when the ray hits the scroll area's collider, and it is
    /// then clamped between the two stop objects. The count and costs are recomputed from the gauge
    /// position even when the ray misses.
    /// </summary>
    private void ScrollTouchEvent(tk2dButton sender)
    {
        int aCount;
        int aNeedGold;
        int aNeedMana;

        Ray aRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit aRayHit;
        if (Physics.Raycast(aRay, out aRayHit, 100000000) && aRayHit.collider.name == m_Button_Scroll_Area.name)
        {
            // Only x follows the hit point; y and z stay where the gauge already is.
            hitPos = new Vector3(aRayHit.point.x, m_Img_Gage_Scroll.transform.position.y, m_Img_Gage_Scroll.transform.position.z);
            m_Img_Gage_Scroll.transform.position = hitPos;                                                                 //滾動條

            //- 滾動條動作時的判斷
            #region MacWinMouse版本
            if (m_Img_Gage_Scroll.transform.position.x < m_Scroll_LeftPosition.transform.position.x)
            {
                // Each clamp rebuilds the bound from the stop object's current position.
                maxLeftPos = new Vector3(m_Scroll_LeftPosition.transform.position.x,
                                         m_Button_Scroll_Area.transform.position.y,
                                         m_Button_Scroll_Area.transform.position.z);
                m_Img_Gage_Scroll.transform.position = maxLeftPos;
            }

            if (m_Img_Gage_Scroll.transform.position.x > m_Scroll_RightPosition.transform.position.x)
            {
                maxLRightPos = new Vector3(m_Scroll_RightPosition.transform.position.x,
                                           m_Img_Gage_Scroll.transform.position.y,
                                           m_Img_Gage_Scroll.transform.position.z);
                m_Img_Gage_Scroll.transform.position = maxLRightPos;
            }
            #endregion
        }


        // Example: a gauge at 25% with a maximum of 200 gives 50. At 10 gold and 2 mana per unit,
        // that costs 500 gold and 100 mana.
        aCount = Posible_Draft_Army_Count(m_Max_ArmyDraft_Amount);

        aNeedGold = aCount * m_Army_Cost_Gold;
        aNeedMana = aCount * m_Army_Cost_Mana;

        // Stored so that Touch_DraftButton sends the amount the slider shows.
        m_DraftCount = aCount;

        // Changing this text also lets Update see a new value on the next frame. While mIsRunning
        // is set, Update then places the gauge from the count.
        EventManager.Change_TextMesh(m_Text_Count, aCount.ToString("###,##0"));

        

        EventManager.Change_TextMesh(m_Text_Need_Gold, aNeedGold.ToString("###,##0"));
        EventManager.Change_TextMesh(m_Text_Need_Mana, aNeedMana.ToString("###,##0"));
    }

    //- 計算滾動條拉動的百分比
    private float AutoCalculation_ScrollPercent()
    {
        // Percent is the gauge's offset from the left stop divided by the full width, times 100,
        // rounded to two decimals away from zero. An offset of 1 over a width of 4 gives 25.00,
        // and 1 over 3 gives 33.33.
        m_Ccroll_Position.x = m_Img_Gage_Scroll.transform.position.x - m_Scroll_LeftPosition.transform.position.x;
        m_percent_ByScrollImage = (100 * m_Ccroll_Position.x) / m_Calculation_Position.x;
        m_percent_ByScrollImage = (float)Math.Round(m_percent_ByScrollImage, 2, MidpointRounding.AwayFromZero);
        return m_percent_ByScrollImage;
    }

    //- 最多可征召人
    private int Posible_Max_ArmyDraft(int army_Num, 
                                      int Remain_ArmyPopulation, long Current_Gold, long Current_Mana)
    {
        //- 這種兵每個的人口(可以生幾個)
        int aArmyPopulation = int.Parse(TableData.select("army", army_Num.ToString(), "population"));

        //- 最大征軍人口浮動一種限制 BUG [極大入口除以小數會出錯]
        int aRemain_ArmyPopulation_BugFree = (int)System.Math.Truncate((double)Remain_ArmyPopulation / (double)aArmyPopulation);

        //- 最大征人扣掉一種兵的需要金幣/魔力
        int aNeedGold = aRemain_ArmyPopulation_BugFree * m_Army_Cost_Gold;
        // aRemain_ArmyPopulation_BugFree is how many whole units the remaining population holds:
        // 1,000 left at 5 per unit gives 200. The two products are what drafting all of them would
        // cost.
        int aNeedMana = aRemain_ArmyPopulation_BugFree * m_Army_Cost_Mana;

        //- 當前金幣 / 一個單位要求的金幣。
        int aMaxCount_Gold;
        int aMaxCount_Mana;
        if (m_Army_Cost_Gold > 0)                                               // 檢查供給
        {
            // The long division keeps large balances exact before narrowing to int. For example,
            // 1,500 gold at 10 per unit allows 150.
            aMaxCount_Gold = (int)(Current_Gold / m_Army_Cost_Gold);
        }
        else
        {
            // A cost of zero or less cannot limit the count, so the population cap stands in for
            // it and no division by zero occurs.
            aMaxCount_Gold = aRemain_ArmyPopulation_BugFree;
        }
        if (m_Army_Cost_Mana > 0)                                               // 檢查供給
        {
            aMaxCount_Mana = (int)(Current_Mana / m_Army_Cost_Mana);
        }
        else
        {
            aMaxCount_Mana = aRemain_ArmyPopulation_BugFree;
        }

        #region 合併條件判斷

        //- 比較消耗資源與自身資源
        if (Current_Gold >= aNeedGold &&
            Current_Mana >= aNeedMana
            )           
        {
            // When both balances cover drafting the whole cap, the cap itself is returned.
            return aRemain_ArmyPopulation_BugFree;
        }
        else
        {
            // Otherwise the smaller affordable count wins. Example: a cap of 200, costs of 10 gold
            // and 2 mana, and balances of 1,500 gold and 1,000 mana need 2,000 gold. This branch
            // then compares 150 by gold with 500 by mana and returns 150.
            if (aMaxCount_Gold >= aMaxCount_Mana)
            {
                return aMaxCount_Mana;
            }
            else
            {
                return aMaxCount_Gold;
            }
        }

        #endregion
    }

    //- 最後可征召人(參考最多可征召人)
    private int Posible_Draft_Army_Count(int max_Army_DraftAmount)
    {
        //- 這城可征召總兵力 * 滾動條拉動的百分比
        float aPercent = AutoCalculation_ScrollPercent();

        // Rounds away from zero, so 33.33% of 200 is 66.66 and becomes 67, while 100% returns the
        // whole maximum.
        int aDraftCount = (int)Math.Round(max_Army_DraftAmount * (aPercent / 100F),
                                          MidpointRounding.AwayFromZero);

        return aDraftCount; //- 最後的征召兵力
    }

    /// <summary>
    /// 滾動條計算
    /// </summary>
    private void MoveScrollPosition()
    {
        // Reverses the slider math: the count's share of the maximum times the track width, added
        // to the left stop. Example: 50 of 200 on a width of 4 puts the gauge 1 unit right of the
        // left stop.
        float aCountPlus = (float)m_DraftCount / (float)m_Max_ArmyDraft_Amount;
        Vector3 pov = new Vector3();
        pov.x = m_Calculation_Position.x * aCountPlus;

        m_Img_Gage_Scroll.transform.position = new Vector3(
                                                              m_Scroll_LeftPosition.transform.position.x + pov.x,
                                                              m_Img_Gage_Scroll.transform.position.y,
                                                              m_Img_Gage_Scroll.transform.position.z
                                                          );

        // Only the cost texts are rewritten, not m_Text_Count, so this does not cause Update to
        // fire again.
        int aNeedGold = (int)(m_DraftCount * m_Army_Cost_Gold);
        int aNeedMana = (int)(m_DraftCount * m_Army_Cost_Mana);

        EventManager.Change_TextMesh(m_Text_Need_Gold, aNeedGold.ToString("###,##0"));
        EventManager.Change_TextMesh(m_Text_Need_Mana, aNeedMana.ToString("###,##0"));
    }

    //- 輸入最大征召
    private void SummonKeyPad()
    {
        // The keypad edits m_Text_Count and is capped at the computed maximum. KeyBoadNumber is
        // registered as its update callback.
        epicKeyPadController.m_editInputData = m_Text_Count;
        epicKeyPadController.m_MaxAmount = (ulong)m_Max_ArmyDraft_Amount;
        epicKeyPadController.CallKeyPad();

        EpicKeyPadController.epicKeyPad.Delegate_UpdatePad = KeyBoadNumber;
        // Turns on the per-frame check in Update, so keypad edits to the count text move the
        // gauge.
        mIsRunning = true;
    }
    public void KeyBoadNumber(ulong _gam)
    {
        // Only stores the count. The gauge and costs are refreshed by Update once the count text
        // changes.
        m_DraftCount = (int)_gam;
    }

    //- 確認征召
    private void Touch_DraftButton()
    {
        string r;
        // The army type in the command counts from 1 within its group: army 2 sends 1, army 7
        // sends 6, and army 9 sends 1.
        if (WhitArmyNumber.Contains(m_ArmyNumber.ToString()))
        {
            r = (m_ArmyNumber - 1).ToString();
        }
        else
        {
            r = (m_ArmyNumber - 8).ToString();
        }

        // For city 1, army 2 and 500 drafted, the fields are do=town, cmd=draft:1:1:500 and
        // request=r1:caI-1.
        WWWForm p = Util.Post(
                              "do", "town",                                                             //- 開始征召兵 // do town cmd draft:1:1:500 request r1:caI-1
                              "cmd", "draft:" + m_CurrentCityNumber + ":" + r + ":" + m_DraftCount,
                              "request", "r1:caI-" + m_CurrentCityNumber                                //- 當前城市目前征召各兵種數量
                             );
        gm.URL(p);
        // Set after posting, so the reply to this command is the one that refreshes the page and
        // closes the popup.
        severCommunication = SeverCommunication.Command_DraftStart;
    }

    enum SeverCommunication
    {
        None,                                   //- 無
        Command_DraftStart,                     //- (命令)開始征召兵
    }
    SeverCommunication severCommunication;
    public override void success_Recv_Data()
    {
        switch (severCommunication)
        {
            case SeverCommunication.Command_DraftStart:                         //- do town cmd draft:1:1:500 request r1:caI-1
                {
                    // Refreshes the page underneath before closing this popup.
                    NowPage.updatePage();
                    close();
                }
                break;
        }
        // Reset after every reply, so a later reply does not repeat the close.
        severCommunication = SeverCommunication.None;
    }
    #endregion
}
