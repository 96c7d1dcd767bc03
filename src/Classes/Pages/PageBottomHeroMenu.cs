/*
 * Drives the bottom menu bar. Awake wires up the menu icons, the mail badge and the city
 * highlight, and the first willAppear turns a touch-area placeholder into a rectangle. Each frame
 * Update watches the mouse for a quick horizontal swipe, which slides the menu list one panel left
 * or right with iTween. The flags mControlMoving and mPossibleMovingDirect are shared by Update,
 * the two slide methods, the tween callback Complete_Move_Layer and Init_Position. Navigation
 * handlers refuse to move while a slide runs, and during the tutorial several of them are gated
 * behind hero level 2. Icon registration with the tutorial page happens once, from whichever of
 * willAppear or LockLevelButton runs first.
 */
using UnityEngine;

public class PageBottomHeroMenu : PageManager
{
    #region private
    // 하단 배너 숨기고 보여지는 데 쓰이는 멤버
    GameObject Obj_MenuList = null;

    // 터치 영역 처리를위한 멤버
    public GameObject Layer_TouchArea;

    tk2dTextMesh Text_Mail_Num = null;
    bool mIsPressed = false;     // 터치 상태 저장
    /// <summary>
    /// Set to true by MoeveRight_MenuList_Right once the list has slid by -515, and back to false
    /// by MoeveRight_MenuList_Left. Update only accepts the swipe that matches the current value,
    /// so the list can only sit in two positions.
    /// </summary>
    bool mPossibleMovingDirect;   // false면 오; true면 왼
    /// <summary>
    /// True from the start of a slide tween until Complete_Move_Layer runs. While it is set,
    /// further swipes, Init_Position and every navigation handler that goes through MoveToCity or
    /// MoveToPage are ignored.
    /// </summary>
    bool mControlMoving;   // 지금 움직이고 있는 상태인지
    /// <summary>
    /// Holds the value returned by FadeSprite's start and end calls. Check_City_Effect uses it so
    /// it neither restarts a running fade nor ends one that is not running.
    /// </summary>
    private bool IsContinueFadeInOut_CityTab;

    private Camera  mMainCamera;
    /// <summary>
    /// Built once by InitTouchArea and compared in Update against ScreenToWorldPoint results. It
    /// stays an empty rect until willAppear has run, so no press can start before then.
    /// </summary>
    private Rect    mTouchArea;
    private Vector2 mTouchLocalSize;
    /// <summary>
    /// Recorded only when the press begins and never moved during the drag, so mDeltaPos is the
    /// total displacement from the press point, not a per-frame step.
    /// </summary>
    private Vector3 mTouchOldPos;
    private Vector3 mDeltaPos;
    /// <summary>
    /// Util.TimeStamp(0) values taken at press and at release; Update compares their difference to
    /// decide whether the gesture was quick enough to count as a swipe.
    /// </summary>
    private int     mPrevTime;
    private int     mOverTime;

    tk2dSprite City_Effect = null;
    FadeSprite City_Effect_FadeSprite = null;

    tk2dSprite CityIcon = null;
    tk2dSprite MapIcon = null;
    tk2dSprite AutionIcon = null;
    tk2dSprite LevelGateIcon = null;

    TutorialManager mTManager = null;
    TutorialPage mTPage = null;

    GameObject mMailCountRound = null;
    #endregion

    #region public

    public PageBottomHeroMenu() {}
    #endregion

    #region Mono

    /// <summary>
    /// Captured in Awake as the list's unslid local position; Init_Position snaps the list back to
    /// it.
    /// </summary>
    private Vector3 Init_Bottom_Position = Vector3.zero;
    void Awake()
    {
        // 하단배너 설정
        Text_Mail_Num = FindComponent<tk2dTextMesh>("Text_Mail_Num");

        Obj_MenuList = FindComponent<GameObject>("02_MenuList_Controller");
        Layer_TouchArea = FindComponent<GameObject>("03_Scroll_TouchArea");

        City_Effect = Util.FindComponent<tk2dSprite>(gameObject, "Town_Effect", false);
        City_Effect_FadeSprite = FindComponent<FadeSprite>("Town_Effect");

        mIsPressed = false; // 마우스를 누르고 있는지 판단하는 것
        mPossibleMovingDirect = false;
        Init_Bottom_Position = Obj_MenuList.transform.localPosition;

        if(mMailCountRound == null)
        {
            mMailCountRound = FindComponent<GameObject>("01_Sprite_Ally_Guide");
        }
        CityIcon = FindComponent<tk2dSprite>("02_MenuIcon_Town_L");
        MapIcon = FindComponent<tk2dSprite>("03_MenuIcon_Map_L");
        AutionIcon = FindComponent<tk2dSprite>("04_MenuIcon_Auction_L");
        LevelGateIcon = FindComponent<tk2dSprite>("10_MenuIcon_LevelGate_L");

        // Both tutorial components are read from the same scene object. GetComponent is called
        // directly on the result of GameObject.Find, so Awake needs an object with this name to be
        // present.
        mTManager = GameObject.Find("TutorialManager").GetComponent<TutorialManager>();
        mTPage = GameObject.Find("TutorialManager").GetComponent<TutorialPage>();
        
    }

