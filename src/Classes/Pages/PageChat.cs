/*
 * Runs the chat page. It polls the server for new chat lines and notices on an interval, rebuilds
 * a scrolling column of ChatRow objects from the chat entries stored in HeroData, and sends the
 * player's typed message with a five-second throttle. Rows are pooled: PopChatRow and PushChatRow
 * move them between a stack and the visible list, which is capped at MAX_ROW by recycling the
 * oldest row. Each request records its kind in ci, and success_Recv_Data uses it to decide whether
 * to rebuild. The scroller is disabled during requests, rebuilds, scroll animations and popups;
 * Delegate_AnimationEnd or PopUp_disappear turn it back on, and Update polls only while it is
 * enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;

public class PageChat : PageManager
{
    private UILabel Label_Input_Chat;

    //chat 에 출력될 label prefab
    private UILabel Text_Announcement;
    /// <summary>
    /// Number of live rows; AddList writes the next row into slot mRowCount - 1.
    /// </summary>
    int mRowCount;
    /// <summary>
    /// Speed handed to MoveToPosY by Action_Move_Scroll_To_End; 0 means jump straight to
    /// re-enabling without animating.
    /// </summary>
    float mScrollActionSpeed;
    private GameObject Layer_ChatRow;
    private GameObject Layer_ChatRow_Cache;
    /// <summary>
    /// Y of the first row. Each following row is placed below the previous one with an INTERVAL_Y
    /// gap.
    /// </summary>
    static readonly float FIRST_POS_Y = 313.4475f;
    static readonly float INTERVAL_Y = 20f;
    static readonly float ROW_HEIGHT = 72f;
    static readonly int MAX_ROW = 40;

    private List<ChatRow> mShowChatList = new List<ChatRow>(); //MAX_ROW 만큼 출력될 때까지 쌓기
    private Stack mCacheChatRow = new Stack();                 //캐시된 ChatRow 쌓기
    private string mLastNoticeId = string.Empty;

    private KeyboardControl mKeyboardControl;

    private Scroller mScroller;
    private GameObject Dumy_TouchArea;
    public CameraControl Camera_Control;

    /// <summary>
    /// Set before leaving for the hero-info or notice page. appear then keeps the existing rows
    /// instead of rebuilding them.
    /// </summary>
    bool mIsPassInit;

    float mElasedTime;
    /// <summary>
    /// Seconds between polls. It starts at 7 and is refreshed from the cI value each time a poll
    /// fires, never going below 7.
    /// </summary>
    float mInterval = 7;
    /// <summary>
    /// Time of the last send attempt, compared against DateTime.Now for the five-second throttle.
    /// Its starting value lies far in the past, so the first send is never throttled.
    /// </summary>
    DateTime mTime = DateTime.Parse("1970-01-01 09:00:00");

    static int sTotalCount;
    /// <summary>
    /// -1 means the chat count has not been read yet; updatePage then takes the whole stored
    /// chat_num as new.
    /// </summary>
    int mPreChatNum = -1;

    GameObject mChatTimeLabel;

    void Awake()
    {
        Layer_ChatRow_Cache = this.FindComponent<GameObject>("06_Layer_ChatRow_Cache");
        Layer_ChatRow = this.FindComponent<GameObject>("Layer_ChatRow");

        Text_Announcement = this.FindComponent<UILabel>("02_Text_Announcement");

        tk2dButton component = this.FindComponent<tk2dButton>("01_Button_TouchArea");
        Label_Input_Chat = this.FindComponent<UILabel>("02_Label_Input_Chat");
        Label_Input_Chat.text = string.Empty;
        Label_Input_Chat.color = Color.white;
        mKeyboardControl = gameObject.AddComponent("KeyboardControl") as KeyboardControl;
        mKeyboardControl.SetReceiver(Label_Input_Chat, component, string.Empty);
        
        // These delegates are static on ChatRow, so every row shares the handlers of the most
        // recently woken PageChat.
        ChatRow.Delegate_HeroNameClick = Delegate_HeroNameClick;
        ChatRow.Delegate_ItemClick = Delegate_ItemClick;
        ChatRow.Delegate_SubHeroClick = Delegate_SubHeroClick;

        mScroller = AddComponent<Scroller>("04_Scroll");

        Dumy_TouchArea =FindComponent<GameObject>("97_Dumy_Scroll_TouchArea");
        // The scroller stays inactive until appear activates it.
        mScroller.gameObject.SetActive(false);

        Camera_Control = AddComponent<CameraControl>("07_Camera_Scroll");
        //카메라 컨트롤러 영역의 스타트메소드가 페이지의 start보다 늦게 불려짐
        Camera_Control.gameObject.SetActiveRecursively(false);

        mChatTimeLabel = Util.FindComponent<GameObject>(gameObject, "ChatTimeLabel", false);
        mChatTimeLabel.SetActive(false);
    }

    void Delegate_SubHeroClick(string subhero_id)
    {
        // A tap that ended a scroll drag is ignored, so dragging over a name, item or sub-hero
        // does not open anything.
        if (mScroller.isMovedScroll() || string.IsNullOrEmpty(subhero_id)) return;

        SoundManager.Play("button_Touch", 0f);

        PopNPCInfo.SubHeroID = subhero_id;
        gm.ShowPopUp("PopNPCInfo", false, null);

        // Scrolling and polling stay off while the popup is open; PopUp_disappear turns them back
        // on.
        mScroller.enable = false;
    }

    void Delegate_ItemClick(string itemid)
    {
        if (mScroller.isMovedScroll() || string.IsNullOrEmpty(itemid)) return;

        SoundManager.Play("button_Touch", 0f);
        
        string kind = EventManager.Item_InventoryKind(TableData.select("item", itemid, "kind"));

        // Item kinds other than the two handled below open no popup. The id is parsed with
        // int.Parse, which throws on a non-numeric id.
        if (kind.Equals("종류없음")) return;
        if (kind.Equals("일반아이템"))
        {
            PopItemNormal popup = (PopItemNormal)GMPop.Get("PopItemNormal");
            if (popup != null)
            {
                popup.m_ItemNum = int.Parse(itemid);
                popup.m_Button_Confirm.SetActiveRecursively(true);

                gm.ShowPopUp("PopItemNormal", true, null);
                mScroller.enable = false;
            }
        }
        else if (kind.Equals("무기및방어구아이템"))
        {
            PopItem_WeaponAmor_Default popup = (PopItem_WeaponAmor_Default)GMPop.Get("PopItem_WeaponAmor_Default");

            popup.m_ItemNum = int.Parse(itemid);
            gm.ShowPopUp("PopItem_WeaponAmor_Default", true, null);

            mScroller.enable = false;
        }
    }

    void Delegate_HeroNameClick(string name)
    {
        if (mScroller.isMovedScroll() || string.IsNullOrEmpty(name)) return;

        SoundManager.Play("button_Touch", 0f);

        PageHeroInfo pageHeroInfo = GMPage.Get("PageHeroInfo", true) as PageHeroInfo;
        pageHeroInfo.HeroName = name;
        pageHeroInfo.PrePageName = "PageChat";
        // Set before leaving, so that returning to this page keeps the current rows and scroll
        // position.
        mIsPassInit = true;

        gm.MoveToPage("PageHeroInfo", 0.25f);
    }

    void MoveToNotice()
    {
        // The placeholder text written by Update_Notice marks that no notice exists.
        if (Text_Announcement.text.Equals("[无公告]"))
        {
            gm.ShowAlert("无[公告信息.", null);
            return;
        }

        mIsPassInit = true;
        gm.MoveToPage("PageNotice", 0.25f);
    }

    void MoveToBack()
    {
        Label_Input_Chat.text = string.Empty;
        Label_Input_Chat.Commit();
        gm.MoveToBack();
    }
    
    void SendChatMessage()
    {
        TimeSpan t = DateTime.Now - mTime;
        // Convert.ToInt32 rounds to nearest. Example: 4.6 seconds becomes 5 and passes, while 4.4
        // becomes 4 and only plays the wait animation.
        double time = System.Convert.ToInt32(t.TotalSeconds);
        if(time < 5.0)
        {
            ChatTimeAni();
            return;
        }
        // The timestamp is updated before the input is checked, so an empty attempt also starts a
        // new five-second window.
        mTime = DateTime.Now;

        //입력받지 않는다면 메세지를 보낼 수 없습니다.
        if (Label_Input_Chat.text.Length > 50)
        {
            // Input longer than 50 characters is cut to its first 50. Example: a 62-character text
            // has Remove(50, 12) applied.
            string strInputText = Label_Input_Chat.text;
            strInputText = strInputText.Remove(50, Label_Input_Chat.text.Length - 50);
            Label_Input_Chat.text = strInputText;
        }

        string message = Label_Input_Chat.text;

        if (string.IsNullOrEmpty(message))
        {
            gm.ShowAlert("请输入内容", null);
            mScroller.enable = false;
            return;
        }

        // Whitespace is trimmed after the empty check, so all-space input is caught by the second
        // check.
        message = message.TrimStart();
        message = message.TrimEnd();

        if (message.Length == 0)
        {
            gm.ShowAlert("请输入内容", null);
            return;
        }

        // The indicator is hidden for this request only; the flag is restored if gm.URL refuses
        // the request.
        ActivityIndicator.IsOnceHide = true;
        if (gm.URL(Util.Post(
            "do", "chat", 
            "cmd", "write", 
            "msg", message, 
            "request", "cL:nL", 
            "lid", HeroData.select_int("last_chat_id").ToString(),
            "nid", HeroData.select_int("last_notice_id", true).ToString())))
        {
            Label_Input_Chat.text = string.Empty;
            mElasedTime = 0f;
            // Tags the request so success_Recv_Data rebuilds the list. The scroller stays off
            // until that rebuild's scroll finishes.
            ci = "write";
            mScroller.enable = false;
        }
        else
        {
            ActivityIndicator.IsOnceHide = false;
        }
    }
    
    void MoveToWeb_MivaNiaCafe()
    {
        Application.OpenURL("http://community.example/cafe/");
    }

    void Update()
    {
        if (null == mScroller) return;
        if (!mScroller.enable) return;
        // Time only accumulates while the scroller is enabled, so polling pauses during popups,
        // sends and scroll animations.
        mElasedTime += Time.deltaTime;

        if (mElasedTime > mInterval)
        {
            mInterval = HeroData.select_float("cI");
            // Example: a cI of 3 gives an interval of 7, and a cI of 12 gives 12. The new value
            // applies to the next cycle.
            if (mInterval <= 7f) mInterval = 7f;

            mElasedTime = 0f;
            if (gm.URL(Util.Post("request", "cL:nL", "lid", HeroData.select_int("last_chat_id").ToString(), "nid", HeroData.select_int("last_notice_id", true).ToString())))
            {
                mElasedTime = 0f;
                ci = "renew";
            }
        }
    }

    /// <summary>
    /// Hands the dummy area to the scroller and the camera once, then destroys it; later calls find
    /// it null and do nothing.
    /// </summary>
    void Init_Scroll()
    {
        if (null != Dumy_TouchArea)
        {
            mScroller.touchArea = Dumy_TouchArea;
            mScroller.Delegate = this;

            Camera_Control.viewArea = Dumy_TouchArea;

            Destroy(Dumy_TouchArea);
            Dumy_TouchArea = null;
        }
    }

    //----------------------------------------

    /// <summary>
    /// chat row를 목록에 추가하고 위치 지정
    /// </summary>
    void AddList(ChatRow chatrow)
    {
        mRowCount++;

        // After appear clears the list, slots are appended. The else branch fills a slot that
        // already exists at that index.
        if (mShowChatList.Count < mRowCount)
        {
            mShowChatList.Add(chatrow);
        }
        else
        {
            mShowChatList[mRowCount - 1] = chatrow;
        }

        float positionY = 0f;

        if (mRowCount == 1)
        {
            positionY = FIRST_POS_Y;
        }
        else
        {
            // 바로 밑의 list 참조해서 자리 잡기
            ChatRow preChatRow = mShowChatList[mRowCount - 2];
            // Example: a previous row at 313.4475 with height 72 puts the new row at 313.4475 - 72
            // - 20 = 221.4475.
            positionY = preChatRow.transform.localPosition.y - preChatRow.Height() - INTERVAL_Y;
        }

        chatrow.Index = mRowCount - 1;
        chatrow.transform.localPosition = new Vector3(0f, positionY, 0f);
    }

    public override void willAppear()
    {
        // The scroller and camera stay hidden until appear, so the page does not show stale
        // content while it transitions in.
        mScroller.gameObject.SetActive(false);
        Camera_Control.camera.enabled = false;
        mChatTimeLabel.SetActive(false);
    }

    public override void appear()
    {
        mScroller.gameObject.SetActive(true);
        Init_Scroll();
        mScroller.enable = false;

        //기존 페이지 들어왔을 때 
        //------------------------------
        if (mIsPassInit)
        {
            // When returning from a page opened by this one, the existing list is kept and only
            // the camera is turned back on.
            mIsPassInit = false;
            Camera_Control.camera.enabled = true;
            return;
        }
        //------------------------------

        mElasedTime = 0f;
        mRowCount = 0;
        mPreChatNum = -1;

        // A full reset returns every visible row to the pool and rebuilds from HeroData through
        // updatePage, with mPreChatNum reset to -1.
        Layer_ChatRow.transform.localPosition = new Vector3(-12f, 0f, -12f);

        foreach (ChatRow chatRow in mShowChatList)
        {
            PushChatRow(chatRow);
        }
        mShowChatList.Clear();

        // limitY is zeroed, so updatePage sees no previous scroll range and will auto-scroll to
        // the end once content overflows.
        mScroller.init();
        mScroller.limitY = 0f;

        updatePage();

        Action_Move_Scroll_To_End();
        mScrollActionSpeed = 0f;
        mScroller.enable = true;

        Camera_Control.camera.enabled = true;
        Camera_Control.camera.farClipPlane = 2000;
        Camera_Control.Enable(true);

    }

    public override void disappear()
    {
        mScroller.enable = false;
    }

    public override void success_Recv_Data()
    {
        // Only replies to a send or a poll rebuild the list; ci is reset after every reply, so a
        // later unrelated reply does not trigger it.
        if (ci.Equals("write") || ci.Equals("renew")) //메세지 썻을때 'c'
        {
            updatePage();
            Action_Move_Scroll_To_End();
        }

        ci = "none";
    }

    public override void PopUp_disappear()
    {
        mScroller.enable = true;
    }

    //서버로 부터...
    public override void updatePage()
    {
        // The scroller stays disabled until Action_Move_Scroll_To_End finishes; the caller must
        // invoke that method afterwards.
        mScroller.enable = false;
        int preRowCount = mRowCount;

        int lastID = HeroData.select_int("last_chat_id");

        // 받아오는 값의 chat_num
        int getChatNum = 0;
        if (mPreChatNum == -1) // 처음만 mPreChatNum에 어플에서 가지고 있던 chat_num을 넣어준다
        {
            mPreChatNum = HeroData.select_int("chat_num");

            getChatNum = mPreChatNum;
        }
        else
        {
            int chatNum = HeroData.select_int("chat_num");

            // If the count has not grown, getChatNum stays 0 and no rows are added; only the
            // notice is refreshed.
            if (chatNum > mPreChatNum)
            {
                getChatNum = chatNum - mPreChatNum;

                mPreChatNum = chatNum; // 업데이트된 chat_num 들어옴
            }
        }
        // At most MAX_ROW (40) new entries are read per call, counting back from the newest.
        if (getChatNum > MAX_ROW) getChatNum = MAX_ROW;


        // New ids run from lastID - getChatNum + 1 up to lastID. Example: lastID 120 and 5 new
        // messages read ids 116 to 120; missing entries are skipped.
        if (getChatNum > 0 && lastID > 0)
        {
            float cutPositionY = 0f;

            // chat 목록 갱신
            int first_id = lastID - getChatNum + 1;
            int beforeRowCount = mRowCount;
            int preLimitY = (int)mScroller.limitY;

            // Auto-scrolling at 900 happens only if the view was already at the bottom (progress
            // above 0.99); otherwise the user's scroll position is left alone.
            mScrollActionSpeed = mScroller.Progress() > 0.99f ? 900f : 0f;

            for (int chatID = first_id; chatID <= lastID; chatID++) //바텀바에 메세지 클릭 시 추가... (최신게 아래로)
            {
                string pKey = chatID.ToString();

                string pSetKey = "chat_list/" + pKey;
                List<string> chatList = HeroData.select_list(pSetKey);

                if (null != chatList)
                {
                    ChatRow chatRow = null;
                    string pTimeKey = "chat_time/" + pKey;
                    float time = HeroData.select_time(pTimeKey, false);
                    float resultTime = Mathf.Abs(time);

                    // Entries whose time has an absolute value of 3600 or more are removed from
                    // HeroData instead of shown.
                    if (resultTime >= 3600) //1시간 지난 메세지 삭제
                    {
                        HeroData.delete(pSetKey);
                        HeroData.delete(pTimeKey);
                    }
                    else
                    {
                        // With 40 rows showing, the top row is taken out and reused for the new
                        // message. preRowCount is lowered too, so the count of new rows used below
                        // stays correct.
                        if (mRowCount >= MAX_ROW)
                        {
                            mRowCount--;
                            preRowCount--;

                            chatRow = mShowChatList[0];
                            mShowChatList.RemoveAt(0);
                            // Adds up the height freed at the top, so the layer can be shifted by
                            // the same amount after the loop.
                            cutPositionY += chatRow.Height() + INTERVAL_Y;
                        }
                        else
                        {
                            chatRow = PopChatRow();
                        }

                        AddList(chatRow);
                        chatRow.ID = pKey;
                        chatRow.HeroName = chatList[0];
                        chatRow.Message = chatList[1];                  
                        chatRow.Time = resultTime;
                        // The third list element must be an integer rank, or int.Parse throws.
                        chatRow.Rank = int.Parse(chatList[2]);

                        chatRow.Commit();
                        sTotalCount++;
                    }
                }
            } // 채팅 목록 갱신 end...

            if (mRowCount > 0)
            {
                if (cutPositionY > 0f)
                {
                    // 채팅로우의 y 값을 -y 만큼 이동
                    Vector3 translate = Layer_ChatRow.transform.localPosition;
                    // Raises the whole row layer by the removed height.
                    translate.y += cutPositionY;
                    Layer_ChatRow.transform.localPosition = translate;

                    if (mScrollActionSpeed > 0f)
                    {
                        // While auto-scrolling, the scroller is moved back by the same amount and
                        // its elapsedY is corrected in screen units, so the scroll continues from
                        // a consistent point.
                        translate = mScroller.transform.localPosition;
                        translate.y -= cutPositionY;
                        mScroller.transform.localPosition = translate;
                        mScroller.elapsedY -= HEIGHT(cutPositionY);
                    }
                }

                // scroller limitY 갱신
                float totalHeight = 0f;
                // The scroll height is the sum of each row's height plus one gap, plus a final
                // gap.
                for (int i = 0; i < mRowCount; i++)
                {
                    totalHeight += mShowChatList[i].Height() + INTERVAL_Y;
                }

                mScroller.DimensionY = totalHeight + INTERVAL_Y;
                mScroller.Comit();

                // 처음 채팅 목록 길이가 len 보다 짧고 불러온 값이 표시 되지 않는 부분이 있으면 스크롤하여 채팅 목록 끝까지.
                if (beforeRowCount == 0 || preLimitY == 0)
                {
                    if (mScroller.limitY > 0)
                    {
                        // Example: 10 rows added to an empty list give a speed of 300 * 10 = 3000;
                        // the row count is capped at 50.
                        int getRow = mRowCount - preRowCount;
                        if (getRow > 50)
                            getRow = 50;

                        mScrollActionSpeed = 300f * getRow;
                    }
                }
            }
        }

        Update_Notice();
    }

    private void Update_Notice()
    {
        // Shows the first field of the latest notice after a prefix. A missing id or missing
        // notice list falls through to the placeholder.
        string lastNoticeId = HeroData.select("last_notice_id", true);
        StringBuilder strBuilder = Util.CleanStrBuilder();

        if (!string.IsNullOrEmpty(lastNoticeId))
        {
            mLastNoticeId = lastNoticeId;
            List<string> noticeList = HeroData.select_list(Util.SB("notice_list/", mLastNoticeId), true);

            if (null != noticeList)
            {
                strBuilder.Append("[公告]  ");
                strBuilder.Append(noticeList[0]);

                Text_Announcement.text = strBuilder.ToString();
                Text_Announcement.Commit();
                return;
            }
        }

        Text_Announcement.text = "[无公告]";
        Text_Announcement.Commit();
    }

    private void Action_Move_Scroll_To_End()
    {
        if (mScrollActionSpeed != 0f)
        {
            // When MoveToPosY reports true, the scroller is re-enabled through
            // Delegate_AnimationEnd at the end of the animation rather than here.
            if (mScroller.MoveToPosY(mScroller.limitY, mScrollActionSpeed))
            {
                mScrollActionSpeed = 0f;
                mScroller.Delegate_AnimationEnd = Delegate_AnimationEnd;
                return;
            }
        }

        // With no animation, the scroller is re-enabled at once.
        mScrollActionSpeed = 0f;
        Delegate_AnimationEnd();
    }

    void Delegate_AnimationEnd()
    {
        mScroller.enable = true;
    }

    public override void Post_Before_Appear()
    {
        // Requests chat and notice entries newer than the stored ids before the page is shown.
        gm.URL(Util.Post("lid", HeroData.select_int("last_chat_id").ToString(), "nid", HeroData.select_int("last_notice_id", true).ToString(), "request", "cL:nL"));
    }

    #region ChatRow cache

    private ChatRow PopChatRow()
    {
        ChatRow chatRow = null;

        if (mCacheChatRow.Count > 0)
        {
            chatRow = (ChatRow)mCacheChatRow.Pop();
        }

        // With an empty stack, a new row is created from the prefab.
        if (chatRow == null)
        {
            GameObject obj = Instantiate(Resources.Load("04_PagePrefab/00_DorvoTix/01_Chat/ChatRow")) as GameObject;
            chatRow = obj.AddComponent("ChatRow") as ChatRow;
        }

        if (chatRow != null)
        {
            chatRow.gameObject.SetActiveRecursively(true);
            // Pooled and new rows are both re-parented under the row layer with unit scale before
            // use.
            chatRow.transform.parent = Layer_ChatRow.transform;
            chatRow.transform.localScale = new Vector3(1, 1, 1);
        }

        return chatRow;
    }

    private void PushChatRow(ChatRow chatRow)
    {
        mCacheChatRow.Push(chatRow);
        // Parked rows are moved far off to the left and deactivated until PopChatRow reuses them.
        chatRow.transform.localPosition = new Vector3(-5000f, 0f, 0f);
        chatRow.gameObject.SetActiveRecursively(false);
    }

    #endregion

    private void ChatTimeAni()
    {
        mChatTimeLabel.SetActive(true);
        // Floats the wait label up by 40 over 3 seconds. iTween calls ChatTimeComplete by name
        // when the move ends.
        iTween.MoveBy(mChatTimeLabel, iTween.Hash("y", 40.0f, "time", 3.0f, "oncomplete", "ChatTimeComplete", "oncompletetarget", gameObject));
    }

    private void ChatTimeComplete()
    {
        mChatTimeLabel.SetActive(false);
        // Puts the label back at its start position, so the next throttle animation starts from
        // the same place.
        mChatTimeLabel.transform.localPosition = new Vector3(0f, 0f, -60.0f);
    }
}
