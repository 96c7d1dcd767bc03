/*
 * Runs the sub-hero tavern page. It has six fixed slots for the offered sub-heroes, a renewal
 * countdown, hire buttons and a paid refresh. Awake finds each slot's widgets by name and wires
 * the button handlers. willAppear fills the slots from HeroData and TableData and restarts the
 * countdown, which Update then ticks every frame. Before each outgoing request the page records
 * its kind in severComunicationList; success_Recv_Data reads that value to choose how to refresh
 * when the reply arrives, then clears it to None. Several private methods are set as messageName
 * on popup buttons that target this page's GameObject, so they run when those buttons are pressed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ICSharpCode.SharpZipLib.GZip;

public class PageShopHero : PageManager
{
    ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////

    private const int HEROLIST_MAXCOUNT = 6;
    //****************************************음유시인 리스트 출력//
    private tk2dTextMesh[] m_Text_SubHeroName;
    /// <summary>
    /// Per-slot portrait sprites; an empty slot is hidden by making its colour fully transparent
    /// rather than by deactivating it.
    /// </summary>
    private tk2dSprite[] m_Image_SubHeroProtrait;
    private tk2dTextMesh[] m_Text_SubHeroPrice;
    private tk2dTextMesh[] m_Text_SubHeroLevel;

    //****************************************음유시인 고용 버튼
    private tk2dButton[] m_Button_SubHeroEmployment;
    /// <summary>
    /// Per-slot overlay that is shown on the hire button when the displayed gold is not more than
    /// the price.
    /// </summary>
    private GameObject[] m_Button_SubHeroEmployment_LakeMoney;
    /// <summary>
    /// Per-slot overlay that is shown only when the slot's list entry is "0".
    /// </summary>
    private GameObject[] m_Button_SubHeroEmployment_EmptySubHero;

    /// <summary>
    /// Per-slot portrait buttons that open the info popup; they are deactivated for empty slots so
    /// an empty entry cannot be opened.
    /// </summary>
    private tk2dButton[] m_SubHero_Illustration_Button;
    private tk2dButton m_SubHero_Info_Button;

    /// <summary>
    /// Shows the remaining time until the offer list renews, rewritten whenever the alarm reports a
    /// step.
    /// </summary>
    private tk2dTextMesh m_Text_Renewal_Timer;

    //******************************history
    private List<string> m_SubHeroList;
    /// <summary>
    /// Filled in step with m_SubHeroList, one needExp lookup per entry, including empty "0"
    /// entries.
    /// </summary>
    private List<string> m_SubHeroNeedExp;

    ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
    //VariableSetting Space
    #region Value Global

    enum SeverComunicationList { None, Command_Shop, Command_EmploySubHero, Command_ResetShop };
    /// <summary>
    /// Tells success_Recv_Data which request the next reply belongs to; it is set before sending
    /// and reset to None after handling.
    /// </summary>
    private SeverComunicationList severComunicationList;

    /// <summary>
    /// Gold read from HeroData when the slots were last drawn; hire checks compare against this
    /// cached value and not a fresh read.
    /// </summary>
    ulong heroMoney;
    ulong heroPrice;
    /// <summary>
    /// Set to "Crystal" only when the crystal refresh request is accepted by gm.URL;
    /// success_Recv_Data checks it.
    /// </summary>
    string requestType;
    /// <summary>
    /// One-based slot number of the last pressed hire button; it is used both as the list index
    /// (minus one) and in the buy command.
    /// </summary>
    int m_TouchButton_Number;
    int m_CurrentSubHeroCount;

    /// <summary>
    /// Countdown for the shop renewal; its time is loaded from HeroData in ResetTimer.
    /// </summary>
    Alarm alarm = new Alarm();
    #endregion
    ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////

    public PageShopHero() { }

    #region MonoDevelope

    private void Awake()
    {
        //History Init
        m_Text_SubHeroName = new tk2dTextMesh[HEROLIST_MAXCOUNT];
        m_Image_SubHeroProtrait = new tk2dSprite[HEROLIST_MAXCOUNT];
        m_Text_SubHeroLevel = new tk2dTextMesh[HEROLIST_MAXCOUNT];
        m_Text_SubHeroPrice = new tk2dTextMesh[HEROLIST_MAXCOUNT];
        m_Button_SubHeroEmployment = new tk2dButton[HEROLIST_MAXCOUNT];
        m_Button_SubHeroEmployment_LakeMoney = new GameObject[HEROLIST_MAXCOUNT];
        m_Button_SubHeroEmployment_EmptySubHero = new GameObject[HEROLIST_MAXCOUNT];
        m_SubHero_Illustration_Button = new tk2dButton[HEROLIST_MAXCOUNT];

        //Init Button
        m_SubHero_Info_Button = FindComponent<tk2dButton>("03_Info_Button");
        
        //Init Time Display
        m_Text_Renewal_Timer = FindComponent<tk2dTextMesh>("02_Text_Time");

        // The info button leaves this page for the sub-hero list page.
        m_SubHero_Info_Button.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(Hero_Info_Button);
        //Button Init
        for (int i = 0; i < HEROLIST_MAXCOUNT; i++)
        {
            // Object names are built as "01_…" to "06_…"; the fixed "0" prefix keeps two digits
            // only while HEROLIST_MAXCOUNT stays at 9 or below.
            m_Text_SubHeroName[i] = FindComponent<tk2dTextMesh>("0" + (i+1) + "_Text_Name");
            m_Image_SubHeroProtrait[i] = FindComponent<tk2dSprite>("0" + (i + 1) + "_SubHero_Illustration");
            m_Text_SubHeroLevel[i] = FindComponent<tk2dTextMesh>("0" + (i + 1) + "_Text_Level");
            m_Text_SubHeroPrice[i] = FindComponent<tk2dTextMesh>("0" + (i + 1) + "_Text_Cost");
            m_Button_SubHeroEmployment[i] = FindComponent<tk2dButton>("0" + (i + 1) + "_Manage_Button");
            m_Button_SubHeroEmployment_LakeMoney[i] = FindComponent<GameObject>("0" + (i + 1) + "_Manage_Button_LakeMoney");
            m_Button_SubHeroEmployment_EmptySubHero[i] = FindComponent<GameObject>("0" + (i + 1) + "_Manage_Button_EmptySubHero");
            m_SubHero_Illustration_Button[i] = FindComponent<tk2dButton>("0" + (i + 1) + "_SubHero_Illustration_Button");

            // Every hire button and portrait button shares one handler, which recovers the slot
            // from the sender.
            m_Button_SubHeroEmployment[i].ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(Button_EmploySubHero);
            m_SubHero_Illustration_Button[i].ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(Button_PopUpSubHeroInfomation);
        }

    }

    // Use this for initialization
    void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Polled every frame, so the countdown keeps running while this component is active.
        Display_Timer();
	}

    ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
    // Display Shop Information Functions Space
    #region DisplayShopInformation
    
    /// <summary>
    /// 갱신 타이머 이팩트 관련 함수입니다.
    /// 초(second)로 환산된 값을 00:00:00 으로 치환합니다.
    /// </summary>
    private void Display_Timer_Fist()
    {
        // setp is formatted and then parsed with int.Parse, so its text form must be a plain
        // integer or the parse throws.
        string currrntTimerCommand = alarm.setp.ToString();
        EventManager.Change_TextMesh(m_Text_Renewal_Timer, EventManager.Time_Display_All(int.Parse(currrntTimerCommand)));
    }

    private void Display_Timer()
    {
        // The display and the reset check run only on frames where alarm.update() returns true,
        // not on every frame.
        if (alarm.update())
        {
            string currrntTimerCommand = alarm.setp.ToString();
            EventManager.Change_TextMesh(m_Text_Renewal_Timer, EventManager.Time_Display_All(int.Parse(currrntTimerCommand)));
            // When the remaining time reaches exactly 0, the page asks the server for a fresh
            // offer list.
            if (alarm.time == 0)
            {
                Request_ResetHeroShop();
            }
        }
    }

    public override void Post_Before_Appear()
    {
        // Sent before the page appears. It leaves severComunicationList unchanged, so the reply is
        // handled by whatever request kind is pending.
        WWWForm form = Util.Post("request", "sH:ps:sf");
        gm.URL(form);
    }

    private void Request_ResetHeroShop()
    {
        // The state is set before sending, so the reply refreshes the slots through the
        // Command_ResetShop case.
        severComunicationList = SeverComunicationList.Command_ResetShop;
        WWWForm form = Util.Post("request", "sH:ps:sf");
        gm.URL(form);
    }

    public override void willAppear()
    {
        // The slots and the timer are rebuilt from stored data on every appearance.
        Initialization_Shop();
        SoundManager.SoundPlay_ByName("Heros_Bar_View");
    }

    /// <summary>
    /// 간이 용병단 인원 확인용 함수입니다.
    /// </summary>
    private int Current_SubHeroCount()
    {
        int subHeroCount = 0;
        List<string> subHeroList = HeroData.select_list("subhero_list", false);
        foreach (string dummy in subHeroList)
        {
            subHeroCount++;
        }
        // Integer division by 4 counts every four list entries as one member; for example, 10
        // entries give 2 and 3 entries give 0.
        return subHeroCount / 4;
    }

    private void Initialization_Shop()
    {
        // Slots are drawn first, then the alarm is reloaded and the timer text is written once so
        // it shows before the first alarm step.
        Display_SubHeroInformation();
        ResetTimer();
        Display_Timer_Fist();
    }

    private void ResetTimer()
    {
        // Throws if the stored remaining time is missing or is not a number.
        alarm.time = float.Parse(HeroData.select("shop_subhero_remain_time", false));
    }

    private void Display_SubHeroInformation()
    {
        m_SubHeroList = new List<string>();
        m_SubHeroNeedExp = new List<string>();
        // Assumes at most HEROLIST_MAXCOUNT entries, since i indexes the fixed slot arrays
        // directly.
        m_SubHeroList = HeroData.select_list("shop_subhero", false);

        heroMoney = ulong.Parse(HeroData.select("gold", false));

        int i = 0;
       
        foreach (string subheroString in m_SubHeroList)
        {            
            m_SubHeroNeedExp.Add(TableData.select("level_sub", subheroString , "needExp"));
            // An entry of "0" marks an empty slot. Its texts are cleared, the portrait is made
            // invisible and the empty overlay is shown; i still advances, so later entries keep
            // their slot positions.
            if (subheroString.Equals("0"))
            {
                EventManager.Change_TextMesh(m_Text_SubHeroName[i], string.Empty);
                m_Image_SubHeroProtrait[i].color = new Color(0f, 0f, 0f, 0f);
                EventManager.Change_TextMesh(m_Text_SubHeroLevel[i], string.Empty);
                EventManager.Change_TextMesh(m_Text_SubHeroPrice[i], string.Empty);

                m_Button_SubHeroEmployment_EmptySubHero[i].SetActiveRecursively(true);
                m_Button_SubHeroEmployment_LakeMoney[i].SetActiveRecursively(false);

                m_SubHero_Illustration_Button[i].gameObject.SetActiveRecursively(false);
                i++;
                continue; 
            }
            //Image
            m_SubHero_Illustration_Button[i].gameObject.SetActiveRecursively(true);
            EventManager.Change_TextMesh_Grade(m_Text_SubHeroName[i], TableData.select("subhero", subheroString, "name"), int.Parse(TableData.select("subhero", subheroString, "grade")));
            m_Image_SubHeroProtrait[i].color = new Color(1f, 1f, 1f, 1f);
            m_Image_SubHeroProtrait[i].spriteId = m_Image_SubHeroProtrait[i].GetSpriteIdByName(TableData.select("subhero", subheroString, "filename"));
            EventManager.Change_TextMesh_Grade(m_Text_SubHeroLevel[i], "Lv " + TableData.select("subhero", subheroString , "level"), int.Parse(TableData.select("subhero", subheroString, "grade")));
            heroPrice = ulong.Parse(TableData.select("subhero", subheroString, "price"));
            // Slots where gold does not exceed the price get a grey price and the money overlay;
            // other slots get normal colour and no overlay.
            if (heroMoney <= heroPrice)
            {
                // The custom format adds group separators: 1234567 becomes "1,234,567", and a
                // price of 0 formats as an empty string.
                EventManager.Change_TextMesh_Grade(m_Text_SubHeroPrice[i], string.Format("{0:###,###,###,###,###,###}", heroPrice), (int)TF_grade.grade_gray);
                m_Button_SubHeroEmployment_EmptySubHero[i].SetActiveRecursively(false);
                m_Button_SubHeroEmployment_LakeMoney[i].SetActiveRecursively(true);
            }
            else
            {
                EventManager.Change_TextMesh_Grade(m_Text_SubHeroPrice[i], string.Format("{0:###,###,###,###,###,###}", heroPrice), (int)TF_grade.grade_normal);
                m_Button_SubHeroEmployment_EmptySubHero[i].SetActiveRecursively(false);
                m_Button_SubHeroEmployment_LakeMoney[i].SetActiveRecursively(false);
            }
            i++;
        }
    }

    #endregion
    ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
    // Buy And Select Event Functions Space
    #region EventSelectAndPurchaseFunctions

    //음유시인 고용
    void Button_EmploySubHero(tk2dButton sender)
    {
        // The number is treated as one-based, so slot 1 maps to m_SubHeroList[0].
        m_TouchButton_Number = EventManager.Extraction_ObjectNumber<tk2dButton>(sender, 2);

        string templestring = m_SubHeroList[m_TouchButton_Number - 1];

        PopNPCInfo window = (PopNPCInfo)GMPop.Get("PopNPCInfo");

        // The popup's static fields are filled before any branch, so even the roster-full notice
        // leaves them pointing at this slot.
        PopNPCInfo.SubHeroID = m_SubHeroList[m_TouchButton_Number - 1];
        PopNPCInfo.SubHeroExp = 0;

        heroPrice = ulong.Parse(TableData.select("subhero", templestring, "price"));

        m_CurrentSubHeroCount = Current_SubHeroCount();

        // A count of 20 or more blocks hiring and shows a notice instead of the hire popup.
        if (m_CurrentSubHeroCount > 19)
        {
            PopAnnouncement_Small popSmall = (PopAnnouncement_Small)GMPop.Get("PopAnnouncement_Small");
            popSmall.m_Text_Title = "雇佣";
            popSmall.m_Text_Contents = "雇佣人员已超过20名.   雇佣此英雄需要将已有英雄进行解雇.";

            gm.ShowPopUp("PopAnnouncement_Small");
        }
        else if (heroMoney <= heroPrice)
        {
            window.Button_Confirm.GetComponent<tk2dSprite>().spriteId = window.Button_Confirm.GetComponent<tk2dSprite>().GetSpriteIdByName("01_Inven_perfrom03");
            EventManager.Change_TextMesh_Grade(window.Text_Confirm, "费用不足", (int)TF_grade.grade_gray);
            // The confirm button calls this page back by method name, here routing to
            // PopUpLakeMoney instead of sending a request.
            window.Button_Confirm.targetObject = this.gameObject;
            window.Button_Confirm.messageName = "PopUpLakeMoney";
            gm.ShowPopUp("PopNPCInfo");
        }
        else
        {
            window.GreenButton();
            EventManager.Change_TextMesh_Grade(window.Text_Confirm, "可雇佣", (int)TF_grade.grade_normal);
            window.Button_Confirm.targetObject = this.gameObject;
            // When gold suffices, confirm calls Request_EmploySubhero, which sends the buy request
            // for m_TouchButton_Number.
            window.Button_Confirm.messageName = "Request_EmploySubhero";
            gm.ShowPopUp("PopNPCInfo");
        }
    }

    //음유시인 정보 팝업
    void Button_PopUpSubHeroInfomation(tk2dButton sender)
    {
        // Uses a local slot number so opening info does not overwrite the slot kept for a pending
        // hire.
        int touchButtonNumber = EventManager.Extraction_ObjectNumber<tk2dButton>(sender, 2);

        PopNPCInfo.SubHeroID = m_SubHeroList[touchButtonNumber - 1];
        PopNPCInfo.SubHeroExp = 0;

        gm.ShowPopUp("PopNPCInfo");
    }

    /// <summary>
    /// 항상 command의 값은 행위를 표현한다는 사실을 명심하자.
    /// </summary>
    public override void success_Recv_Data()
    {
        switch (severComunicationList)
        {
            // Reply to a gold or crystal refresh started from Touch_RenewalItem. It redraws the
            // slots and closes the payment confirmation popup.
            case SeverComunicationList.Command_Shop:
                Initialization_Shop();
                Pop_ConFirmPayment popConFirmPayment =(Pop_ConFirmPayment)GMPop.Get("Pop_ConFirmPayment");
                popConFirmPayment.close();

                // Reports the crystal spend using the same table price that Touch_RenewalItem
                // shows for a paid crystal refresh.
                if(requestType != null && requestType.Equals("Crystal"))
                {
                    iOS_InAppPurchase.GetInstance().td_Coin_Change("刷新英雄",int.Parse(TableData.select("pr","1602","value")));
                }
                break;
            case SeverComunicationList.Command_EmploySubHero:
                gm.HidePopUp(true);
                Initialization_Shop();
                // Sets the same StatusData flag that PageShopList sets before opening a page, here
                // for PageParty after a hire.
                StatusData.IsTryPostTrue("PageParty");
                SoundManager.SoundPlay_ByName("sell_Item");
                break;
            case SeverComunicationList.Command_ResetShop:
                Initialization_Shop();
                break;
        }
        // Clearing the state afterwards means a later reply is ignored unless a new request sets a
        // kind first.
        severComunicationList = SeverComunicationList.None;
    }

    private void PopUpLakeMoney()
    {
        gm.ShowPopUp("Pop_Lake_Payment");
    }

    private void Request_EmploySubhero()
    {
        severComunicationList = SeverComunicationList.Command_EmploySubHero;
        // The slot number sent is one-based, matching the button number and not the list index.
        WWWForm form = Util.Post("do", "shop", "cmd", "buy:hero:" + m_TouchButton_Number, "request", "sH:gold:ps:sf");
        gm.URL(form);
    }

    private void Request_Payment_Crystal_ReNewalSop()
    {
        WWWForm form = Util.Post("do", "shop", "cmd", "renew:hero:2", "request", "sH:crystal:sf");
        // requestType is recorded only if gm.URL reports the request as sent.
        if (gm.URL(form)) { requestType = "Crystal"; }
    }

    private void Request_Payment_Gold_ReNewalSop()
    {
        WWWForm form = Util.Post("do", "shop", "cmd", "renew:hero:1", "request", "sH:gold");
        gm.URL(form);
    }

    private void Touch_RenewalItem()
    {
        // Throws if the stored free-refresh count is not an integer.
        int leftFreeCount = int.Parse(HeroData.select("shop_free/sub_hero", false));

        Pop_PurchaseWindow popPaySelect = (Pop_PurchaseWindow)GMPop.Get("Pop_PurchaseWindow");

        popPaySelect.m_TargetObject = this.gameObject;

        // A count of exactly 1 shows the crystal cost as "0". Any other value shows the table
        // price.
        if (leftFreeCount == 1) 
        { 
            popPaySelect.m_Text_CrystalCost = "0";
        }
        else
        {
            popPaySelect.m_Text_CrystalCost = TableData.select("pr", "1602", "value");
        }

        popPaySelect.m_Text_GoldCost = TableData.select("pr", "1601", "value");
        popPaySelect.m_Text_WindowTitle = "更新酒馆";
        popPaySelect.m_Text_Explan = "使用水晶刷新，出现稀有英雄的概率更高。";
        // Both payment buttons target this page, so pressing one runs the matching
        // Request_Payment_* method here.
        popPaySelect.m_Button_Crystal.messageName = "Request_Payment_Crystal_ReNewalSop";
        popPaySelect.m_Button_Gold.messageName = "Request_Payment_Gold_ReNewalSop";
        popPaySelect.WindowTextChangeAndExplanColorChange(Color.green);
        popPaySelect.m_Paycheck_Explanation_Gold = "消耗金币刷新英雄.";
        popPaySelect.m_Paycheck_Explanation_Cryatal = "消耗水晶刷新英雄.";

        // The state is set when the window opens, before payment is chosen, so either payment
        // reply is handled by the Command_Shop case.
        severComunicationList = SeverComunicationList.Command_Shop;

        gm.ShowPopUp("Pop_PurchaseWindow");
    }

    void Hero_Info_Button(tk2dButton sender)
    {
        gm.MoveToPage("PageSubHeroList", 0.25f);
        SoundManager.Play("button_Touch");
    }


    #endregion

    #endregion

}