    void Start()
    {
        mMainCamera = Camera.mainCamera;
    }

    private void InitTouchArea()
    {
        if (null != Layer_TouchArea)
        {
            Vector3 pos = Layer_TouchArea.transform.localPosition;
            Vector3 scale = Layer_TouchArea.transform.localScale;

            // The layer's centre and scale are turned into a bottom-left corner and size through
            // the page's conversion helpers, offset by the 320 and 480 values. Example: a layer at
            // x 0 with scale 640 gives a left edge of POSX(POS_ZERO_X - 640).
            mTouchArea = new Rect(
                POSX(POS_ZERO_X+pos.x - scale.x / 2f - 320f), 
                POSY(POS_ZERO_Y+pos.y - scale.y / 2f - 480f), 
                WIDTH(scale.x),
                HEIGHT(scale.y));
            // Destroying the placeholder and nulling the field makes this conversion run only
            // once; later willAppear calls skip it.
            Destroy(Layer_TouchArea);

            mTouchLocalSize = scale;
            Layer_TouchArea = null;
        }
    }

    //////////////////////////////////////////////////////////////////////////////////////

    public override void willAppear()
    {
        // The highlight is hidden first, and Check_City_Effect then decides whether to show it
        // again. After the tutorial, Checklevel is called with the fixed value 70 rather than the
        // hero's level, unlike LockLevelButton.
        City_Effect.gameObject.SetActiveRecursively(false);
        InitTouchArea();
        Check_City_Effect();

        // While the tutorial is running, LockLevelButton registers the icons and applies the real
        // hero level, and the post-tutorial block below is skipped.
        if(!mTManager.mIsTutorialEnd)
        {
            LockLevelButton();
            return;
        }

        // 하단 아이스 딕셔너리 초기화
        if (!mTPage.mBottomLoaded)
        {
            // Dictionary.Add throws on a duplicate key, so mBottomLoaded guards this block.
            // LockLevelButton shares the same flag, so the icons are added only once, whichever
            // path runs first. The map icon's sprite collection is saved as the tutorial page's
            // original.
            mTPage.mBottomIcons.Add("PageMap", MapIcon);
            mTPage.mBottomIcons.Add("PageAuction", AutionIcon);
            mTPage.mBottomIcons.Add("PageLevelGate", LevelGateIcon);
            mTPage.mBottomIcons.Add("PageQuestCity", CityIcon);
            mTPage.mBottomLoaded = true;
            mTPage.mOriginalBottomCollection = MapIcon.Collection;
        }

        // 버튼 레벨제한
        mTPage.Checklevel(70);
    }

