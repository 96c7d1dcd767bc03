/*
 * Runs the hero-slot selection screen. On appear it reads the server name, the owned slot count
 * and each slot's hero name, level and deletion state from StatusData. It then labels each slot as
 * a hero, a deletion countdown, an empty creatable slot or a locked slot. A slot press opens hero
 * creation, offers to buy the next slot, or posts a select request, and delete buttons open a
 * confirmation popup that posts a delete request. Before each request the page stores a tag in ci,
 * and success_Recv_Data switches on that tag to redraw the slots, show an alert or move to another
 * page.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System;
using System.Net.Json;

public class PageHeroList : PageManager
{
    /// <summary>
    /// Bound for every per-slot array and loop below; with 1, only slot index 0 (stored under slot
    /// number 1) exists.
    /// </summary>
    public static readonly int MAX_SLOT_COUNT = 1;

    /// <summary>
    /// Per-slot arrays are indexed by slot index i, while the StatusData keys use slot number i +
    /// 1.
    /// </summary>
    private tk2dButton[] HeroSelectButton = new tk2dButton[MAX_SLOT_COUNT];
    private UILabel[] HeroNameText = new UILabel[MAX_SLOT_COUNT];
    private tk2dButton[] HeroDeleteButton = new tk2dButton[MAX_SLOT_COUNT];
    private UILabel SeverNameText;
    private GameObject[] ImageObject_Slots = new GameObject[MAX_SLOT_COUNT];

    /// <summary>
    /// One-based slot number sent by the delete and cancel requests; set by a delete press or a
    /// locked-slot press, and set to 0 once a delete is confirmed.
    /// </summary>
    private int mSelectDeleteSlotNum;
    /// <summary>
    /// Count of slots with a running deletion countdown; Update does nothing while it is 0 or less,
    /// and it drops by one as each countdown ends.
    /// </summary>
    private int maDeleteHeroCount;
    /// <summary>
    /// Number of owned slots, read in appear and again after a slot purchase; slot indices at or
    /// above it are shown as locked.
    /// </summary>
    private int mMax_hero_slot_num;
    private GameObject ImageObject_01_BackGround_Top;
    private GameObject ImageObject_02_BackGround_Mid;
    private GameObject ImageObject_03_BackGround_Lower;
    private UILabel EventNotice;
    private Scroller mScroller;
    private float mScrollHeight;
    public CameraControl Camera_Control;
    private GameObject Dumy_TouchArea;
    private GameObject mDeleteButton;
    /// <summary>
    /// One Alarm per slot holding the remaining deletion wait; created in Start and reset to 0 by
    /// updatePage.
    /// </summary>
    private Alarm[] maDeleteTime;
    private TutorialManager mTManager;

    private void Awake()
    {
        // Looks up named children; for i = 0 the format gives "01", so the slot image is found
        // under "01_Img_Slot".
        SeverNameText = FindComponent<UILabel>("02_Text_SeverName");
        for (int i = 0; i < MAX_SLOT_COUNT; i++)
        {
            string _index = string.Format("{0:00}", i + 1);
            ImageObject_Slots[i] = FindComponent<GameObject>(Util.SB(_index, "_Img_Slot"));
        }
        ImageObject_01_BackGround_Top = FindComponent<GameObject>("01_BackGround_Top");
        ImageObject_02_BackGround_Mid = FindComponent<GameObject>("02_BackGround_Mid");
        ImageObject_03_BackGround_Lower = FindComponent<GameObject>("03_BackGround_Lower");

        EventNotice = FindComponent<UILabel>("00_Text_EventNotice");
        mScroller = Util.AddComponent<Scroller>(gameObject, "00_EventNotice");
        Dumy_TouchArea = Util.FindComponent<GameObject>(gameObject, "04_Scroll_TouchArea", false);

        // The scroll camera and notice scroller start disabled, and appear turns them on once the
        // page is laid out.
        Camera_Control = AddComponent<CameraControl>("05_Camera_Scroll");
        Camera_Control.gameObject.SetActiveRecursively(false);
        mScroller.enable = false;
        mScroller.gameObject.SetActive(false);
        mTManager = GameObject.Find("TutorialManager").GetComponent<TutorialManager>();
    }

    void Start()
    {
        // Update and updatePage read these alarms and slot widgets, so they depend on Start having
        // filled the arrays.
        maDeleteTime = new Alarm[MAX_SLOT_COUNT];
        for (int i = 0; i < MAX_SLOT_COUNT; i++)
        {
            // For i = 0 this builds "01", the same two-digit prefix used in Awake.
            string _Str = Util.SB("0", (i + 1).ToString());
            string _HeroInfoStr = Util.SB(_Str, "_Text_HeroInfo");
            HeroNameText[i] = FindComponent<UILabel>(_HeroInfoStr);
           
            string _SelectStr = Util.SB(_Str, "_Button_HeroSelect");
            HeroSelectButton[i] = FindComponent<tk2dButton>(_SelectStr);
            if (HeroSelectButton[i] != null)
            {
                // Tags the button with a suffix of its slot index i; both handlers then get the
                // slot through StatusData.getButtonIndex.
                HeroSelectButton[i].tag = StatusData.BUTTON_+i.ToString();
                HeroSelectButton[i].ButtonUpEvent += ButtonUpEvent_Select;
                // Target and message are cleared so the press is handled only through
                // ButtonUpEvent.
                HeroSelectButton[i].targetObject = null;
                HeroSelectButton[i].messageName = null;
            }

            string _DeleteStr = Util.SB(_Str, "_Button_Delete");
            HeroDeleteButton[i] = FindComponent<tk2dButton>(_DeleteStr);
            if (HeroDeleteButton[i] != null)
            {
                HeroDeleteButton[i].tag = StatusData.BUTTON_+i.ToString();
                HeroDeleteButton[i].ButtonUpEvent += ButtonUpEvent_Delete;
                HeroDeleteButton[i].targetObject = null;
                HeroDeleteButton[i].messageName = null;
            }
            maDeleteTime[i] = new Alarm();
        }
    }
    void Update()
    {
        // Countdowns tick only while the page is running and at least one slot is waiting for
        // deletion.
        if (mIsRunning == false)
            return;
        if (maDeleteHeroCount <= 0)
            return;

        for ( int i = 0 ; i < MAX_SLOT_COUNT ; i++ )
        {
            Alarm _Alarm = maDeleteTime[i];
            // A slot's label is rewritten only on ticks where update() returns true.
            if (_Alarm.update())
            {
                // When the wait reaches 0, the slot goes back to the create label, its stored name
                // is removed and the pending count drops, so Update stops once every countdown has
                // finished.
                if (_Alarm.time == 0)
                {
                    HeroNameText[i].text = "角色创建";
                    HeroNameText[i].color = Color.green;
                    HeroNameText[i].transform.localScale = new Vector3(1, 1, 0);
                    maDeleteHeroCount--;
                    StatusData.delete(Util.SB("hero_slot/name/", (i+ 1).ToString()));
                }
                else
                {
                    string _SlotStr = (i + 1).ToString();
                    string _HeroName = StatusData.select(Util.SB("hero_slot/name/", _SlotStr));
                    string _HeroLvl = StatusData.select(Util.SB("hero_slot/level/", _SlotStr));
                    // Same countdown text as updatePage writes: remaining time, then level and
                    // name.
                    string _ShowStr = Util.SB("(删除待机时间 : ", Util.Time_hms(_Alarm.setp, true, true, false) , ")   Lv. ", _HeroLvl, "  ", _HeroName);
                    HeroNameText[i].text = _ShowStr;
                }
                HeroNameText[i].Commit();
            }
        }
    }
    #region ButtonUpEvent_Select ButtonUpEvent_Delete
    private void ButtonUpEvent_Select(tk2dButton heroSelectButtons)
    {
        // While the delete buttons are shown, slot presses are ignored.
        if (ci.Equals("On_Show_Delete_Button"))
            return;
        SoundManager.Play("button_Touch", 0);

	    int _in = StatusData.getButtonIndex(heroSelectButtons);
        // The slot's state is read from the label text that updatePage wrote; an empty slot stores
        // its one-based number and opens hero creation.
        if (HeroNameText[_in].text.Equals("角色创建"))
        {
            StatusData.update("Select_Slot_Num", (_in + 1).ToString());

            gm.MoveToPage("PageNewHero", 0.25f);
            return;
        }

        // A slot with a running deletion countdown cannot be selected.
        if (maDeleteTime[_in].time != 0)
        {
            return;
        }
        // A locked slot offers to buy the next slot. The price comes from table pr under "210"
        // plus the owned count, so with 1 owned slot the key is "2101" and the popup names slot 2.
        if (HeroNameText[_in].text.Equals("锁定"))
        {
            string _HeroName = StatusData.select(Util.SB("hero_slot/name/", mSelectDeleteSlotNum.ToString()));
            mSelectDeleteSlotNum = (_in+1);
        
            string _result_slot_price = TableData.select("pr", Util.SB("210", mMax_hero_slot_num.ToString()), "value");

            PopManager _pop2 = GMPop.Get("PopNormal");
            
            PopNormal.IsAlignementLeft = true;
            // Confirming runs Delegate_Buy_Slot, and its reply is handled in success_Recv_Data.
            _pop2.confirm_delegate = Delegate_Buy_Slot;
            _pop2.cancel_delegate = null;
            _pop2.title = "栏位扩展";
            _pop2.content = Util.SB("是否扩展第 ", (mMax_hero_slot_num + 1).ToString() , "个角色栏位?\n\n[00ff00]消耗 ", _result_slot_price , "[-]个水晶.");
            _pop2.confirm = "扩展";
            
            gm.ShowPopUp("PopNormal", false, null);

            return;
        }
        else
        {
            string _Num = (_in + 1).ToString();
            string _HeroName = StatusData.select(Util.SB("hero_slot/name/", _Num));
            int _State = StatusData.select_int(Util.SB("hero_slot/is_delete/", _Num));
            HeroNameText[_in].color = Color.green;
            HeroNameText[_in].Commit();

            // Only a slot with a stored hero name sends the select request; nid is the last notice
            // id kept in HeroData.
            if (string.IsNullOrEmpty(_HeroName) == false)
            {
                int _nid = HeroData.select_int("last_notice_id" , true );
                string _request = "e1:h1:r1:mybfI:mupI:brmax:mailN:rank:bbI:stP:stPR:cL:nL:pr:crI:ps:tt";
                WWWForm form = Util.Post( new string [] { "do", "start", "heroname", _HeroName, "lid","0", "nid" , _nid.ToString() , "request" , _request } );
                // The resets below run only if gm.URL returns true; the page move itself happens
                // later in success_Recv_Data under "URL_Select_Hero".
                if (gm.URL(form, URLRequest.PHP_HEROSELECT))
                {
                    GMPage.Init();
                    ci = "URL_Select_Hero";
                    HeroData.Clear();
                    PageAlliance.ResetPostTime("45");

                    // BottomMenu의 처음을 1로 맞춥니다.
                    PageManager _manager = GMPage.Get("PageBottomHeroMenu", false);
                    if (_manager != null)
                    {
                        (_manager as PageBottomHeroMenu).Init_Position();
                    }
                    // Puts the city page's selected button back to 1 if that page exists.
                    PageManager _manager2 = GMPage.Get("PageCity", false);
                    if ( _manager2 != null )
                    {
                        (_manager2 as PageCity).SelectedCityButtonNumber = 1;
                    }
                }
            }
        }
    }

    private void ButtonUpEvent_Delete(tk2dButton heroDeleteButtons)
    {
        SoundManager.Play("button_Touch", 0);
        // Turns the button's slot index into the one-based slot number used by the popup and the
        // later delete request.
        int _in = StatusData.getButtonIndex(heroDeleteButtons);
        mSelectDeleteSlotNum = _in + 1;
        if (mSelectDeleteSlotNum > 0)
        {
            string _HeroName = StatusData.select(Util.SB("hero_slot/name/",mSelectDeleteSlotNum.ToString()));
            PopManager _pop = GMPop.Get("PopNormal");
            PopNormal.IsAlignementLeft = true;
            // Yes posts the delete; No closes the popup and calls Message_Show_Delete_Button,
            // which hides the delete buttons again when they were shown.
            _pop.confirm_delegate = Delegate_Yes_Delete_Hero;
            _pop.cancel_delegate = Delegate_No_Delete_Hero;
            _pop.title = "删除角色";
            _pop.content = Util.SB("确定要删除吗?\n\n删除目标 : [00ff00]", _HeroName, "[-]");
            _pop.confirm = "删除";
            gm.ShowPopUp("PopNormal", false, null);
        }
    }

    /// <summary>
    /// Posts the slot purchase; success_Recv_Data then rereads max_hero_slot_num and redraws the
    /// slots.
    /// </summary>
    private void Delegate_Buy_Slot()
    {
        ci = "URL_Add_Slot";
        WWWForm form = Util.Post(new string[] { "do", "addslot" });
        gm.URL(form, URLRequest.PHP_HEROSELECT);
    }

    private void Delegate_Yes_Delete_Hero()
    {
        // The form is built before mSelectDeleteSlotNum is set to 0, so the request still carries
        // the slot number; the stored name is removed at once.
        ci = "URL_Delete_Hero";
        WWWForm form = Util.Post(new string[] { "do", "delete", "num", mSelectDeleteSlotNum.ToString() });
        
        StatusData.delete(Util.SB("hero_slot/name/", mSelectDeleteSlotNum.ToString()));
        mSelectDeleteSlotNum = 0;

        gm.URL(form, URLRequest.PHP_HEROSELECT);
    }

    private void Delegate_No_Delete_Hero()
    {
        SoundManager.Play("button_Touch", 0);
        gm.HidePopUp(true);
        Message_Show_Delete_Button();
    }

    private void Delegate_Cancel_Delete()
    {
        // Posts a cancel for the slot in mSelectDeleteSlotNum; on success, success_Recv_Data
        // resets that slot's is_delete and delete_time to 0.
        ci = "URL_Cacel_Delete_Hero";
        WWWForm form = Util.Post(new string[] { "do", "deleteCancel", "num", mSelectDeleteSlotNum.ToString() });
        gm.URL(form, URLRequest.PHP_HEROSELECT);
    }

    private void Message_Move_to_SeverList()
    {
        gm.MoveToPage("PageServerList", 0.25f);
    }

    /// <summary>
    /// Toggles the delete buttons. If they are shown, it hides all of them and clears ci. Otherwise
    /// it shows a button only for owned slots holding a hero that is not being deleted, and sets ci
    /// so slot presses are ignored.
    /// </summary>
    private void Message_Show_Delete_Button()
    {
        if (ci.Equals("On_Show_Delete_Button"))
        {
            for (int i = 0; i < MAX_SLOT_COUNT; i++)
            {
                HeroDeleteButton[i].gameObject.SetActiveRecursively(false);
            }
            ci = string.Empty;
        }
        else
        {
            for (int i = 0; i < MAX_SLOT_COUNT; i++)
            {
                if (i < mMax_hero_slot_num)
                {
                    string _SlotNum = (i + 1).ToString();
                    string _HeroName = StatusData.select(Util.SB("hero_slot/name/", _SlotNum));
                    int _State = StatusData.select_int(Util.SB("hero_slot/is_delete/", _SlotNum));
                    if (string.IsNullOrEmpty(_HeroName) == false && _State == 0)
                    {
                        HeroDeleteButton[i].gameObject.SetActiveRecursively(true);
                    }

                }
            }
            ci = "On_Show_Delete_Button";
        }
    }
    #endregion
    public override void willAppear()
    {
        // Loads the three background textures and hides every delete button before the page is
        // shown.
        EventManager.Change_Texture(ImageObject_01_BackGround_Top, "14_HeroList/00_Intro_selectcharacter_upper");
        EventManager.Change_Texture(ImageObject_02_BackGround_Mid, "14_HeroList/00_Intro_selectcharacter_middle");
        EventManager.Change_Texture(ImageObject_03_BackGround_Lower, "14_HeroList/00_Intro_selectcharacter_lower");
        PageTopHeroProperityInfo.IsAction = false;
        for (int i = 0; i < MAX_SLOT_COUNT; i++)
        {
            HeroDeleteButton[i].gameObject.SetActiveRecursively(false);
        }
    }
    public override void appear()
    {
        // Camera and scroller stay disabled during setup and are enabled near the end of appear.
        mScroller.gameObject.SetActive(true);
        Init_Camera_Scroll();
        Camera_Control.Enable(false);
        mScroller.enable = false;
        // Clearing ci leaves no request tag, and the delete buttons count as hidden.
        ci = string.Empty;

        string _Str = StatusData.select("select_server_name");
        if (_Str != null)
        {
            SeverNameText.text = Util.SB("服务器 : ", _Str);
            SeverNameText.Commit();
        }
        // int.Parse throws if max_hero_slot_num is missing or not a number; updatePage needs this
        // value to tell empty slots from locked ones.
        mMax_hero_slot_num = int.Parse(StatusData.select("max_hero_slot_num"));
        updatePage();

        StatusData.IsTryPostTrue("PageHeroList");

        SoundManager.Bgm();

        Camera_Control.Enable(true);
        mScroller.enable = true;
        Camera_Control.camera.farClipPlane = 2000;
        PageQuest.LastScrollPosition = 0.0f;
        EventManager.Change_Texture(null, "07_Town_Quest_BG/03_Town_Recapture_image");

        // The notice is built only when a last notice id is stored; list entries 0, 1 and 2 become
        // title, body and footer.
        string _NoticeIndex = HeroData.select("last_notice_id", false);
        if (_NoticeIndex != null)
        {
            List<string> noticeList = HeroData.select_list(Util.SB("notice_list/", _NoticeIndex), true);
            StringBuilder _builder = Util.CleanStrBuilder();
            if (noticeList != null)
            {
                _builder.Append("[ffaa00]标题 : ");
                _builder.Append(noticeList[0]);
                _builder.Append("[-]\n\n");
                _builder.Append(noticeList[1]);
                _builder.Append("\n\n");
                _builder.Append("[999999] - ");
                _builder.Append(noticeList[2]);
                _builder.Append("[-]\n");
            }
            else
            {
                _builder.Append("[999999] 无公告 [-]");
            }

            EventNotice.text = _builder.ToString();

            // The label height after the text is set becomes the scroll range applied in
            // InitScrollHeight.
            mScrollHeight = EventNotice.height;
            InitScrollHeight();
        }
    }

    public override void updatePage()
    {
        // Rebuilds every slot label from StatusData and recounts pending deletions; each countdown
        // is reset first and set again only for slots still waiting.
        maDeleteHeroCount = 0;
        for (int i = 0; i < MAX_SLOT_COUNT; i++)
        {
            string _SlotNum = (i + 1).ToString();
            string _HeroName = StatusData.select(Util.SB("hero_slot/name/", _SlotNum));
            int _DeleteState = StatusData.select_int(Util.SB("hero_slot/is_delete/", _SlotNum));
            string _HeroLvl = StatusData.select(Util.SB("hero_slot/level/", _SlotNum));

            maDeleteTime[i].time = 0;
            HeroNameText[i].transform.localScale = new Vector3(1, 1, 0);

            if (string.IsNullOrEmpty(_HeroName) == false)
            {
                HeroNameText[i].color = Color.white;
                float _DeleteTime = StatusData.select_time(Util.SB("hero_slot/delete_time/", _SlotNum));
                // A slot marked deleted with a nonzero wait shows a scaled-down countdown label;
                // with a zero wait the name is dropped and the slot becomes creatable.
                if (_DeleteState != 0)
                {
                    if (_DeleteTime != 0)
                    {
                        maDeleteTime[i].time = _DeleteTime;
                        maDeleteHeroCount++;
                        HeroNameText[i].text = Util.SB("(删除待机时间 : ", Util.Time_hms(maDeleteTime[i].setp, true, true, false), ")   Lv. ", _HeroLvl, "  ", _HeroName);
                        HeroNameText[i].transform.localScale = new Vector3(0.8f, 0.8f, 0);
                    }
                    else
                    {
                        StatusData.delete(Util.SB("hero_slot/name/", _SlotNum));
                        HeroNameText[i].text =  "角色创建";
                        HeroNameText[i].color = Color.green;
                    }
                    
                }
                else
                {
                    HeroNameText[i].text = Util.SB("Lv. ", _HeroLvl, "   ", _HeroName);
                }
            }
            else if (i < mMax_hero_slot_num)
            {
                HeroNameText[i].text = "角色创建";
                HeroNameText[i].color = Color.green;
            }
            else
            {
                HeroNameText[i].text = "锁定";
                HeroNameText[i].color = Color.red;
            }

            // Every delete button is hidden after each rebuild.
            HeroDeleteButton[i].gameObject.SetActiveRecursively(false);
            HeroNameText[i].Commit();
        }
    }

    public override void disappear()
    {
        Camera_Control.Enable(false);
        mScroller.enable = false;
    }

    /// <summary>
    /// Requests the slot list before the page appears.
    /// </summary>
    public override void Post_Before_Appear()
    {
        WWWForm form = Util.Post(new string[] { "do", "list" });
        gm.URL(form, URLRequest.PHP_HEROSELECT);
    }

    /// <summary>
    /// Camera and scroller are paused while a popup is open and resumed in PopUp_disappear.
    /// </summary>
    public override void PopUp_appear()
    {
        Camera_Control.Enable(false);
        mScroller.enable = false;
    }

    public override void PopUp_disappear()
    {
        Camera_Control.Enable(true);
        mScroller.enable = true;
    }

    /// <summary>
    /// Handles each reply by the tag stored in ci before the request, then sets ci to "none".
    /// "URL_Mission_Day" instead chains an achievement request, whose reply moves to the lobby.
    /// </summary>
    public override void success_Recv_Data()
    {
        switch (ci)
        {
            case "URL_Delete_Hero":
                gm.HidePopUp(false);
                updatePage();
                // isDel is removed after use so a later reply does not show the alert again.
                if (StatusData.select_int("isDel") == 1)
                {
                    StatusData.delete("isDel");
                    GMPop.Get("PopAlert").content = "卸甲归田.";
                    gm.ShowAlert();
                }
                ci = "none";
                
                break;
            case "URL_Cacel_Delete_Hero":
                gm.HidePopUp(false);
                if (StatusData.select_int("isSuccess") == 1)
                {
                    StatusData.delete("isSuccess");
                    StatusData.update(Util.SB("hero_slot/is_delete/", mSelectDeleteSlotNum.ToString()), "0");
                    StatusData.update(Util.SB("hero_slot/delete_time/", mSelectDeleteSlotNum.ToString()), "0");
                    GMPop.Get("PopAlert").content = "再踏征程.";
                    gm.ShowAlert();
                }
                ci = "none";
                updatePage();
                break;
            case "URL_Add_Slot":
                mMax_hero_slot_num = StatusData.select_int("max_hero_slot_num");
                updatePage();
                gm.HidePopUp(true);
                ci = "none";
                break;
            case "URL_Select_Hero":
                // Resets the hero top and bottom pages before moving to the lobby.
                Reset();
                gm.MoveToPage("PageHeroLobby", 0.25f);
                ci = "none";
                break;
            case "URL_Mission_Day":
                WWWForm form = Util.Post(new string[] { "do", "achievement", "type", "all" });
                gm.URL(form, URLRequest.PHP_ACHIEVEMENT);
                ci = "achievement";
                break;
            case "achievement":
                gm.MoveToPage("PageHeroLobby", 0.25f);
                ci = "none";
                break;
        }
    }

    /// <summary>
    /// Clears the post state and reinitialises the top info and bottom menu pages; the casts expect
    /// GMPage to return those page types.
    /// </summary>
    private void Reset()
    {
        StatusData.IsTryPostReset();
        ((GMPage.Get("PageTopHeroProperityInfo", true)) as PageTopHeroProperityInfo).Init();
        ((GMPage.Get("PageBottomHeroMenu", true)) as PageBottomHeroMenu).updatePage();
        gm.BackPageName = null;
        PageTopHeroProperityInfo.IsAction = false;
        PageDisplayHeroState.IsAction = false;
    }

    /// <summary>
    /// Applies mScrollHeight to the scroller, calling Comit before init.
    /// </summary>
    public void InitScrollHeight()
    {
        mScroller.DimensionY = mScrollHeight;
        mScroller.Comit();
        mScroller.init();
    }
    /// <summary>
    /// The dummy touch area is handed to the scroller and camera, then destroyed and set to null,
    /// so later appear calls skip this block.
    /// </summary>
    private void Init_Camera_Scroll()
    {
        if (Dumy_TouchArea != null)
        {
            mScroller.touchArea = Dumy_TouchArea;
            mScroller.Delegate = this;
            Camera_Control.viewArea = Dumy_TouchArea;

            Destroy(Dumy_TouchArea);
            Dumy_TouchArea = null;
        }
    }
}
