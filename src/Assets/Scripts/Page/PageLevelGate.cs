/*
 * Runs a tabbed shop screen with five subpages: crystal packs, alliance buff bundles, gold and
 * mana resource rows, city peace and temple resets, and a crystal shop subpage. Awake finds every
 * page, label and button by name, clones the resource row template and wires the button events.
 * appear then fills each subpage from HeroData lists and picks the starting tab through
 * Show_First. A purchase passes through shared, mostly static state: a handler records ci,
 * Button_Name, Sell_Check and mBuyState, the popup's confirm calls Sell_delegate to post the order
 * and set LevelGate_buy, and success_Recv_Data later calls Sell_Message, which reads that state
 * and clears it. Separately, Update re-posts a commit request after about five seconds of
 * accumulated frame time while IsPurchase is set.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageLevelGate : PageManager
{
    /// <summary>
    /// LevelGateパネルの数
    /// </summary>
    #region
    private const int LEVELGATE_PAGECOUNT = 5;
    /// <summary>
    /// Sizes every crystal array, but Awake and willAppear only fill and clear indexes 0 to 4.
    /// </summary>
    private const int CRYSTAL_BUYTABCOUNT = 6;
    /// <summary>
    /// Four alliance buff rows; each row has three icons, so m_skillBuffSprites holds twelve
    /// sprites.
    /// </summary>
    private const int ALLYBUFFSKILL_COUNT = 4;
    /// <summary>
    /// Seven resource rows: the scene template plus six clones made in Awake, shared between gold
    /// and mana entries.
    /// </summary>
    private const int RESOURCE_BUYBOXCOUNT = 7;
    /// <summary>
    /// Six city and temple rows: four peace rows from pd_peace and two temple rows from pd_temple.
    /// </summary>
    private const int CITYTABCOUNT = 6;
    private const int BUFFICONMAXCOUNT = 12;
    #endregion
    /// <summary>
    /// LevelGateパネルタップボタン
    /// </summary>
    #region
    GameObject m_Crystal_Button;
    GameObject m_Crystal_Button_Text;
    GameObject m_AllianceBuff_Button;
    GameObject m_AllianceBuff_Button_Text;
    GameObject m_Resource_Button;
    GameObject m_Resource_Button_Text;
    GameObject m_CityAndTemple_Button;
    GameObject m_CityAndTemple_Button_Text;
    GameObject m_CrystalShop_Button;
    GameObject m_CrystalShop_Button_Text;
    #endregion
    //LevelGate
    #region
    /// <summary>
    /// LevelGateページパネルの配列
    /// </summary>
    GameObject[] m_LevelGate_Pages;
    #region Crystal
    /// <summary>
    /// 小瓶パネルの配列
    /// </summary>
    GameObject[] m_Bonus_Crystal;
    ScaleSprite[] m_Bonus_Crystal_Action;
    /// <summary>
    /// 割合説明
    /// </summary>
    UILabel[] m_Crystal_Cost_Explanations;
    /// <summary>
    /// 割合説明(ボーナス)
    /// </summary>
    UILabel[] m_Crystal_Cost_BonusExplanations;
    /// <summary>
    /// 割合の金額
    /// </summary>
    UILabel[] m_Crystal_Costs;
    /// <summary>
    /// ボーナス金額ライン
    /// </summary>
    GameObject[] m_Bonus_Line;
    /// <summary>
    /// ボーナス見れの金額
    /// </summary>
    UILabel[] m_Crystal_BonusCosts;
    #endregion
    #region AllianceBuff
    /// <summary>
    /// バフスキルアイコンた
    /// </summary>
    List<tk2dSprite> m_skillBuffSprites = null;
    /// <summary>
    /// バフスキル時間
    /// </summary>
    UILabel[] m_Alliance_Buff_Times = null;
    /// <summary>
    /// バフスキルゴッズ
    /// </summary>
    UILabel[] m_Alliance_Buff_Costs = null;
    #endregion
    #region BuyResource
    /// <summary>
    /// Filled in Awake; index 0 is the scene template and indexes 1 to 6 are its clones, each with
    /// Index set to its slot.
    /// </summary>
    ResourceRow[] mResourceRow = new ResourceRow[RESOURCE_BUYBOXCOUNT];

    UILabel Label_Event_Notice_1;
    UILabel Label_Event_Notice_2;

    /// <summary>
    /// Passed as the contents-list position by the crystal and crystal shop tab handlers.
    /// </summary>
    Vector3 default_ContentsListPosition =  new Vector3( 0 , 0 , 0 );

    #endregion
    #region CityANdTemple
    /// <summary>
    /// CityAndTempleの説明
    /// </summary>
    UILabel[] m_CT_Button_Explanations = null;
    /// <summary>
    /// CityAndTempleのクリスタルの消費量
    /// </summary>
    UILabel[] m_CT_Crystal_Costs = null;
    #endregion
    #endregion
    //共通
    #region
    private Scroller mScroller = null;
    /// <summary>
    /// Non-null only until the first InitScrollTouchArea call, which uses it once and then sets it
    /// to null.
    /// </summary>
    private GameObject mTouchArea = null;
    /// <summary>
    /// Set to 800 when the alliance buff tab opens, and read by InitScrollHeight.
    /// </summary>
    private float mScrollHeight = 0;
    #endregion

    /// <summary>
    /// クリスタルページ
    /// </summary>
    private PageCrystal pageCrystal = null;

    /// <summary>
    /// クリスタルショップページ
    /// </summary>
    private PageCrystalShop pageCrystalShop = null;

    /// <summary>
    /// ゴッズをクリスタルの代りLevleGateで使う場合 (TempleとCityのPeaceとCoolTime変更,Resource)
    /// </summary>
    private bool LevelGate_buy = false;
    /// <summary>
    /// 説明ウィンドウ
    /// </summary>
    private UILabel m_LevelGate_Notice = null;

    /// <summary>
    /// Filled from pd_message2 only when the crystal shop tab is opened.
    /// </summary>
    private UILabel m_LevelGate_EventNotice = null;

    /// <summary>
    /// Touch sound played by the tab handlers through SoundManager.Play.
    /// </summary>
    string Sound_name = "button_Touch";

    /// <summary>
    /// LevelGateの行事イベントマークオブジェクト
    /// </summary>
    GameObject[] m_LevelGate_Event;
    ScaleSprite[] m_LevelGate_Event_Scale;

    /// <summary>
    /// Peace duration text built by City_Peace for its confirmation popup; static, so every
    /// instance shares it.
    /// </summary>
    static string peace_time;
    /// <summary>
    /// Remembers the last tab as a short key ("cry", "aliy", "res", "city", ...). Because it is
    /// static it outlives a page instance, and disappear resets it to "cry".
    /// </summary>
    static string subpage_name;

    /// <summary>
    /// Builds all UI lookups by object name, so the scene names must match these strings exactly.
    /// Counts come from the constants above, and each array is allocated before the loops that fill
    /// it.
    /// </summary>
    void Awake()
    {
        // 非同期処理ではなく、一瞬で(非同期なのだが)リソースが返却される
        // ::注意:: 遅延処理が必要になるので注意
        #region
        // SkillBuffIcon
        m_skillBuffSprites = new List<tk2dSprite>();
        // Adds sprites row by row (first, second, third), so row i's icons sit at i*3, i*3+1 and
        // i*3+2. Set_AllianceBuff_Page relies on this layout.
        for (var i = 0; i < ALLYBUFFSKILL_COUNT ; i++)
        {
            m_skillBuffSprites.Add(FindComponent<tk2dSprite>((i + 1).ToString("00") + "_Button_FirstBuffIcon"));
            m_skillBuffSprites.Add(FindComponent<tk2dSprite>((i + 1).ToString("00") + "_Button_SecondBuffIcon"));
            m_skillBuffSprites.Add(FindComponent<tk2dSprite>((i + 1).ToString("00") + "_Button_ThirdBuffIcon"));
        }

        // Page order 0 to 4 is crystal, alliance buff, resources, city and temple, crystal shop.
        // The Touched_* handlers and willAppear index into it.
        m_LevelGate_Pages = new GameObject[LEVELGATE_PAGECOUNT];

        // Crystal
        m_Bonus_Crystal = new GameObject[CRYSTAL_BUYTABCOUNT];
        m_Bonus_Crystal_Action = new ScaleSprite[CRYSTAL_BUYTABCOUNT];
        m_Crystal_Cost_Explanations = new UILabel[CRYSTAL_BUYTABCOUNT];
        m_Crystal_Cost_BonusExplanations = new UILabel[CRYSTAL_BUYTABCOUNT];
        m_Crystal_Costs = new UILabel[CRYSTAL_BUYTABCOUNT];
        m_Bonus_Line = new GameObject[CRYSTAL_BUYTABCOUNT];
        m_Crystal_BonusCosts = new UILabel[CRYSTAL_BUYTABCOUNT];

        m_Alliance_Buff_Times = new UILabel[ALLYBUFFSKILL_COUNT];
        m_Alliance_Buff_Costs = new UILabel[ALLYBUFFSKILL_COUNT];

        m_CT_Button_Explanations = new UILabel[CITYTABCOUNT];
        m_CT_Crystal_Costs = new UILabel[CITYTABCOUNT];

        m_LevelGate_Event = new GameObject[LEVELGATE_PAGECOUNT];
        m_LevelGate_Event_Scale = new ScaleSprite[LEVELGATE_PAGECOUNT];


        m_Crystal_Button = FindComponent<GameObject>("01_Button_Crystal");
        m_Crystal_Button_Text = FindComponent<GameObject>("Text_Button_Crystal");
        m_AllianceBuff_Button = FindComponent<GameObject>("02_Button_AllianceBuff");
        m_AllianceBuff_Button_Text = FindComponent<GameObject>("Text_Button_AllianceBuff");
        m_Resource_Button = FindComponent<GameObject>("03_Button_Resources");
        m_Resource_Button_Text = FindComponent<GameObject>("Text_Button_Resources");
        m_CityAndTemple_Button = FindComponent<GameObject>("04_Button_CityAndTemple");
        m_CityAndTemple_Button_Text = FindComponent<GameObject>("Text_Button_CityAndTemple");
        m_CrystalShop_Button = FindComponent<GameObject>("05_Button_CrystalShop");
        m_CrystalShop_Button_Text = FindComponent<GameObject>("Text_Button_CrystalShop");

        m_LevelGate_Pages[0] = FindComponent<GameObject>("01_IF_Seleted_Crystal");
        m_LevelGate_Pages[1] = FindComponent<GameObject>("02_IF_Seleted_AllianceBuff");
        m_LevelGate_Pages[2] = FindComponent<GameObject>("03_IF_Seleted_Resources");
        m_LevelGate_Pages[3] = FindComponent<GameObject>("04_IF_Seleted_CityAndTemple");
        m_LevelGate_Pages[4] = FindComponent<GameObject>("05_IF_Seleted_CrystalShop");

        m_LevelGate_Notice = FindComponent<UILabel>("00_Text_Notice");

        m_LevelGate_EventNotice = FindComponent<UILabel>("07_Notice_Banner");

        // Names are two-digit numbered, so i = 0 looks up "01_Text_Explanation" and so on up to
        // "05_...".
        for (int i = 0; i < CRYSTAL_BUYTABCOUNT-1 ; ++i)
        {
            m_Crystal_Cost_Explanations[i] =
                     FindComponent<UILabel>(
                         (i + 1).ToString("d2") +
                         "_Text_Explanation");
            m_Crystal_Costs[i] =
                 FindComponent<UILabel>(
                     (i + 1).ToString("d2") +
                     "_Text_Price");
            m_Bonus_Crystal[i] =
                FindComponent<GameObject>(
                    (i + 1).ToString("d2") +
                    "_Bonus_Crystal");
            m_Bonus_Crystal_Action[i]=
                FindComponent<ScaleSprite>((i + 1).ToString("d2") +"_Bonus_Crystal");
            m_Crystal_Cost_BonusExplanations[i] =
                FindComponent<UILabel>(
                    (i + 1).ToString("d2") +
                    "_Text_BonusExplanation");
            m_Bonus_Line[i] =
                FindComponent<GameObject>(
                (i + 1).ToString("d2") +
                "_Img_BonusLine");
            m_Crystal_BonusCosts[i] =
                FindComponent<UILabel>(
                (i + 1).ToString("d2") +
                "_Text_BonusPrice");

            // Bonus parts start hidden; Set_CrysTal_Page_Function shows them again only for packs
            // that have a bonus.
            m_Bonus_Crystal[i].renderer.enabled = false;
            m_Bonus_Line[i].renderer.enabled = false;
            m_Crystal_BonusCosts[i].renderer.enabled = false;
            m_Crystal_Cost_BonusExplanations[i].renderer.enabled = false;
        }

        // Buff time and crystal cost labels for the four buff rows, numbered 01 to 04.
        for (int i = 0; i < ALLYBUFFSKILL_COUNT; i++)
        {

            m_Alliance_Buff_Times[i] =
                FindComponent<UILabel>(
                    (i + 1).ToString("d2") +
                    "_Text_BuffTime");
            m_Alliance_Buff_Costs[i] =
                FindComponent<UILabel>(
                    (i + 1).ToString("d2") +
                    "_Text_CrystalCount");
        }

        // City and temple rows 01 to 06: explanation label and crystal amount label.
        for (int i = 0; i < CITYTABCOUNT ; ++i)
        {
            m_CT_Button_Explanations[i] =
                    FindComponent<UILabel>(
                    (i + 1).ToString("d2") +
                        "_Text_Explanation_City");
            m_CT_Crystal_Costs[i] =
                    FindComponent<UILabel>(
                    (i + 1).ToString("d2") +
                        "_Text_Crystal_Amount_City");
        }

        // スクロール関連
        mScroller = Util.FindComponent<Scroller>(this.gameObject, "02_IF_Seleted_AllianceBuff", false);
        // Looked up without a recursive search flag (false); InitScrollTouchArea later uses it as
        // the scroller's touch area.
        mTouchArea = Util.FindComponent<GameObject>(this.gameObject, "03_Scroll_TouchArea_BuffScroll", false);
        // Buttons 01 to 06 of the city and temple page all route to ButtonUP, which tells them
        // apart by tag.
        for (int i = 1; i < 7 ; i ++){
            tk2dButton button = FindComponent<tk2dButton>(i.ToString("d2") +"_Button_City");
            button.ButtonUpEvent += ButtonUP;
        }
        #endregion
        #region
        // 同盟BUFFのタッチイベント設定
        for (int i = 1; i < 5 ; i ++){
            // All three icons of each buff row share one handler; Button_BuffIcon tells them apart
            // by tag.
            tk2dButton button3 = FindComponent<tk2dButton>(i.ToString("d2") +"_Button_ThirdBuffIcon");
            button3.ButtonUpEvent += Button_BuffIcon;
            tk2dButton button2 = FindComponent<tk2dButton>(i.ToString("d2") +"_Button_SecondBuffIcon");
            button2.ButtonUpEvent += Button_BuffIcon;
            tk2dButton button1 = FindComponent<tk2dButton>(i.ToString("d2") +"_Button_FirstBuffIcon");
            button1.ButtonUpEvent += Button_BuffIcon;

            // Each buff row's time button goes through ButtonUP, the same path as the city
            // buttons.
            tk2dButton buttonbuff = FindComponent<tk2dButton>(i.ToString("d2") +"_Button_BuffTime");
            buttonbuff.ButtonUpEvent += ButtonUP;
        }
        #endregion

        #region

        // The scene holds one resource row; the other six are cloned from it below.
        GameObject template = FindComponent<GameObject>("01_Button_Resource");
        // The component is attached by type name before cloning, so each Instantiate copy also
        // carries a ResourceRow.
        mResourceRow[0] = (ResourceRow)template.AddComponent("ResourceRow");
        mResourceRow[0].Index = 0;

        // Starts from the template's local position; each clone sits 77 units lower than the row
        // before.
        Vector3 pos = template.transform.localPosition;
        float yDiff = 77.0f;

        // Worked example: if the template has y = Y, row 1 is at Y - 77 and row 6 is at Y - 462.
        for (int i = 1; i < RESOURCE_BUYBOXCOUNT; i++)
        {
            // The offset is applied before Instantiate, so even the first clone is placed below
            // the template.
            pos.y -= yDiff;
            GameObject item = (GameObject)Instantiate(template);
            item.transform.parent = template.transform.parent;
            item.transform.localPosition = pos;
            item.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            // Reads back the copied component rather than adding a new one, then gives it its slot
            // number.
            mResourceRow[i] = item.GetComponent<ResourceRow>();
            mResourceRow[i].Index = i;
        }
        // A static delegate, so every row's touch calls this page's Delegate_Resource_Touch with
        // the row's Index.
        ResourceRow.Delegate_Resource_Touch = Delegate_Resource_Touch;
        #endregion

        // リソースタテックスト
        Label_Event_Notice_1 = FindComponent<UILabel>("00_Label_Event_Notice_1");
        // Two event notice lines under the resource list, written by Set_Resource_Page.
        Label_Event_Notice_2 = FindComponent<UILabel>("00_Label_Event_Notice_2");

        // クリスタル
        pageCrystal = AddComponent<PageCrystal>("01_IF_Seleted_Crystal");
        // クリスタルショップ
        pageCrystalShop = AddComponent<PageCrystalShop>("05_IF_Seleted_CrystalShop");

        //イベント表記

        m_LevelGate_Event[0] = FindComponent<GameObject>("01_Button_Event");
        // One event mark per tab, in the same order as m_LevelGate_Pages.
        m_LevelGate_Event[1] = FindComponent<GameObject>("02_Button_Event");
        m_LevelGate_Event[2] = FindComponent<GameObject>("03_Button_Event");
        m_LevelGate_Event[3] = FindComponent<GameObject>("04_Button_Event");
        m_LevelGate_Event[4] = FindComponent<GameObject>("05_Button_Event");

        // Scale components on the same five event mark objects.
        m_LevelGate_Event_Scale[0] =  FindComponent<ScaleSprite>("01_Button_Event");
        m_LevelGate_Event_Scale[1] =  FindComponent<ScaleSprite>("02_Button_Event");
        m_LevelGate_Event_Scale[2] =  FindComponent<ScaleSprite>("03_Button_Event");
        m_LevelGate_Event_Scale[3] =  FindComponent<ScaleSprite>("04_Button_Event");
        m_LevelGate_Event_Scale[4] =  FindComponent<ScaleSprite>("05_Button_Event");

        // Every event mark starts hidden; Event_Check turns on only the marks flagged in
        // pd_is_event.
        m_LevelGate_Event[0].renderer.enabled = false;
        m_LevelGate_Event[1].renderer.enabled = false;
        m_LevelGate_Event[2].renderer.enabled = false;
        m_LevelGate_Event[3].renderer.enabled = false;
        m_LevelGate_Event[4].renderer.enabled = false;

    }

    /// <summary>
    /// Frame time gathered while a purchase commit is pending; Update posts when it reaches 5.
    /// </summary>
    public float mElasedTime = 0;
    /// <summary>
    /// Static flag checked by Update; success_Recv_Data clears it only when the commit reply
    /// carries a non-empty msg.
    /// </summary>
    public static bool IsPurchase = false;
    /// <summary>
    /// Previous Util.TimeStamp reading. 0 means no reading yet, and willAppear resets it to 0.
    /// </summary>
    public int lasttime = 0;

    /// <summary>
    /// Re-sends the commit request on a frame-time timer while IsPurchase is true and no commit is
    /// in flight.
    /// </summary>
    void Update()
    {
        // On the first frame after a reset, seeds the reading so the difference below comes out 0.
        if(lasttime == 0)
        {
            lasttime = Util.TimeStamp();
        }
        // Compares whole-number stamps from consecutive frames. A difference of 1 or more also
        // happens on any frame that crosses a stamp boundary, not only after a long pause.
        int t = Util.TimeStamp();
        float d = t - lasttime;
        lasttime = t;
        // After a gap the timer is capped rather than advanced. Example: at 3.0 it drops to 1.5,
        // so at least 3.5 more seconds of frames must pass before the next post.
        if(d >= 1.0f) //つまり、1秒以上休めただけ動きがない
        {
            if (mElasedTime > 1.5f)
            {
                mElasedTime = 1.5f;
            }
            return;
        }
        // Returns while no purchase is pending or while ci is "iapc", which means a commit post
        // was already accepted and its reply has not yet been handled.
        if ( !IsPurchase || ci == "iapc" )
         {
             return;
         }

        // Time.deltaTime is Unity's frame duration, so the timer counts only frames that actually
        // run.
        mElasedTime += Time.deltaTime;

        // Example: 4.98 plus a 0.03 frame gives 5.01, so the timer resets to 0 and one commit post
        // is made.
        if (mElasedTime >= 5.0f)
        {
            mElasedTime = 0;
            // Set before the post and put back to false if gm.URL returns false.
            ActivityIndicator.IsOnceHide = true;
            URLRequest.SharedRequest.SelectServer("game");
            // The form carries do=commit and cmd=iapc; it is posted to the server selected as
            // "game" on the line above.
            if (gm.URL(Util.Post("do", "commit", "cmd", "iapc")))
            {
                // Marks the pending commit so Update stops posting and success_Recv_Data takes the
                // commit branch.
                ci = "iapc";
            }
            else
            {
                ActivityIndicator.IsOnceHide = false;
            }
        }
    }
    #region PageManager
    /// <summary>
    /// Called before appear; it starts the data request the subpages are later built from.
    /// </summary>
    public override void Post_Before_Appear()
    {
        // Requests the ppl, isRB and se values; Touched_ResourceButton reads isRB.
        Init_LevelGate_Setting();
    }

    /// <summary>
    /// Resets the page before it is shown: timers, notice text, crystal labels and page positions.
    /// </summary>
    public override void willAppear()
    {
        // Both timer fields go back to 0 so Update starts fresh on this visit.
        mElasedTime = 0;
        lasttime = 0;

        // The crystal labels are cleared here, so any pack that Set_CrysTal_Page_Function skips
        // for short data shows blank.
        m_LevelGate_Notice.text = string.Empty;
        for (int i = 0; i < 5; ++i)
        {
            m_Crystal_Cost_Explanations[i].text = string.Empty;
            m_Crystal_Costs[i].text = string.Empty;
            m_Crystal_BonusCosts[i].text = string.Empty;
            m_Crystal_Cost_BonusExplanations[i].text = string.Empty;
            m_Bonus_Crystal[i].renderer.enabled = false;
        }

        // Pages 1 to 4 are parked 800 units to the right; each Touched_* handler moves its page
        // back to zero when the tab is chosen.
        m_LevelGate_Pages[1].transform.localPosition = new Vector3(800.0f, 0f, 0f);

        m_LevelGate_Pages[2].transform.localPosition = new Vector3(800.0f, 0f, 0f);

        m_LevelGate_Pages[3].transform.localPosition = new Vector3(800.0f, 0f, 0f);

        m_LevelGate_Pages[4].transform.localPosition = new Vector3(800.0f, 0f, 0f);

        //ガチャイベントで戻ってきたらする時の後で解除する作業( 戻れ! )
        URLRequest.SharedRequest.IsRunAlarmRequest = false;

        // Plays a named sound each time the page is about to appear.
        SoundManager.SoundPlay_ByName("Dimension_Door_View");
    }

    /// <summary>
    /// Runs its body only once; later calls find mTouchArea null and do nothing.
    /// </summary>
    public void InitScrollTouchArea()
    {
        // After handing the object to the scroller, the field is cleared so the block cannot run
        // twice.
        if(mTouchArea != null)
        {
            mScroller.touchArea = mTouchArea;
            Destroy(mTouchArea);
            mTouchArea = null;
        }
    }

    /// <summary>
    /// Writes the height first, then calls Comit and init, so both are called after the new
    /// DimensionY is set.
    /// </summary>
    public void InitScrollHeight()
    {
        mScroller.DimensionY = mScrollHeight;
        mScroller.Comit();
        mScroller.init();
    }

    /// <summary>
    /// Fills every subpage from the received data before Show_First picks a tab, so whichever tab
    /// opens is already filled.
    /// </summary>
    public override void appear()
    {
        // Crystal, alliance buff and city rows are rebuilt on every appear; resource rows are
        // rebuilt only when their tab is touched or after a resource purchase.
        Set_CrysTal_Page();
        Set_AllianceBuff_Page();
        Set_CityAndTemple_Page();
        pageCrystalShop.Set_CrystalShop();
        // Chooses the tab from PrePageName, subpage_name and Sell_Check.
        Show_First();//サブページを表示する。
        Show_Notice();

        // Reveals the event marks flagged in pd_is_event.
        Event_Check();
        StatusData.IsTryPostTrue("PageLevelGate");

    }

    /// <summary>
    /// Resets the remembered tab and hands the alarm request back, undoing what willAppear switched
    /// off.
    /// </summary>
    public override void disappear()
    {
        // After a normal exit the next visit opens the crystal tab unless PrePageName or
        // Sell_Check says otherwise.
        subpage_name = "cry";
        // willAppear turns this flag off; it is turned back on here and AlarmRequestTime is
        // lowered by 5.
        URLRequest.SharedRequest.IsRunAlarmRequest = true;
        URLRequest.SharedRequest.AlarmRequestTime -= 5.0f;
    }

    /// <summary>
    /// Disables the scroller while a popup is open; PopUp_disappear turns it back on.
    /// </summary>
    public override void PopUp_appear()
    {
        mScroller.enable = false;
    }

    /// <summary>
    /// Re-enables scrolling when a popup closes.
    /// </summary>
    public override void PopUp_disappear()
    {
        mScroller.enable = true;
    }

    /// <summary>
    /// Sends each reply to one handler in priority order: a pending commit, then a crystal purchase
    /// state, then a purchase from this page. The crystal shop handler runs at the end unless one
    /// of the first two branches returned.
    /// </summary>
    public override void success_Recv_Data()
    {
        
        // The commit reply: ci is cleared first so Update can post again if IsPurchase stays set.
        if ( !string.IsNullOrEmpty( ci ) && ci == "iapc" )
        {
            ci = string.Empty;
            // IsPurchase is cleared, and posting stops, only when a non-empty msg came back.
            string msg = HeroData.select("msg");
            if(!string.IsNullOrEmpty(msg))
            {
                // Purchase commit is done, so Update's timer no longer runs.
                IsPurchase = false;
                gm.ShowAlert(msg);
            }
            return;
        }
        else if( PageCrystal.IapState.Length > 0 )
        {
            // Lets the crystal subpage process the reply before this page checks its state.
            pageCrystal.success_Recv_Data();
            // For this state the message is shown once and deleted from HeroData, so a later reply
            // cannot show it again.
            if( PageCrystal.IapState == "Sell_Message") //クリスタルの時
            {
                PageCrystal.IapState = string.Empty;
                string msg = HeroData.select("msg");
                if(!string.IsNullOrEmpty(msg))
                {
                    // Removed before the alert so the same msg is not shown twice.
                    HeroData.delete("msg");
                    gm.ShowAlert(msg);
                }
                //課金の金銭処理
                StatusData.IsTryPostTrue("PageTemple");
                // Marks the temple page for a refresh and resets the alliance post time to "0".
                PageAlliance.ResetPostTime("0");
            }
            return;
        }
        else if(LevelGate_buy)
        {
            // Cleared first so a later reply is not taken for a second purchase.
            LevelGate_buy = false;
            // Reads ci, mBuyState and Sell_Check, which must still hold the values set before
            // Sell_delegate, and clears them at its end.
            Sell_Message();
            StatusData.IsTryPostTrue("PageTemple");//checkpage
            PageAlliance.ResetPostTime("0");
        }
        // Reached after a page purchase and after replies that match none of the branches above.
        pageCrystalShop.success_Recv_Data();

    }
    #endregion
    #region Twitter_Notice

    /// <summary>
    /// 説明ウィンドウで表示
    /// </summary>
    void Show_Notice()
    {
        // Writes the server's pd_message text into the notice label.
        m_LevelGate_Notice.text = HeroData.select("pd_message");
    }
    #endregion
   ///色々と作る時は順番に上から注意を守りながら行くこと!!

    #region Function

    string mBuyState = string.Empty;

    /// <summary>
    /// LevelGate設定
    /// </summary>
    private void Init_LevelGate_Setting()
    {
       // The form carries request=ppl:isRB:se and is handed to gm.URL; the reply values are read
       // later through HeroData.
       WWWForm f = Util.Post("request", "ppl:isRB:se");
       gm.URL(f);
    }

    /// <summary>
    /// 何のボタンを踏んででPageLevelGateに来たのかを確認して
    /// そっちのタブをAppearに表示する。
    /// </summary>
    private void Show_First()
    {
        // Coming back from the city list means a city was picked for peace mode, so the city tab
        // opens and the peace confirmation popup is shown right away.
        if (PrePageName == "PageMapCityList")
        {
            Touched_CityAndTemple();
            City_Peace();
        }
        else if( subpage_name == "city" || Sell_Check == "temp")
        {
            // Also reached when Sell_Check is "temp", which the city buttons set before leaving;
            // it is cleared so the next visit is routed normally.
            Touched_CityAndTemple();
            // Cleared after use so the temp route fires only once.
            Sell_Check = string.Empty;
        }
        else if(subpage_name == "aliy")
        {
            Touched_AllianceBuff();
        }
        else if(subpage_name == "res")
        {
            Touched_ResourceButton();
        }
        else if(subpage_name == "cryshop")
        {
            Touched_CrystalShopButton();
        }
        else
        {
            // Fallback for any other subpage_name, including the "cry" that disappear stores.
            Touched_CrystalButton_NoTouchSound();
        }
        // Cleared so the same redirect is not taken on a later appear.
        PrePageName = string.Empty;
    }
    #endregion


    #region NEW_Ballet_Event

    /// <summary>
    /// Only turns marks on; Awake hid all five, and nothing here hides them again. pd_is_event
    /// needs at least five entries, and an entry of "1" shows that tab's mark.
    /// </summary>
    void Event_Check()
    {
        // Allocated but not read by this method.
        bool[] Tap_Event = new bool[5];

        // Each entry is compared to "1", so "0" or any other value leaves that mark hidden.
        if (HeroData.select_list("pd_is_event")[0] == "1")
        {
            m_LevelGate_Event[0].renderer.enabled = true;
        }
        if (HeroData.select_list("pd_is_event")[1] == "1")
        {
            m_LevelGate_Event[1].renderer.enabled = true;
        }
        if (HeroData.select_list("pd_is_event")[2] == "1")
        {
            m_LevelGate_Event[2].renderer.enabled = true;
        }
        if (HeroData.select_list("pd_is_event")[3] == "1")
        {
            m_LevelGate_Event[3].renderer.enabled = true;
        }
        if (HeroData.select_list("pd_is_event")[4] == "1")
        {
            m_LevelGate_Event[4].renderer.enabled = true;
        }

    }

    /// <summary>
    /// Puts every event mark back to the base scale, then sets the scale of the mark matching
    /// tapname; an unknown tapname leaves all five at base.
    /// </summary>
    void Event_Show(string tapname)
    {
        // Both vectors are (1,1,1), so every mark ends at unit scale whichever tab is named.
        Vector3 Event_Base = new Vector3(1.0f,1.0f,1.0f);
        Vector3 Event_Resize = new Vector3(1.0f,1.0f,1.0f);

        // The reset runs first so the mark of the previously chosen tab does not keep a changed
        // scale.
        m_LevelGate_Event[0].gameObject.transform.localScale = Event_Base;
        m_LevelGate_Event[1].gameObject.transform.localScale = Event_Base;
        m_LevelGate_Event[2].gameObject.transform.localScale = Event_Base;
        m_LevelGate_Event[3].gameObject.transform.localScale = Event_Base;
        m_LevelGate_Event[4].gameObject.transform.localScale = Event_Base;

        // The tap keys map to event mark indexes 0 to 4 in tab order.
        switch (tapname)
        {
            case "tapcry":
                m_LevelGate_Event[0].gameObject.transform.localScale = Event_Resize;
                break;
            case "tapbuff":
                m_LevelGate_Event[1].gameObject.transform.localScale = Event_Resize;
                break;
            case "tapgold":
                m_LevelGate_Event[2].gameObject.transform.localScale = Event_Resize;
                break;
            case "taptemple":
                m_LevelGate_Event[3].gameObject.transform.localScale = Event_Resize;
                break;
            case "tapevent":
                m_LevelGate_Event[4].gameObject.transform.localScale = Event_Resize;
                break;
        }
        
    }



    #endregion
    #region Touched

    /// <summary>
    /// クリスタルタブを触った時の効果
    /// </summary>
    private void Touched_CrystalButton_NoTouchSound()
    {
        // Stores the key Show_First treats as the default crystal tab.
        subpage_name = "cry";
        #region  下のクリスタルボタンを触った時の効果
        // クリスタルページ以外をInit
        Init_TabButton();

        // クリスタル設定
        Active_SelectPage(m_LevelGate_Pages[0]);
        #region クリスタルボタン効果
        // Active tab look: text scale 0.85, text moved 6 units down, yellow text (251,251,51),
        // button raised from y 285 to 300. Inited_CrystalButton restores 0.75, white and 285.
        Vector3 Change_TapButtonText_Scale = new Vector3(0.85f, 0.85f, 0.85f);

        Vector3 Change_TapTextPosition = new Vector3(0 , -6, -20);
        Color Change_TapButtonColor = new Color(251.0f / 255.0f, 251.0f / 255.0f, 51.0f / 255.0f);

        // Only y changes between the active (300) and idle (285) states; x is fixed for each tab.
        Vector3 Change_TapButtonPosition = new Vector3(-251.19f, 300, -20);

        // Marks the crystal tab's event mark with the chosen scale.
        Event_Show("tapcry");

        // Applies the active look to the crystal button after Init_TabButton gave every button the
        // idle look.
        Tap_Button_Edit("水晶" , m_Crystal_Button , m_Crystal_Button_Text ,Change_TapButtonPosition , Change_TapTextPosition , Change_TapButtonText_Scale , Change_TapButtonColor ,  default_ContentsListPosition);

        #endregion
        #endregion
    }

    /// <summary>
    /// Same as the no-sound version but plays the touch sound first.
    /// </summary>
    private void Touched_CrystalButton()
    {
        SoundManager.Play( Sound_name, 0.0f );
        Touched_CrystalButton_NoTouchSound();
        Event_Show("tapcry");
    }

    /// <summary>
    /// クリスタルボタンの非活性化
    /// </summary>
    private void Inited_CrystalButton()
    {
        // Idle look for the crystal button: text scale 0.75, unshifted text, white text, button at
        // y 285.
        Vector3 Change_TapButtonText_Scale = new Vector3(0.75f, 0.75f, 0.75f);

        Vector3 Change_TapTextPosition = new Vector3(0, 0, -20);
        Color Change_TapButtonColor = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);

        Vector3 Change_TapButtonPosition = new Vector3(-251.19f, 285, -20);

        Tap_Button_Edit("水晶", m_Crystal_Button, m_Crystal_Button_Text, Change_TapButtonPosition, Change_TapTextPosition, Change_TapButtonText_Scale, Change_TapButtonColor, default_ContentsListPosition);
    }

    /// <summary>
    /// アリアンスバフブロックタブを触った時の効果
    /// </summary>
    private void Touched_AllianceBuff()
    {
        // Sound comes first, then the tab state, page switch and button look, the same order as
        // the other handlers.
        SoundManager.Play( Sound_name, 0.0f );
        // クリスタルページ以外をInit
        subpage_name = "aliy";
        Init_TabButton();

        // スキルページ
        Active_SelectPage(m_LevelGate_Pages[1]);
        // Brings the page back from the x = 800 spot where willAppear parked it.
        m_LevelGate_Pages[1].transform.localPosition = Vector3.zero;
        #region 同盟buff効果
        Vector3 Change_TapButtonText_Scale = new Vector3(0.85f, 0.85f, 0.85f);

        Vector3 Change_TapTextPosition = new Vector3(0, -6, -20);
        Color Change_TapButtonColor = new Color(251.0f / 255.0f, 251.0f / 255.0f, 51.0f / 255.0f);

        Vector3 Change_TapButtonPosition = new Vector3(-126.6854f, 300, -20);

        // Passed to Tap_Button_Edit with the other button settings.
        Vector3 Change_ContentsList_Position = new Vector3(-800.0f, 0, 0);

        Tap_Button_Edit("同盟BUFF", m_AllianceBuff_Button, m_AllianceBuff_Button_Text, Change_TapButtonPosition, Change_TapTextPosition, Change_TapButtonText_Scale, Change_TapButtonColor, Change_ContentsList_Position);


        // Sets the scroll height before the two init calls below read it.
        mScrollHeight = 800;
        // The touch area is set up on the first visit to this tab only; the height is reapplied on
        // every visit.
        InitScrollTouchArea();
        InitScrollHeight();
        mScroller.enable = true;

        #endregion

        Event_Show("tapbuff");
    }

    /// <summary>
    /// アリアンスバフブロックタブボタンの非活性化
    /// </summary>
    private void Inited_AllianceBuff()
    {
        // Idle look for the alliance buff button, matching the active values except scale, text
        // offset, color and y.
        Vector3 Change_TapButtonText_Scale = new Vector3(0.75f, 0.75f, 0.75f);
        Vector3 Change_TapTextPosition = new Vector3(0, 0, -20);
        Color Change_TapButtonColor = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
        Vector3 Change_TapButtonPosition = new Vector3(-126.6854f, 285, -20);
        Vector3 Change_ContentsList_Position = new Vector3(-800.0f, 0, 0);
        Tap_Button_Edit("同盟BUFF", m_AllianceBuff_Button, m_AllianceBuff_Button_Text, Change_TapButtonPosition, Change_TapTextPosition, Change_TapButtonText_Scale, Change_TapButtonColor, Change_ContentsList_Position);
    }

    /// <summary>
    /// リソーストタブを触った時の効果
    /// </summary>
    private void Touched_ResourceButton()
    {
        // When isRB is 0 an alert is shown and nothing else changes: no sound, no tab switch, and
        // subpage_name keeps its old value.
        if (HeroData.select_int("isRB") == 0)
        {
            gm.ShowAlert("此功能暂未开放");
            return;
        }

        // The sound plays only after the isRB check passes.
        SoundManager.Play( Sound_name, 0.0f );
        // クリスタルページ以外をInit
        subpage_name = "res";
        Init_TabButton();

        // リソースページ
        Active_SelectPage(m_LevelGate_Pages[2]);
        // Brings the resource page back from x = 800 to its on-screen position.
        m_LevelGate_Pages[2].transform.localPosition = Vector3.zero;
        // ボタン効果
        #region リソースページ設定
        Vector3 Change_TapButtonText_Scale = new Vector3(0.85f, 0.85f, 0.85f);

        Vector3 Change_TapTextPosition = new Vector3(0, -6, -20);
        Color Change_TapButtonColor = new Color(251.0f / 255.0f, 251.0f / 255.0f, 51.0f / 255.0f);

        Vector3 Change_TapButtonPosition = new Vector3(-3.07f, 300, -20);

        // Passed to Tap_Button_Edit with the other button settings.
        Vector3 Change_ContentsList_Position = new Vector3(-1600.0f, 0, 0);

        Tap_Button_Edit("支援", m_Resource_Button, m_Resource_Button_Text, Change_TapButtonPosition, Change_TapTextPosition, Change_TapButtonText_Scale, Change_TapButtonColor, Change_ContentsList_Position);

        // Rows are rebuilt each time this tab opens, so they use the data received most recently.
        Set_Resource_Page();
        #endregion

        Event_Show("tapgold");
    }

    /// <summary>
    /// リソースボタンの非活性化
    /// </summary>
    private void Inited_ResourceButton()
    {
        // Idle look for the resource button.
        Vector3 Change_TapButtonText_Scale = new Vector3(0.75f, 0.75f, 0.75f);
        Vector3 Change_TapTextPosition = new Vector3(0, 0, -20);
        Color Change_TapButtonColor = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
        Vector3 Change_TapButtonPosition = new Vector3(-3.07f, 285, -20);
        Vector3 Change_ContentsList_Position = new Vector3(-1600.0f, 0, 0);
        Tap_Button_Edit("支援", m_Resource_Button, m_Resource_Button_Text, Change_TapButtonPosition, Change_TapTextPosition, Change_TapButtonText_Scale, Change_TapButtonColor, Change_ContentsList_Position);
        
   
    }

    /// <summary>
    /// シティアンドテンプルタブを触ったときの効果
    /// </summary>
    private void Touched_CityAndTemple()
    {
        // No touch sound when subpage_name is already "city", which happens when Show_First
        // reopens this tab.
        if (subpage_name != "city" )
        {
            SoundManager.Play( Sound_name, 0.0f );
        }
        // クリスタルページ以外をInit
        subpage_name = "city";
        // Every button gets the idle look before this tab's button is given the active look.
        Init_TabButton();

        // シティアンドテンプルページ
        Active_SelectPage(m_LevelGate_Pages[3]);
        m_LevelGate_Pages[3].transform.localPosition = Vector3.zero;
        // ボタン効果
        #region シティアンドテンプルページ設定
        Vector3 Change_TapButtonText_Scale = new Vector3(0.77f, 0.77f, 0.77f);
        Vector3 Change_TapTextPosition = new Vector3(0, -6, -20);
        Color Change_TapButtonColor = new Color(251.0f / 255.0f, 251.0f / 255.0f, 51.0f / 255.0f);
        Vector3 Change_TapButtonPosition = new Vector3(120.53f, 300, -20);
        // Passed to Tap_Button_Edit with the other button settings.
        Vector3 Change_ContentsList_Position = new Vector3(-2400.0f, 0, 0);
        Tap_Button_Edit("寺院及城池", m_CityAndTemple_Button, m_CityAndTemple_Button_Text, Change_TapButtonPosition, Change_TapTextPosition, Change_TapButtonText_Scale, Change_TapButtonColor, Change_ContentsList_Position);
        #endregion

        Event_Show("taptemple");
    }

    /// <summary>
    /// シティアンドテンプルボタンの非活性化
    /// </summary>
    private void Inited_CityAndTemple()
    {
        // Idle look for the city and temple button.
        Vector3 Change_TapButtonText_Scale = new Vector3(0.75f, 0.75f, 0.75f);
        Vector3 Change_TapTextPosition = new Vector3(0, 0, -20);
        Color Change_TapButtonColor = new Color(255.0f / 255.0f, 255.0f / 255.0f, 255.0f / 255.0f);
        Vector3 Change_TapButtonPosition = new Vector3(120.53f, 285, -20);
        Vector3 Change_ContentsList_Position = new Vector3(-2400.0f, 0, 0);
        Tap_Button_Edit("寺院及城池", m_CityAndTemple_Button, m_CityAndTemple_Button_Text, Change_TapButtonPosition, Change_TapTextPosition, Change_TapButtonText_Scale, Change_TapButtonColor, Change_ContentsList_Position);
    }

    /// <summary>
    /// クリスタルショップボタンを押した際の効果
    /// </summary>
    private void Touched_CrystalShopButton()
    {
       // Plays the touch sound, then opens the crystal shop page.
       SoundManager.Play( Sound_name, 0.0f );
        // クリスタルページ以外をInit
        subpage_name = "cryShop";
        Init_TabButton();

        // クリスタルショップページ
        Active_SelectPage(m_LevelGate_Pages[4]);
        m_LevelGate_Pages[4].transform.localPosition = Vector3.zero;

        // Banner text is refreshed from pd_message2 each time this tab opens.
        m_LevelGate_EventNotice.text = HeroData.select("pd_message2");

        // ボタン効果
        #region クリスタルショップページ設定
        Vector3 Change_TapButtonText_Scale = new Vector3(0.75f, 0.75f, 0.85f);
        Vector3 Change_TapTextPosition = new Vector3(0, -6, -20);
        Color Change_TapButtonColor = new Color(251.0f / 255.0f, 251.0f / 255.0f, 51.0f / 255.0f);
        Vector3 Change_TapButtonPosition = new Vector3(245.13f, 300, -20);

        Tap_Button_Edit("双BUFF", m_CrystalShop_Button ,m_CrystalShop_Button_Text , Change_TapButtonPosition, Change_TapTextPosition, Change_TapButtonText_Scale, Change_TapButtonColor, default_ContentsListPosition);
        #endregion
    }

    /// <summary>
    /// クリスタルショップボタンの非活性化
    /// </summary>
    private void Inited_CrystalShopButton()
    {
        // Idle look for the crystal shop button; unlike the other idle states its text color is
        // green (0,255,0).
        Vector3 tempVec = new Vector3(0.75f, 0.75f, 0.75f);
        Vector3 change_TapTextPosition = new Vector3(0, 0, -20);
        Color tempCol4 = new Color(0.0f / 255.0f, 255.0f / 255.0f, 0.0f / 255.0f);
        Vector3 change_TapButtonPosition = new Vector3(245.13f, 285, -20);

        Tap_Button_Edit("双BUFF", m_CrystalShop_Button, m_CrystalShop_Button_Text, change_TapButtonPosition, change_TapTextPosition, tempVec, tempCol4, default_ContentsListPosition);

        // Because Init_TabButton calls this method, Event_Show("tapevent") runs on every tab
        // switch; each handler except the crystal shop one then makes its own Event_Show call
        // afterwards.
        Event_Show("tapevent");
    }

    /// <summary>
    /// シティアンドテンプルを触った時接近する
    /// </summary>
    /// <param name="buttonTextName">ボタンに記載したいText</param>
    /// <param name="m_Crystal_Button">ボタンGameObject</param>
    /// <param name="m_Crystal_Button_Text">ボタンに記載したいTextのGameObject</param>
    /// <param name="change_TapButtonPosition">ボタン表示位置</param>
    /// <param name="change_TapTextPosition">ボタンに記載したいTextの表示位置</param>
    /// <param name="change_TapButtonText_Scale">ボタンに記載したいTextの大きさ</param>
    /// <param name="change_TapButtonColor">ボタンに記載したいTextの色</param>
    /// <param name="change_ContentsList_Position">名乗るパネルの近接</param>
    private void Tap_Button_Edit(string buttonTextName, GameObject m_Crystal_Button, GameObject m_Crystal_Button_Text, Vector3 change_TapButtonPosition, Vector3 change_TapTextPosition, Vector3 change_TapButtonText_Scale, Color change_TapButtonColor, Vector3 change_ContentsList_Position)
    {
        #region ButtonEffect
        // Text, color and scale go through EventManager.Change_TextMesh; the two position writes
        // follow.
        EventManager.Change_TextMesh(m_Crystal_Button_Text, buttonTextName, change_TapButtonColor, change_TapButtonText_Scale);
        m_Crystal_Button_Text.transform.localPosition = change_TapTextPosition;
        m_Crystal_Button.transform.localPosition = change_TapButtonPosition;
        #endregion

    }

    /// <summary>
    /// タブボタン全体を非活性化する。
    /// </summary>
    private void Init_TabButton()
    {
        // Puts all five tab buttons into the idle look; each Touched_* handler calls this before
        // giving its own button the active look.
        Inited_CrystalButton();
        Inited_AllianceBuff();
        Inited_ResourceButton();
        Inited_CityAndTemple();
        Inited_CrystalShopButton();
    }
    #endregion

    #region Active_SelectPage
    /// <summary>
    /// 下で作ったGameObjectPage単位で非表示にし
    /// 必要な表示。
    /// </summary>
    /// <param name="Page">必要なページparam</param>
    private void Active_SelectPage(GameObject Page)
    {
        // Deactivates all five pages, including the one about to be shown, then activates the
        // chosen one.
        foreach (var page in m_LevelGate_Pages)
        {
            page.SetActiveRecursively(false);
        }

        // Reactivates the chosen page and its children.
        Page.SetActiveRecursively(true);
    }
    #endregion

    //クリスタルページ再構築
    #region Crystal_Page

    private void Set_CrysTal_Page()
    {
        // Packs use four entries each in pd_crystal, so pack n starts at offset n*4: 0, 4, 8, 12,
        // 16.
        Set_CrysTal_Page_Function(0, 0);

        //以下動的更新　サーバー情報より造形しても構わない
        Set_CrysTal_Page_Function(1, 4);

        Set_CrysTal_Page_Function(2, 8);

        Set_CrysTal_Page_Function(3, 12);

        Set_CrysTal_Page_Function(4, 16);
    }

    //所持クリスタルを変える一つのブロックをセットする。
    private void Set_CrysTal_Page_Function(int num, int pplnum)
    {
        // Each pack in pd_crystal is four entries: count, price, bonus count, and an extra price
        // where -1 or less means none. A null list or one too short for this pack leaves its
        // labels as willAppear cleared them.
        List<string> temp_list = HeroData.select_list("pd_crystal");
        if(temp_list == null)
        {
            return;
        }
        // Example: for pack 4 (offset 16) the list needs at least 20 entries, because entry 19 is
        // read.
        if(temp_list.Count <= pplnum+3)
        {
            return;
        }
        // Shows the base crystal count with the 个 unit.
        m_Crystal_Cost_Explanations[num].text = " X  " + temp_list[pplnum] + " 个";

        float StarthitPoint = 10.0f;
        // The bonus label starts 10 units past the right edge of the count label, worked out from
        // the label's local x plus its drawn right extent z.
        float Bonus_StarthitPoint = m_Crystal_Cost_Explanations[num].drawingDimensions.z + m_Crystal_Cost_Explanations[num].transform.localPosition.x + StarthitPoint;

        // A bonus of "0" leaves the bonus label hidden; any other value shows "+  n 个" next to the
        // count.
        if (temp_list[pplnum + 2] != "0")
        {
            m_Bonus_Crystal[num].renderer.enabled = true;
            var tempPos = m_Crystal_Cost_BonusExplanations[num].transform.localPosition;
            m_Crystal_Cost_BonusExplanations[num].transform.localPosition = new Vector3(Bonus_StarthitPoint, tempPos.y, tempPos.z);
            m_Crystal_Cost_BonusExplanations[num].renderer.enabled = true;
            m_Crystal_Cost_BonusExplanations[num].text = "+  " + temp_list[pplnum + 2] + " 个";
        }

        // Default look: one price label at size 25. It is overridden below when an extra price
        // exists.
        m_Crystal_Costs[num].fontSize = 25;
        m_Crystal_Costs[num].text = temp_list[pplnum + 1] + "元";

        m_Crystal_BonusCosts[num].text = string.Empty;

        // If entry 3 parses to 0 or more, the strike line shows, the base price is shrunk to 20
        // and faded to alpha 80, and the extra price is shown at 25 below it. Example:
        // "100","6","10","5" shows "6元" faded above "5元". int.Parse throws on a non-numeric entry.
        if (int.Parse(temp_list[pplnum + 3]) >= 0)
        {
            m_Bonus_Line[num].renderer.enabled = true;
            m_Crystal_BonusCosts[num].text = temp_list[pplnum + 3] + "元" ;

            m_Crystal_Costs[num].fontSize = 20;
            // The faded color and the new positions are only written in this branch; the else path
            // leaves them unchanged.
            m_Crystal_Costs[num].color = new Color32(255, 255, 255, 80);

            m_Crystal_BonusCosts[num].fontSize = 25;

            // Stacks the two prices: base price at y 18.24 and extra price at y -9.47.
            m_Crystal_Costs[num].gameObject.transform.localPosition = new Vector3(0, 18.24f, -20);
            m_Crystal_BonusCosts[num].gameObject.transform.localPosition = new Vector3(0, -9.47f, -20);
            
        }
    }
    #endregion

    //アリアンスバフページ再構築
    #region AllyanceBuff_Page

    private void Set_AllianceBuff_Page()
    {
        // Each buff row in pd_ally_buff is six entries: three skill_buff ids, base cost, extra
        // days, discount cost. A null list leaves all rows untouched.
        List<string> temp_list = HeroData.select_list("pd_ally_buff");
        if (temp_list == null)
        {
            return;
        }
        // Rows are filled in order, and processing stops at the first row whose six entries are
        // not all present.
        for (int i = 0; i < 4; i++)
        {
            // Row i starts at i*6, for example row 2 at offset 12.
            int next = i * 6;
            // Example: row 3 (offset 18) needs at least 24 entries.
            if(temp_list.Count <= next+5)
            {
                return;
            }
            // Each skill_buff id is looked up in TableData for a filename, and that image is set
            // on the sprite at i*3+k.
            EventManager.Change_2DTKIMG_ByName(m_skillBuffSprites[(i*3)].gameObject, TableData.select("skill_buff", temp_list[next], "filename"));
            EventManager.Change_2DTKIMG_ByName(m_skillBuffSprites[(i*3)+1].gameObject, TableData.select("skill_buff", temp_list[next + 1], "filename"));
            EventManager.Change_2DTKIMG_ByName(m_skillBuffSprites[(i*3)+2].gameObject, TableData.select("skill_buff", temp_list[next + 2], "filename"));
            string time_date = string.Empty;
            // Base day counts are fixed per row: 30, 15, 7 and 1 days.
            switch (i)
            {
                case 0:
                    time_date = "30";
                    break;
                case 1:
                    time_date = "15";
                    break;
                case 2:
                    time_date = "7";
                    break;
                case 3:
                    time_date = "1";
                    break;
            }
            // Extra days above 0 show as "30 + 5 天" in green; otherwise just the base days in
            // white.
            if (int.Parse(temp_list[next + 4]) > 0)
            {
                m_Alliance_Buff_Times[i].text = time_date + " + " + temp_list[next + 4] + " 天";
                m_Alliance_Buff_Times[i].color = new Color32(65, 255, 0, 255);
            }
            else
            {
                m_Alliance_Buff_Times[i].text = time_date + " 天";
                m_Alliance_Buff_Times[i].color = Color.white;
            }
            // Both costs are parsed as integers; a non-numeric entry throws here.
            int ori = int.Parse(temp_list[next + 3]);
            int dis = int.Parse(temp_list[next + 5]);

            // Example: base 300 with discount -1 shows "X 300" in white; base 300 with discount
            // 250 shows "X 250" in green. Any discount of 0 or more is shown instead of the base
            // cost.
            if (dis < 0 && ori > dis)
            {
                m_Alliance_Buff_Costs[i].text = "X " + temp_list[next + 3];
                m_Alliance_Buff_Costs[i].color = Color.white;
            }
            else
            {
                m_Alliance_Buff_Costs[i].text = "X " + temp_list[next + 5];
                m_Alliance_Buff_Costs[i].color = new Color32(65, 255, 0, 255);
            }

        }

    }
    #endregion
    #region Resource_Page
    /// <summary>
    /// Maps "1" to "7" onto single weekday characters, starting with 月 for "1" and ending with 日
    /// for "7"; any other input gives an empty string.
    /// </summary>
    string Day(string day_num)
    {
        switch (day_num)
        {
            case "1":
                return "月";
            case "2":
                return "火";
            case "3":
                return "水";
            case "4":
                return "木";
            case "5":
                return "金";
            case "6":
                return "土";
            case "7":
                return "日";
        }
        return string.Empty;
    }

    /// <summary>
    /// Fills resource rows with gold first, then mana from where gold stopped, blanks the rest, and
    /// then writes the event notice lines.
    /// </summary>
    void Set_Resource_Page()
    {
        // GOLD先に予定
        int index;
        // Each call returns the next free row, so mana rows continue after the active gold rows.
        index = Set_Resource_Push_Data("gold", 0);
        index = Set_Resource_Push_Data("mana", index);

        // 後処理
        for (; index < RESOURCE_BUYBOXCOUNT; ++index)
        {
            // Leftover rows get Amount "0" and are committed, so data from an earlier build does
            // not stay visible in them.
            mResourceRow[index].Amount = "0";
            mResourceRow[index].Commit();
        }

        // Default text used when shop_event_list has 9 or fewer entries.
        string infoDate = "(还未到活动时间)";
        string infoText = string.Empty;

        // Reads entries 3 to 7: remaining count, start date, end date, start time, end time. The
        // list needs more than 9 entries for this block to run.
        List<string> infoList = HeroData.select_list("shop_event_list");

        // A null list or one of 9 or fewer entries keeps the default text and an empty second
        // line.
        if (infoList != null && infoList.Count > 9)
        {
            // Dates are split on "-" into year, month and day; times are split on ":" into hour
            // and minute.
            List<string> sDate = Util.Explude(infoList[4], "-");

            List<string> eDate = Util.Explude(infoList[5], "-");
            List<string> sTime = Util.Explude(infoList[6], ":");
            List<string> eTime = Util.Explude(infoList[7], ":");

            // The end year is printed only when it differs from the start year. The daily time
            // range is wrapped in NGUI green color tags, and the remaining count is white when "0"
            // and green otherwise.
            infoDate =  "活动日期 : "
                            + sDate[1] + "月" + sDate[2] + "日"
                            + " ~ "
                            + (eDate[0] != sDate[0] ? eDate[0] + "年" : string.Empty)
                            + eDate[1] + "月" + eDate[2] + "日"
                            + " "
                            + "[00ff00](每日 " + sTime[0] + ":" + sTime[1] + "~"
                            + eTime[0] + ":" + eTime[1] + ")[-]"
                            + "\n"
                            + "剩余购买次数 : "
                            + (infoList[3] == "0" ? "[FFFFFF]" : "[00FF00]")
                            + (infoList[3] )
                            + "[-]"
                            ;
            infoText = "( ※ 每晚 24时初始化 [00ff00]购买次数[-]";
        }

        // Both labels are always written, using either the event text or the defaults.
        Label_Event_Notice_1.text = infoDate;
        Label_Event_Notice_2.text = infoText;

    }

    /// <summary>
    /// リソース行にデータを設定する
    /// </summary>
    /// <param name="gold_or_mana"></param>
    /// <param name="start_index"></param>
    /// <returns></returns>
    int Set_Resource_Push_Data(string gold_or_mana, int start_index)
    {
        // Reads pd_gold or pd_mana as groups of four: amount, price, bonus, PriceDc. Each full
        // group goes into one row starting at start_index, and the next unused row index is
        // returned.
        int index = start_index;

        // A null list adds no rows, and start_index is returned unchanged.
        List<string> temp_list = HeroData.select_list("pd_" + gold_or_mana);
        if(temp_list != null)
        {
            // Product ids start at 1 for gold and 5 for mana, and go up by one per group.
            int count = 1; // GOLD
            if(gold_or_mana == "mana")
            {
                count = 5; //　MANA
            }
           
            // Position inside the current group of four, from 0 to 3.
            int next = 0;
            // Walks the flat list once. Trailing entries that do not complete a group of four are
            // written to the row but not committed.
            for(int i=0; i<temp_list.Count; ++i)
            {
                // Each entry fills one field of the current row, chosen by its position in the
                // group.
                switch(next)
                {
                case 0:
                    mResourceRow[index].Amount = temp_list[i];
                    break;
                case 1:
                    mResourceRow[index].Price = temp_list[i];
                    break;
                case 2:
                    mResourceRow[index].Bonus = temp_list[i];
                    break;
                case 3:
                    mResourceRow[index].PriceDc = temp_list[i];
                    break;
                }
                // On the fourth entry the row is finished: Pid and Kind are set, the row is
                // committed, and the position resets.
                if (++next >= 4)
                {
                    // Example: the second gold group gets Pid "2"; the first mana group gets Pid
                    // "5".
                    mResourceRow[index].Pid = count.ToString();
                    mResourceRow[index].Kind = gold_or_mana;
                    mResourceRow[index].Commit();
                    count++;
                    next = 0;
                    // The row index only moves on if the committed row is active; otherwise the
                    // next group overwrites the same row.
                    if (mResourceRow[index].IsActive())
                    {
                        index++;
                    }
                    // Stops once all seven rows are used; the remaining groups are skipped.
                    if (index >= RESOURCE_BUYBOXCOUNT)
                    {
                        break;
                    }
                }


            }
        }


        // Example: three active gold rows return 3, and mana then starts filling at row 3.
        return index;
    }

    /// <summary>
    /// Called through ResourceRow's static delegate with the touched row's Index. Opens the
    /// purchase confirmation popup for that row.
    /// </summary>
    void Delegate_Resource_Touch(int index)
    {
        // Clears ci and Button_Name so that Sell_delegate takes its resource branch, and clears
        // mBuyState so Sell_Message reaches its resource branch.
        mBuyState = string.Empty;
        ci = string.Empty;
        Button_Name = null;

        PopNormal.IsAlignementLeft = true;
        PopNormal s = (PopNormal)GMPop.Get("PopNormal");
        s.title = "确认支付";
        if (mResourceRow[index].Kind == "gold")
        {
            s.content = "购买金币 : " + mResourceRow[index].GetAmount() + "\n\n" +
                        "消耗水晶\n" + "正在购买金币.";
        }
        else
        {
            s.content = "购买魔能 : " + mResourceRow[index].GetAmount() + "\n\n" +
                        "消耗水晶\n" + "正在购买魔能.";
        }
        // Example: row 2 gives "resource/2"; Sell_delegate and Sell_Message split on "/" and use
        // entry 1 as the row index.
        Sell_Check = "resource/" + index;
        s.confirm = "购买";
        // No purchase is posted until the popup's confirm calls Sell_delegate.
        s.confirm_delegate = Sell_delegate;
        s.cancel_delegate = null;
        s.SetGreenButton();
        gm.ShowPopUp("PopNormal", false);
    }
    #endregion
    #region CityAndTemple_Page
    /// <summary>
    /// シティアンドテンプルページ再構築
    /// </summary>
    private void Set_CityAndTemple_Page()
    {
        // Peace rows use groups of four in pd_peace: minutes, cost, extra minutes, discount cost.
        // Rows 0 to 3 start at offsets 0, 4, 8 and 12.
        Set_CityAndTemple_Page_Function(0, 0 , "pd_peace");

        Set_CityAndTemple_Page_Function(1, 4 , "pd_peace");

        Set_CityAndTemple_Page_Function(2, 8, "pd_peace");

        Set_CityAndTemple_Page_Function(3, 12, "pd_peace");

        // Temple rows use groups of two in pd_temple: cost and discount cost. Row 4 starts at 0
        // and row 5 at 2.
        Set_CityAndTemple_Page_Function(4, 0, "pd_temple");

        Set_CityAndTemple_Page_Function(5, 2, "pd_temple");
    }

    /// <summary>
    /// Fills one city or temple row. The list is indexed without a null or length check, so the
    /// data for that type must be present.
    /// </summary>
    private void Set_CityAndTemple_Page_Function(int num, int pplnum, string type)
    {
        // The list is fetched again for every row.
        List<string> temp_list = HeroData.select_list(type);
        switch (type)
        {
            case "pd_peace":
                // The explanation text comes from Get_Peace_Value, which reads the same pd_peace
                // offset.
                m_CT_Button_Explanations[num].text = Get_Peace_Value(pplnum) + "内把城池变成和平模式";
                // A discount of 0 or more is shown in green; otherwise the plain cost at offset +1
                // is shown.
                if (int.Parse(temp_list[pplnum + 3]) >= 0)
                {
                    m_CT_Crystal_Costs[num].text = "[00ff00]x " + temp_list[pplnum + 3];
                }
                else
                {
                m_CT_Crystal_Costs[num].text = "x " + temp_list[pplnum + 1];
                }
                break;
            case "pd_temple":
                if (num == 4)
                {
                    m_CT_Button_Explanations[num].text = "初始化寺院恢复";
                }
                if (num == 5)
                {
                    m_CT_Button_Explanations[num].text = "初始化复活的费用";
                }
                // Same rule for temple rows: the discount at +1 wins when 0 or more; otherwise the
                // cost at +0 is shown.
                if (int.Parse(temp_list[pplnum + 1]) >= 0)
                {
                    m_CT_Crystal_Costs[num].text = "[00ff00]x " + temp_list[pplnum + 1];
                }
                else
                {
                    m_CT_Crystal_Costs[num].text = "x " + temp_list[pplnum];
                }
                break;
        }
    }
    #endregion

    //寺院の剰余時間を時分秒単位で帰す
    #region City_Peace

    /// <summary>
    /// 城池の和平を設定する為に値をトリムする。時分秒形態
    /// </summary>
    /// <param name="pplnum">カスタマから「pd_peace」url値より</param>
    /// <returns>時分秒形態の文字列</returns>
    string Get_Peace_Value( int pplnum )
    {
        // Builds the peace duration text for the group starting at pplnum, plus a green extra part
        // when its extra entry is not "0".
        List<string> temp_list = HeroData.select_list("pd_peace");   
        // The entry is multiplied by 60 before Util.Time_hms; for example "30" becomes 1800.
        string value = Util.Time_hms( float.Parse(temp_list[pplnum])* 60.0f , false , true , false );

        // The extra part is appended inside NGUI green tags only when entry +2 is not "0".
        if(temp_list[pplnum+2] != "0")
        {
            value += "[00FF00] + " + Util.Time_hms( float.Parse(temp_list[pplnum+2])* 60.0f , false , true , false)+"[-]";
        }
        return value;
    }
    #endregion

    //シティバフボタンタップ !!!　______　ここからはAppearで激しくチェックすべし
    #region ButtonUP


    static int buff_num = 0;
    /// <summary>
    /// Opens the skill buff popup for the tapped icon, unless the touch was part of a scroll drag.
    /// </summary>
    void Button_BuffIcon(tk2dButton Tag_button)
    {
        // A touch that ends a scroll drag is ignored, so dragging the list does not open the
        // popup.
        if (mScroller.isMovedScroll())
        {
            return;
        }
        // Tags BUTTON_19 to BUTTON_30 map to 1 to 12. An unmatched tag leaves buff_num at its
        // previous value, because the field is static.
        if (Tag_button.tag == "BUTTON_19")
        {
            buff_num = 1;
        }
        else if (Tag_button.tag == "BUTTON_20")
        {
            buff_num = 2;
        }
        else if (Tag_button.tag == "BUTTON_21")
        {
            buff_num = 3;
        }
        else if (Tag_button.tag == "BUTTON_22")
        {
            buff_num = 4;
        }
        else if (Tag_button.tag == "BUTTON_23")
        {
            buff_num = 5;
        }
        else if (Tag_button.tag == "BUTTON_24")
        {
            buff_num = 6;
        }
        else if (Tag_button.tag == "BUTTON_25")
        {
            buff_num = 7;
        }
        else if (Tag_button.tag == "BUTTON_26")
        {
            buff_num = 8;
        }
        else if (Tag_button.tag == "BUTTON_27")
        {
            buff_num = 9;
        }
        else if (Tag_button.tag == "BUTTON_28")
        {
            buff_num = 10;
        }
        else if (Tag_button.tag == "BUTTON_29")
        {
            buff_num = 11;
        }
        else if (Tag_button.tag == "BUTTON_30")
        {
            buff_num = 12;
        }

        // The popup is fetched first and then given its skill id before it is shown.
        PopSkillBuff popSkillBuff = (PopSkillBuff)GMPop.Get("PopSkillBuff");
        // Example: BUTTON_24 gives buff_num 6, so skill id 110006.
        popSkillBuff.m_SkillID = 110000 + buff_num;
        gm.ShowPopUp("PopSkillBuff", false);
    }

    /// <summary>
    /// Static purchase key shared by SellPopup, City_Peace, Delegate_Resource_Touch, Show_First,
    /// Sell_delegate and Sell_Message; Sell_Message clears it.
    /// </summary>
    static string Sell_Check;
    static string gold;
    static string mana;

    /// <summary>
    /// Turns a button tag into a grade string and passes it to SellPopup.
    /// </summary>
    void ButtonUP(tk2dButton Tag_button)
    {
        // An index from 1 to 4 is used directly as the grade, but only when the touch was not a
        // scroll drag.
        int index = StatusData.getButtonIndex(Tag_button);
        string Grade_Name = string.Empty;
        // Only this branch checks for scrolling; the tag branches below do not.
        if (0 < index && index < 5)
        {
            if (mScroller.isMovedScroll())
            {
                return;
            }
            Grade_Name = index.ToString();
        }
        else if(Tag_button.tag == "BUTTON_5" || Tag_button.tag == "BUTTON_13")
        {
            // Each pair of tags shares a grade, for example BUTTON_5 and BUTTON_13 both give "1".
            // BUTTON_17 gives "5" and BUTTON_18 gives "6".
            Grade_Name = "1";
        }
        else if (Tag_button.tag == "BUTTON_6" || Tag_button.tag == "BUTTON_14")
        {
            Grade_Name = "2";
        }
        else if (Tag_button.tag == "BUTTON_7" || Tag_button.tag == "BUTTON_15")
        {
            Grade_Name = "3";
        }
        else if (Tag_button.tag == "BUTTON_8" || Tag_button.tag == "BUTTON_16")
        {
            Grade_Name = "4";
        }
        else if (Tag_button.tag == "BUTTON_9" || Tag_button.tag == "BUTTON_17")
        {
            Grade_Name = "5";
        }
        else if (Tag_button.tag == "BUTTON_10" || Tag_button.tag == "BUTTON_18")
        {
            Grade_Name = "6";
        }
        else if (Tag_button.tag == "BUTTON_11" )
        {
            Grade_Name = "7";
        }
        else if (Tag_button.tag == "BUTTON_12" )
        {
            Grade_Name = "8";
        }

        // An unmatched tag reaches SellPopup with an empty grade.
        SellPopup(Tag_button, Grade_Name);
    }

    GameObject mBuff30_1;
    GameObject mBuff30_2;
    GameObject mBuff30_3;
    GameObject mBuff15_1;
    GameObject mBuff15_2;
    GameObject mBuff15_3;
    GameObject mBuff7_1;
    GameObject mBuff7_2;
    GameObject mBuff7_3;
    GameObject mBuff1_1;
    GameObject mBuff1_2;
    GameObject mBuff1_3;

    private PopAnnouncement_Small popAnnouncement_Small = null;


    /// <summary>
    /// Static record of the button that started the purchase; Sell_delegate branches on its tag and
    /// clears it.
    /// </summary>
    static tk2dButton Button_Name = null;

    /// <summary>
    /// Stores the grade in ci and the button in Button_Name, then builds the confirmation popup
    /// text from the tag group. City peace buttons leave for the city list instead of showing a
    /// popup.
    /// </summary>
    void SellPopup(tk2dButton Tag_button,string Grade_Name)
    {
        mBuyState = string.Empty;
        // Sell_delegate, City_Peace and Sell_Message read this value later.
        ci = Grade_Name;
        Button_Name = Tag_button;

        PopNormal.IsAlignementLeft = true;
        PopNormal s = (PopNormal)GMPop.Get("PopNormal");
        s.title = "确认支付";

        // Tags 1 to 4 are the alliance buff bundles; grades "1" to "4" become 30, 15, 7 and 1
        // days.
        if (Tag_button.tag == "BUTTON_1" || Tag_button.tag == "BUTTON_2" || Tag_button.tag == "BUTTON_3" || Tag_button.tag == "BUTTON_4" )
        {
            // Only the local Grade_Name is renamed for display; ci keeps the digit.
            if(Grade_Name == "1")
            {
                Grade_Name = "30天";
            }
            else if(Grade_Name == "2")
            {
                Grade_Name = "15天";
            }
            else if(Grade_Name == "3")
            {
                Grade_Name = "7天";
            }
            else if(Grade_Name == "4")
            {
                Grade_Name = "1天";
            }
            s.content = Grade_Name + " 同盟BUFF套餐" + "\n\n" + "消耗水晶" + "\n" + "正在购买商品.";
            // Sell_Message maps this digit to the day label and the ally buff cost index.
            Sell_Check = ci;
        }
        else if (Tag_button.tag == "BUTTON_5" || Tag_button.tag == "BUTTON_6" || Tag_button.tag == "BUTTON_7" || Tag_button.tag == "BUTTON_8")
        {
            s.content = "购买金币" + "\n\n" + "消耗水晶" + "\n" + "正在购买金币.";
            // Gold and mana keys get prefixes, for example "gold_2".
            Sell_Check = "gold_" + ci;
        }
        else if (Tag_button.tag == "BUTTON_9" || Tag_button.tag == "BUTTON_10" || Tag_button.tag == "BUTTON_11" || Tag_button.tag == "BUTTON_12")
        {
            s.content = "购买魔能" + "\n\n" + "消耗水晶" + "\n" + "正在购买魔能.";
            Sell_Check = "mana_" + ci;
        }
        else if (Tag_button.tag == "BUTTON_13" || Tag_button.tag == "BUTTON_14" || Tag_button.tag == "BUTTON_15" || Tag_button.tag == "BUTTON_16")
        {
            // City peace buttons choose a city first: "temp" brings Show_First back to the city
            // tab, and City_Peace then asks for confirmation.
            Sell_Check = "temp";
            // Both page names on the city list are set to this page before moving there.
            page = GMPage.Get("PageMapCityList");
            page.NextPageName = "PageLevelGate";
            page.PrePageName = "PageLevelGate";
            gm.MoveToPage("PageMapCityList");

            // Returns before the popup is shown, because City_Peace shows it after the return.
            return;
        }
        else if (Tag_button.tag == "BUTTON_17" || Tag_button.tag == "BUTTON_18")
        {
            string Cold_String;
            // BUTTON_17 gives ci "5", the recovery reset; BUTTON_18 gives "6", the other reset.
            // Sell_Message uses the same split.
            if (ci == "5")
            {
                Cold_String = "恢复";
            }
            else
            {
                Cold_String = "冷却";
            }

            // Tells Sell_Message to take the temple branch.
            mBuyState = "temple";
            s.content = "消耗水晶\n" + "正在重置寺院 " + Cold_String + "消费.";
        }
        
        s.confirm = "购买";
        // The purchase is only posted when the player confirms the popup.
        s.confirm_delegate = Sell_delegate;
        s.SetGreenButton();
        gm.ShowPopUp("PopNormal", false);
    }

    /// <summary>
    /// Confirm handler: builds the purchase key from Button_Name or, failing that, from Sell_Check,
    /// then posts the order and sets LevelGate_buy so success_Recv_Data calls Sell_Message.
    /// </summary>
    void Sell_delegate()
    {
        // Key used when none of the branches below replaces it.
        string gold_mana_Key = "史诗任务";


        // Button_Name is static, so a BUTTON_13 to 16 button stored before moving to the city list
        // is still set when City_Peace's popup is confirmed.
        if(Button_Name != null)
        {
            if (Button_Name.tag == "BUTTON_1" || Button_Name.tag == "BUTTON_2" || Button_Name.tag == "BUTTON_3" || Button_Name.tag == "BUTTON_4")
            {
                gold_mana_Key = "buff:" + ci;
            }
            else if (Button_Name.tag == "BUTTON_13" || Button_Name.tag == "BUTTON_14" || Button_Name.tag == "BUTTON_15" || Button_Name.tag == "BUTTON_16")
            {
                // Refuses the purchase with an alert if the selected city's peace time is still
                // above 0; nothing is posted and Button_Name stays set.
                if (HeroData.select_time("city/peace_time/" + PageMapCityList.Selected_CityNumber, true) > 0.0f)
                {
                    gm.ShowAlert("您已处于和平模式中，无法进行叠加购买。");
                    return;
                }
                // Example: grade "2" for city 7 gives "city:2:7".
                gold_mana_Key = "city:" + ci + ":" + PageMapCityList.Selected_CityNumber;
            }
            else if (Button_Name.tag == "BUTTON_17" || Button_Name.tag == "BUTTON_18")
            {
                // Temple resets send only the grade, for example "city:5".
                gold_mana_Key = "city:" + ci;
            }
        }
        else if(!string.IsNullOrEmpty(Sell_Check) )
        {
            // Resource path: "resource/3" gives row 3, and the key becomes "res:" plus that row's
            // Pid.
            List<string> ex = Util.Explude( Sell_Check, "/" );
            gold_mana_Key = "res:" + mResourceRow[int.Parse( ex[1] )].Pid;
        }
        else
        {
            // Without a button or a Sell_Check value there is nothing to buy.
            return;
        }

        // Cleared before the post so the next purchase starts fresh; ci, mBuyState and Sell_Check
        // stay set for Sell_Message.
        Button_Name = null;

        // success_Recv_Data uses this flag to recognize the reply to this purchase.
        LevelGate_buy = true;

        // The form carries do=inapp, the key as cmd, and request=r2:se.
        WWWForm form = Util.Post("do", "inapp", "cmd", gold_mana_Key , "request" , "r2:se");
        gm.URL(form);

        // The confirmation popup closes right after the post is handed off.
        gm.HidePopUp();
    }

    /// <summary>
    /// 城池の和平モード購入確認ウィンドウを表示する。
    /// </summary>
    void City_Peace()
    {
        // Called from Show_First after the city list returns. It marks the peace purchase and
        // shows its confirmation popup.
        mBuyState = "peace";
        // Sets PrePageName and Sell_Check to "temp"; mBuyState "peace" sends Sell_Message to its
        // peace branch.
        PrePageName = "temp";
        Sell_Check = "temp";
        // Grade digit to pd_peace offset: "1" gives 0 and "3" gives 8. int.Parse throws if ci is
        // empty.
        peace_time = Get_Peace_Value((int.Parse(ci) - 1) * 4);

        PopNormal.IsAlignementLeft = true;
        PopNormal s = (PopNormal)GMPop.Get("PopNormal");
        s.title = "确认支付";
        // The same peace_time text is shown in the popup that Sell_delegate confirms.
        s.content = "消耗水晶\n" + peace_time + " 时间内把城池变成和平模式.";
        s.confirm = "购买";
        s.confirm_delegate = Sell_delegate;
        s.SetGreenButton();
        gm.ShowPopUp("PopNormal", false);
    }

    /// <summary>
    /// Static holder for the city list page set up in SellPopup.
    /// </summary>
    private static PageManager page = null;
    /// <summary>
    /// Shows the result of a confirmed purchase and passes a spend figure to iOS_InAppPurchase.
    /// mBuyState is checked before Sell_Check because City_Peace also sets Sell_Check to "temp".
    /// </summary>
    private void Sell_Message()
    {
        // Set to the buff grade only in the alliance buff branch.
        int Gems_Index = -1;

        // Peace purchases read the cost entry of their pd_peace group.
        if( mBuyState.Equals("peace") )
        {
            int peace = int.Parse(ci);

            // Example: grade "3" reads pd_peace[1 + 2*4] = pd_peace[9], the third group's cost.
            iOS_InAppPurchase.GetInstance().td_Coin_Change("购买和平模式", int.Parse(HeroData.select_list("pd_peace")[1 + (peace - 1) * 4]));


            string showText = "购买和平模式 : " + Get_Peace_Value( (int.Parse(ci) -1) *4 );
            gm.ShowAlert( showText );
        }
        else if(mBuyState.Equals("temple"))
        {
            StatusData.IsTryPostTrue("PageTemple");
            // "5" uses the first temple cost (pd_temple[0]); any other grade uses pd_temple[2],
            // matching the two rows built on the city and temple page.
            if (ci.Equals("5"))
            {
                // PageTemple was already marked for a refresh above, before the alert.
                iOS_InAppPurchase.GetInstance().td_Coin_Change("恢复费用重置", int.Parse(HeroData.select_list("pd_temple")[0]));

                gm.ShowAlert("恢复费用重置");
            }
            else
            {
                iOS_InAppPurchase.GetInstance().td_Coin_Change("复活费用重置", int.Parse(HeroData.select_list("pd_temple")[2]));
                gm.ShowAlert("复活费用重置");
            }
        }
        else if(Sell_Check == "1" || Sell_Check == "2" || Sell_Check == "3" || Sell_Check == "4")
        {
            // Sell_Check "1" to "4" is replaced by its day label, so the alert and the cost lookup
            // use the stored grade.
            if (Sell_Check == "1")
            {
                Gems_Index = int.Parse(Sell_Check);
                Sell_Check = "30天";
            }
            else if (Sell_Check == "2")
            {
                Gems_Index = int.Parse(Sell_Check);
                Sell_Check = "15天";
            }
            else if (Sell_Check == "3")
            {
                Gems_Index = int.Parse(Sell_Check);
                Sell_Check = "7天";
            }
            else if (Sell_Check == "4")
            {
                Gems_Index = int.Parse(Sell_Check);
                Sell_Check = "1天";
            }
            
            // Example: grade 2 reads pd_ally_buff[3 + 6] = pd_ally_buff[9], the second row's base
            // cost.
            iOS_InAppPurchase.GetInstance().td_Coin_Change("购买同盟buff", int.Parse(HeroData.select_list("pd_ally_buff")[3 + (Gems_Index - 1) * 6]));
            gm.ShowAlert(" 购买了" + Sell_Check + "同盟BUFF套餐.");

        }
        else
        {
            // Any other Sell_Check is read as "resource/n"; the alert names row n's amount and
            // kind.
            List<string> ex = Util.Explude( Sell_Check, "/" );
            ResourceRow row = mResourceRow[int.Parse( ex[1] )];
            if (row.Kind == "gold")
            {
                gm.ShowAlert(" 购买了" + row.GetAmount() + "金币.");
            }
            else
            {
                gm.ShowAlert(" 购买了" + row.GetAmount() + "魔能.");
            }
            // Resource rows are rebuilt after a resource purchase so they show the updated data.
            Set_Resource_Page();
        }


        // All purchase state is cleared once the result has been shown, ready for the next
        // purchase.
        ci = string.Empty;
        mBuyState = string.Empty;
        Sell_Check = string.Empty;
    }
    #endregion
}