    /// <summary>
    /// A gesture runs press → hold → release. It starts only on a press inside mTouchArea, and it
    /// is evaluated once, on the release frame.
    /// </summary>
    void Update ()
    {
        if (mIsPressed)
        {
            if (Input.GetMouseButton(0))
            {
                Vector3 touchPos = mMainCamera.ScreenToWorldPoint(Input.mousePosition);
                if (mTouchArea.Contains(touchPos))
                {
                    // Updated only while the pointer is inside the area, so dragging out of it
                    // freezes the last inside value.
                    mDeltaPos = touchPos - mTouchOldPos;
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                mOverTime = Util.TimeStamp(0);
                mIsPressed = false;

                // The release must come within 2 units of Util.TimeStamp(0) after the press;
                // slower drags do not slide the list.
                if (mOverTime - mPrevTime < 2)
                {
                    // Example: a press at x 100 released at x 120 gives a delta of 20. With the
                    // list already slid (flag true) and no tween running, this slides it back by
                    // +515.
                    if (mDeltaPos.x >= 15.0f && mControlMoving == false && mPossibleMovingDirect == true)
                    {
                        MoeveRight_MenuList_Left();
                    }
                    else if (mDeltaPos.x <= -15.0f && mControlMoving == false && mPossibleMovingDirect == false)
                    {
                        // A leftward swipe of at least 15 is accepted only while the list is in
                        // its initial position (flag false).
                        MoeveRight_MenuList_Right();
                    }
                }
            }
        }
        else if (Input.GetMouseButtonDown(0))
        {
            mPrevTime = Util.TimeStamp(0);

            {
                Vector3 touchPos = mMainCamera.ScreenToWorldPoint(Input.mousePosition);
                if (mTouchArea.Contains(touchPos))
                {
                    mTouchOldPos = touchPos;
                    mIsPressed = true;
                }
            }
        }
    }
    #endregion

    #region utility

    //------------------------------------------------------------------------
    // 사용자정의 함수들
    //------------------------------------------------------------------------

    private void MoveToCity()
    {
        // Ignored while the menu list is sliding, the same as MoveToPage.
        if (mControlMoving) return;
        SoundManager.Play("button_Touch", 0f);

        // 튜토리얼
        if (HeroData.select_int("city_quest_state") == 0)
        {
            // A city_quest_state of 0 sends the player to the city quest page instead of the city,
            // and skips the sub-panel closing below.
            gm.MoveToPage("PageQuestCity", 0.25f);
            return;
        }


        // Closes whichever city sub-panel PageCity reports as open, if that panel object exists.
        // Any other state closes nothing.
        switch (PageCity.PageState)
        {
            case "CityHall":
                if (null != PageCity.cityHall)
                {
                    PageCity.cityHall.close();
                }
                break;

            case "CityConstruction":
                if (null != PageCity.cityConstruction)
                {
                    PageCity.cityConstruction.close();
                }
                break;

            case "WizardTower":
                if (null != PageCity.wizardTower)
                {
                    PageCity.wizardTower.close();

                }
                break;
        }
        
        // Clears the global button lock before changing page.
        gm.isLockAllButtons = false;
        
        gm.MoveToPage("PageCity", 0.25f);
    }

    /// <summary>
    /// Returns false without navigating while a slide is running; MoveToOption relies on this
    /// result.
    /// </summary>
    private bool MoveToPage(string pageName, bool isSound = true)
    {
        if (mControlMoving) return false;
        if (isSound) SoundManager.Play("button_Touch", 0f);
        gm.MoveToPage(pageName, 0.25f);
        return true;
    }

    //------------------------------------------------------------------------

    private void MoveToHeroLobby()
    {
        // The level gate applies only during the tutorial. Once it has ended, this handler
        // navigates at any level.
        if (!mTManager.mIsTutorialEnd && HeroData.select_int("level") < 2)
        {
            GMPop.Get("PopAlert").content = "2级开放.";
            gm.ShowAlert(null);
            return;
        }

        MoveToPage("PageHeroLobby");
    }

    private void MaveToMap()
    {
        // If the city page is already open, the handler lets it handle the move instead of opening
        // the map page.
        PageCity pageCity = GMPage.Get("PageCity", false) as PageCity;
        if (pageCity != null && pageCity.IsOpenedPageCity)
        {
            pageCity.Touch_MoveCity();
            return;
        }

        if (mTManager.mIsTutorialEnd)
            MoveToPage("PageMap");
        else
        {
            // During the tutorial, the map opens only after the city quest state has left 0;
            // otherwise an alert is shown.
            if (HeroData.select_int("city_quest_state") == 0)
            {
                GMPop.Get("PopAlert").content = "尚未拥有城池。";
                gm.ShowAlert(null);
                return;
            }
            else
            {
                MoveToPage("PageMap");
            }
        }
    }

    private void MoveToAuction()
    {
        MoveToPage("PageAuction");
    }

    private void MoveToPost()
    {
        MoveToPage("PagePostList");
    }

    private void MoveToAlliance()
    {
        if (!mTManager.mIsTutorialEnd && HeroData.select_int("level") < 2)
        {
            GMPop.Get("PopAlert").content = "尚未达到进入等级.";
            gm.ShowAlert(null);
            return;
        }

        MoveToPage("PageAlliance");
    }

    private void MoveToRank()
    {
        if (!mTManager.mIsTutorialEnd && HeroData.select_int("level") < 2)
        {
            GMPop.Get("PopAlert").content = "尚未达到进入等级.";
            gm.ShowAlert(null);
            return;
        }
        
        MoveToPage("PageRank");
    }

    private void MoveToLevelGate()
    {
        MoveToPage("PageLevelGate");
    }

    private void MoveToHelp()
    {
        if (!mTManager.mIsTutorialEnd && HeroData.select_int("level") < 2)
        {
            GMPop.Get("PopAlert").content = "尚未达到进入等级.";
            gm.ShowAlert(null);
            return;
        }
        
        MoveToPage("PageHelp", false);
    }

    private void MoveToOption()
    {
        if (!mTManager.mIsTutorialEnd && HeroData.select_int("level") < 2)
        {
            GMPop.Get("PopAlert").content = "尚未达到进入等级.";
            gm.ShowAlert(null);
            return;
        }

        bool flag = MoveToPage("PageOption");

        if (flag)
        {
            // The alarm request flag is cleared only when the move to the options page actually
            // happened.
            URLRequest.SharedRequest.IsRunAlarmRequest = false;
        }
    }

    private void MoeveRight_MenuList_Right()
    {
        mControlMoving = true;
        mPossibleMovingDirect = true;
        // The global lock is released by Complete_Move_Layer when the tween finishes.
        gm.isLockAllButtons = true;

        // The move distance is scaled by WIDTH and eased over 0.3 seconds. iTween calls
        // Complete_Move_Layer by name on this gameObject, so that method's name must stay in step
        // with this string.
        iTween.MoveBy(Obj_MenuList, iTween.Hash("x", WIDTH(-515.0f), "easeType", "EaseOutQuad", "time", 0.3f, "oncomplete", "Complete_Move_Layer", "oncompletetarget", gameObject));
    }

    private void MoeveRight_MenuList_Left()
    {
        mControlMoving = true;
        mPossibleMovingDirect = false;
        gm.isLockAllButtons = true;

        iTween.MoveBy(Obj_MenuList, iTween.Hash("x", WIDTH(515.0f), "easeType", "EaseOutQuad", "time", 0.3f, "oncomplete", "Complete_Move_Layer", "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Tween completion callback for both slide directions. It reopens swipes and navigation and
    /// releases the global button lock.
    /// </summary>
    private void Complete_Move_Layer()
    {
        mControlMoving = false;
        gm.isLockAllButtons = false;
    }

    public void Init_Position()
    {
        // Snaps back only when the list is idle and in the slid position; a slide in progress is
        // left to finish.
        if (mControlMoving == false && mPossibleMovingDirect == true)
        {
            mPossibleMovingDirect = false;
            Obj_MenuList.transform.localPosition = Init_Bottom_Position;
        }
    }
    #endregion


    public override void updatePage()
    {
        // The count is compared as a string, so only the exact text "0" hides the badge and the
        // number.
        if (HeroData.select("mail_new_num").Equals("0")) 
        {
            Text_Mail_Num.gameObject.SetActive(false);
			mMailCountRound.SetActive(false);
        }
        else
        {
			mMailCountRound.SetActive(true);
            Text_Mail_Num.gameObject.SetActive(true);
            Util.Text(Text_Mail_Num, HeroData.select("mail_new_num"));
        }

        Check_City_Effect();
    }

    private void Check_City_Effect()
    {
        // Example: at level 7 with city_quest_state 0 and no fade running, the highlight is shown
        // and the fade starts. Dropping below level 7, or a state other than 0, stops a running
        // fade and hides the highlight.
        if (HeroData.select_int("level") >= 7 &&
            HeroData.select_int("city_quest_state") == 0 &&
            !IsContinueFadeInOut_CityTab)
        {
            City_Effect.gameObject.SetActiveRecursively(true);
            IsContinueFadeInOut_CityTab = City_Effect_FadeSprite.StartFadeEvent(IsContinueFadeInOut_CityTab, 1f);
        }
        else if (HeroData.select_int("level") < 7 || HeroData.select_int("city_quest_state") != 0)
        {
            if (IsContinueFadeInOut_CityTab)
            {
                IsContinueFadeInOut_CityTab = City_Effect_FadeSprite.EndFadeInOut(IsContinueFadeInOut_CityTab);
                City_Effect.gameObject.SetActiveRecursively(false);
            }
        }
    }

    void LockLevelButton()
    {
        // Without the map icon nothing is registered, and the level check is skipped too.
        if (MapIcon == null) return;
        // 하단 아이스 딕셔너리 초기화
        if (!mTPage.mBottomLoaded)
        {
            mTPage.mBottomIcons.Add("PageMap", MapIcon);
            mTPage.mBottomIcons.Add("PageAuction", AutionIcon);
            mTPage.mBottomIcons.Add("PageLevelGate", LevelGateIcon);
            mTPage.mBottomIcons.Add("PageQuestCity", CityIcon);
            mTPage.mBottomLoaded = true;
            mTPage.mOriginalBottomCollection = MapIcon.Collection;
        }

        // 버튼 레벨제한
        int level = HeroData.select_int("level");
        // During the tutorial, the buttons are locked according to the hero's current level.
        mTPage.Checklevel(level);
    }


}
