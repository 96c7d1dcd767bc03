/*
 * Drives the hero lobby page: it fills the hero's name, rank, attack/defence, portrait, buff
 * counts and crystal reward text from HeroData, and switches the quest/revive and reward/countdown
 * button areas. Awake caches scene objects by name. willAppear reads fresh hero data on each show,
 * and appear starts shared services. Update ticks two countdown alarms that re-check their button
 * state when they reach zero. Buttons that need the server set severCommunication before posting,
 * and success_Recv_Data uses it to choose the follow-up. PopUp_disappear advances a popup-driven
 * tutorial sequence or, outside it, re-runs willAppear to refresh the page.
 */
using UnityEngine;
using System.Timers;
using System.Collections.Generic;

public class PageHeroLobby : PageManager
{
    /// <summary>
    /// Records which server request this page last sent so the shared success_Recv_Data callback
    /// knows what to do with the reply; it is reset to None after each handled reply.
    /// </summary>
    enum SeverCommunication{ None, Command_WarriorBlass, Command_GoReview, Command_GoDaily, Command_GoAchievement };
    /// <summary>
    /// Progress of the popup tutorial: Step_01 and Step_02 are the two announcement popups, and
    /// PopUp_disappear moves from one to the next.
    /// </summary>
    enum TutorialStep{ None, Step_01, Step_02, Step_03, };

    public GameObject targetPortrait;
    private tk2dSprite Sprite_Portrait;
    private UILabel Text_HeroName;
    private tk2dTextMesh Text_TotalRank;
    private tk2dTextMesh Text_AttackDef;
    private tk2dTextMesh Text_AllyBuffNum;
    private tk2dTextMesh Text_BuffNum;
    /// <summary>
    /// Cached attack and defence last written to Text_AttackDef, so the label is rebuilt only when
    /// either value changes. Both start at 0.
    /// </summary>
    private int mAttack_i;
    private int mDefence_i;
    private int mPosibleLevel;
    private int mCurrent_HeroLevel;

    private string m_HeroName;
    /// <summary>
    /// Cached race of the portrait last shown. It starts empty, so the first non-empty race always
    /// sets the sprite.
    /// </summary>
    private string mRace = string.Empty;
    private int mBuffNum = -1;

    private Tutorial tutorial;
    private GameObject m_QuestButton;
    private GameObject m_ReviveButton;
    private tk2dButton m_LockAll;
    /// <summary>
    /// Countdown for the revive wait. Its time is set by Check_ReviveHeoro, and Update polls it
    /// through ReviveTime.
    /// </summary>
    private Alarm reviveAlarm = new Alarm();
    private tk2dTextMesh m_Text_Revive_Time;
    /// <summary>
    /// Quest button position captured in willAppear. Initialization_TurorialSetting restores it
    /// after Popup_TutorialStep_03 moves the button.
    /// </summary>
    private Vector3 m_QuestButton_BasePotision;
    private FadeSprite m_QuestButton_FadeSprite;
    private tk2dSprite m_Button_OutLine;
    private PopAnnouncement_Small popAnnouncement_Small;

    private int m_AllyBuffCount;
    private tk2dTextMesh m_Text_CrystalRemainTime;
    private GameObject m_WarriorButtonArea_Compleate;
    private GameObject m_WarriorButtonArea_RemainTime;
    private tk2dTextMesh m_CrystalCount;
    private tk2dTextMesh m_CrystalCount2;
    private tk2dTextMesh m_CrystalText;
    private tk2dTextMesh m_Text_Warrior_Compleate;
    private tk2dSprite m_WarriorButton_OutLine;	 
    private FadeSprite m_WarriorButton_FadeSprite;
    /// <summary>
    /// Countdown for the crystal reward. Its time is set by Check_WarriorBlass, and Update polls it
    /// through WarriorBlassTime.
    /// </summary>
    private Alarm warriorBlass_Alarm = new Alarm();

    /// <summary>
    /// Cleared when the player declines the review prompt.
    /// </summary>
    private bool m_IsReviewPosible = true;
    /// <summary>
    /// Title chosen by Set_SetCrystalText and reused by both crystal popups, so it must be set
    /// before either popup is built.
    /// </summary>
    private string m_TextTitle = string.Empty;

    private GameObject Graphic_Effect;

    private tk2dSprite PartyIcon;
	private tk2dSprite ShopIcon;
	private tk2dSprite TempleIcon;
	private tk2dSprite InventoryIcon;
    private tk2dTextMesh Text_Store;
    private tk2dTextMesh Text_Party;

    private TutorialManager mTutorialManager;

    private TutorialPage mTPage;

    private SeverCommunication severCommunication;

    void Awake()
    {
        // Every lookup is by child object name, so renaming an object in the scene leaves the
        // matching field unresolved.
        Sprite_Portrait				= FindComponent<tk2dSprite>( "0101_HeroBack_PortraitPlane" );
        Text_HeroName               = FindComponent<UILabel>( "01_Text_HeroName" );
        Text_TotalRank              = FindComponent<tk2dTextMesh>( "02_Text_HeroRank" );
        Text_AttackDef              = FindComponent<tk2dTextMesh>( "03_Text_AttackDef" );
        Text_AllyBuffNum            = FindComponent<tk2dTextMesh>( "00_Text_AllianceBuffCount" );
        Text_BuffNum                = FindComponent<tk2dTextMesh>( "00_Text_buffHeroCount" );

        m_QuestButton               = FindComponent<GameObject>( "01_QuestButtonArea" );
        m_ReviveButton              = FindComponent<GameObject>( "08_ReviveButtonArea" );
        m_LockAll                   = FindComponent<tk2dButton>( "9999_LockAll" );
        // The outline sprite and its FadeSprite come from the same object "01_Button_OutLine".
        // Showing the outline and starting its fade work on one object.
        m_Button_OutLine            = FindComponent<tk2dSprite>( "01_Button_OutLine" );
        m_QuestButton_FadeSprite    = FindComponent<FadeSprite>( "01_Button_OutLine" );

        GameObject chattingBar 		= FindComponent<GameObject>( "0600_ChattingBar" );

        m_Text_Revive_Time = FindComponent<tk2dTextMesh>( "Text_Revive_Time" );

        //战士的祝福
        m_Text_CrystalRemainTime            = FindComponent<tk2dTextMesh>( "05_Text_CrystalRemainTime" );
        m_WarriorButtonArea_Compleate       = FindComponent<GameObject>( "06_WarriorButtonArea_Compleate" );
        m_WarriorButtonArea_RemainTime      = FindComponent<GameObject>( "07_WarriorButtonArea_RemainTime" );
        m_CrystalCount                      = FindComponent<tk2dTextMesh>( "02_CrystalCount" );
        m_CrystalCount2                     = FindComponent<tk2dTextMesh>( "022_CrystalCount" );
        m_CrystalText                       = FindComponent<tk2dTextMesh>( "Text_Warrior" );
        m_Text_Warrior_Compleate            = FindComponent<tk2dTextMesh>( "Text_Warrior_Compleate" );
        m_WarriorButton_OutLine             = FindComponent<tk2dSprite>( "03_Button_OutLine" );
        m_WarriorButton_FadeSprite          = FindComponent<FadeSprite>( "03_Button_OutLine" );

        Graphic_Effect						= FindComponent<GameObject>( "0800_PageGraphicEffect");
        // The effect starts hidden. Only MoveToGraphicEffect, called from appear, turns it back
        // on.
        Graphic_Effect.gameObject.SetActiveRecursively( false );

        PartyIcon 				= FindComponent<tk2dSprite>( "Meunicon_Party_L" );
        ShopIcon 				= FindComponent<tk2dSprite>( "Meunicon_Store_L" );
        TempleIcon 				= FindComponent<tk2dSprite>( "Meunicon_Temple_L" );
		InventoryIcon 			= FindComponent<tk2dSprite>( "Meunicon_Inventory_L" );
        Text_Store              = FindComponent<tk2dTextMesh>( "Text_Store" );
        Text_Party              = FindComponent<tk2dTextMesh>( "Text_Party" );

		if( mTutorialManager == null )
        {
            // Both tutorial components are fetched from a scene object named "TutorialManager". It
            // must exist before this page wakes, or the GetComponent call has no object to run on.
            mTutorialManager = GameObject.Find("TutorialManager").GetComponent<TutorialManager>();
        }

		if( mTPage == null )
        {
            mTPage = GameObject.Find("TutorialManager").GetComponent<TutorialPage>();
        }
		
        UnionSDKCallBackClz.GetInstance().enterGame();
    }

    void Update()
    {
        // Both countdowns tick every frame while the page is active.
        ReviveTime();
        WarriorBlassTime();
    }

    private void ReviveTime()
    {
        // Only when the alarm reports a change is the remaining time, taken from its setp value,
        // formatted into the revive label. When time reaches 0, Check_ReviveHeoro re-reads
        // revive_time and switches the button areas.
        if( reviveAlarm.update() )
        {
            string timer = reviveAlarm.setp.ToString();
            EventManager.Change_TextMesh( m_Text_Revive_Time , EventManager.Time_Display_All( int.Parse(timer) ));

            if( reviveAlarm.time == 0 )
            {
                Check_ReviveHeoro();
            }
        }
    }

    private void WarriorBlassTime()
    {
        if( warriorBlass_Alarm.update() )
        {
            string timer = warriorBlass_Alarm.setp.ToString();
            // Same pattern as ReviveTime, for the crystal reward countdown label. At 0,
            // Check_WarriorBlass decides whether the claim button appears.
            EventManager.Change_TextMesh( m_Text_CrystalRemainTime , EventManager.Time_Display_All( int.Parse(timer) ));

            if( warriorBlass_Alarm.time == 0 )
            {
                Check_WarriorBlass();
            }
        }
    }


    public override void appear()
    {
		// 发请求
		if( URLRequest.SharedRequest.IsRunAlarmRequest == false )
		{
			// Starts the shared alarm request cycle only if it is not already running, and sets
			// its timer to 0 when starting it.
			URLRequest.SharedRequest.IsRunAlarmRequest = true;
			URLRequest.SharedRequest.AlarmRequestTime = 0;
		}       

		MiniChat.Instance.ShowStart();
        // Runs after willAppear has disabled the effect, so only the HIGH setting turns it back
        // on.
        MoveToGraphicEffect();

        // Clearing the page stack makes the lobby the root of navigation.
        GM.mPageStack.Clear();

        PageTopHeroProperityInfo.IsAction = true;
        Text_HeroName.gameObject.SetActive( true );
    }

    void MoveToGraphicEffect()
    {
        // HIGH enables the renderer and the objects, and LOW disables them. Any other stored value
        // leaves the effect as Init_Graphic_Effect left it, which is hidden.
        if( PlayerPrefs.GetInt( PageOption.GRAPHIC_KEY ) == ((int)PageOption.GRAPHIC.HIGH) )
        {
            Graphic_Effect.renderer.enabled = true;
            Graphic_Effect.SetActiveRecursively( true );
        }
        else if( PlayerPrefs.GetInt( PageOption.GRAPHIC_KEY ) == ((int)PageOption.GRAPHIC.LOW) )
        {
            Graphic_Effect.SetActiveRecursively( false );
        }
    }

    void Init_Graphic_Effect()
    {
        Graphic_Effect.SetActiveRecursively( false );
        Graphic_Effect.renderer.enabled = false;
    }

    void MoveToHeroSummary()
    {
        SoundManager.Play( "button_Touch", 0 );
        gm.MoveToPage( "PageHeroSummary" );
    }

    void MoveToSkillBuffAlly()
    {
        SoundManager.Play( "button_Touch", 0 );

        // The ally buff page needs the hero name before it opens, so it is set on the page
        // instance from GMPage before navigating.
        string heroName = HeroData.select( "name" );
        PageSkillBuffAlly pSkillBuffAlly	= ( PageSkillBuffAlly )GMPage.Get( "PageSkillBuffAlly" );
        pSkillBuffAlly.HeroName			= heroName;

        gm.MoveToPage( "PageSkillBuffAlly" );
    }

    void MoveToSkillBuff()
    {
        SoundManager.Play( "button_Touch", 0 );
        gm.MoveToPage( "PageSkillBuff" );
    }

	void MoveToActivity()
	{
		SoundManager.Play( "button_Touch", 0 );
		gm.MoveToPage( "PageNotice" );
	}

    void MoveToEvent()
    {
        // Hands off to the SDK view directly. Unlike the other buttons, it plays no touch sound.
        UnionSDKCallBackClz.enterPortTestView();
    }

    void MoveToAchievement()
    {
        SoundManager.Play( "button_Touch", 0 );

        WWWForm www = Util.Post(
            "do", "achievement",
            "type", "all"
        );

        // The page change is deferred: success_Recv_Data opens PageAchievement only after the
        // server replies.
        gm.URL( www, URLRequest.PHP_ACHIEVEMENT );
        severCommunication = SeverCommunication.Command_GoAchievement;
    }

	void MoveToMission()
	{
        SoundManager.Play( "button_Touch", 0 );

        WWWForm www = Util.Post(
            "do", "mission"
        );

        // Like MoveToAchievement, this waits for the reply. success_Recv_Data then opens
        // PageDailyQuest.
        gm.URL( www, URLRequest.PHP_MISSION_DAY );
        severCommunication = SeverCommunication.Command_GoDaily;
	}

    void MoveToChat()
    {
        SoundManager.Play( "button_Touch", 0 );
        gm.MoveToPage( "PageChat" );
    }

    void MoveToTemple()
    {
        SoundManager.Play( "button_Touch", 0 );
        gm.MoveToPage( "PageTemple" );
    }

    void MoveToQuestZone()
    {
        // Puts the quest button back at its base position before leaving, undoing any move from
        // the tutorial.
        Initialization_TurorialSetting();

        SoundManager.Play( "button_Touch", 0 );
        gm.MoveToPage( "PageQuestZone" );
    }

    void MoveToInventory()
    {
        SoundManager.Play( "button_Touch", 0 );
        gm.MoveToPage( "PageInventory" );
    }

    void MoveToParty()
    {
        SoundManager.Play( "button_Touch", 0 );
        gm.MoveToPage( "PageParty" );
    }

    void MoveToShopList()
    {
        SoundManager.Play( "button_Touch", 0 );
        gm.MoveToPage( "PageShopList" );
    }

    void PopLevelUp()
    {
        SoundManager.Play( "button_Touch", 0 );
        if( mTutorialManager.mIsTutorialEnd == true )
            gm.ShowPopUp( "PopLevelUp", false, null );
        else
        {
            int targetLevel = int.Parse( HeroData.select( "level" ) );
            gm.ShowPopUp( "PopLevelUp", false, null );
        }
    }

    public override void Post_Before_Appear()
    {
        // The combined refresh request is sent before the page appears, but only when PageAlliance
        // reports that it is time to post.
        if( PageAlliance.IsPostTime() == true )
        {
            WWWForm www = Util.Post(
                "request", "mupI:mybfI:h1:stPR:r2:e1"
            );

            gm.URL( www );
        }
    }

    public override void willAppear()
    {
        #region tutorial
        // The tutorial counts as finished when every character of the "tutorial" value except the
        // last is '1'. For example, "1110" checks only "111" and counts as finished, while "1011"
        // is unfinished. An empty or one-character value skips the loop and counts as finished.
        char[] temp = HeroData.select( "tutorial" ).ToCharArray();

        mTutorialManager.mIsTutorialEnd = true;
        for (int i = 0; i < ( temp.Length -1 ); ++i)
        {
            if ( temp[i] != '1')
            {
                mTutorialManager.mIsTutorialEnd = false;
                break;
            }
        }
        #endregion

        // The effect is disabled here and re-enabled in appear for the HIGH setting.
        // Check_WarriorBlass sets the reward area and its countdown from the current data.
        Init_Graphic_Effect();
        Check_WarriorBlass();

        tutorialStep = TutorialStep.None;
        // Clears any tutorial state and the full-screen lock that Popup_TutorialStep_03 may have
        // turned on earlier.
        m_LockAll.gameObject.SetActiveRecursively( false );

        // 画面 角色信息
        m_QuestButton_BasePotision = m_QuestButton.transform.localPosition;
        m_Button_OutLine.gameObject.SetActiveRecursively( false );

        m_HeroName          = HeroData.select( "name" );
        string race			        = HeroData.select( "race" );
        string total_rank			= HeroData.select( "total_rank" );
        int attack			        		= HeroData.select_int( "attack_sum" );
        int defence             				= HeroData.select_int( "defence" );

        // 主角名称和头衔
        if( !Text_HeroName.text.Equals(m_HeroName) )
        {
            // The label is written and committed only when the name changed.
            Text_HeroName.text = m_HeroName;
            Text_HeroName.Commit();
        }
        
        if( !Text_TotalRank.text.Equals(total_rank) )
        {
            Text_TotalRank.text = Util.SB( "排行 ", total_rank );
            Text_TotalRank.Commit();
        }

        // 更新攻击防御，任一有变化时才更新
        if( mAttack_i != attack || mDefence_i != defence )
        {
            // Caches the new pair so the next show skips the rebuild if nothing changed.
            mAttack_i = attack;
			mDefence_i = defence;
            Text_AttackDef.text = Util.SB( "攻 ", attack.ToString(), " / ", "防 ", defence.ToString());
            Text_AttackDef.Commit();
        }

        // 换图
        if( !mRace.Equals( race ) ) 
        {
            mRace = race;
            string portrait = null;
            // The literal "光辉" selects the white-male portrait; any other race, including empty,
            // gets the black-female one.
            if( race.Equals( "光辉" ) ) 
            {
                portrait = "01_Meunimage_Whitemale";
            } 
            else 
            {
                portrait = "01_Meunimage_Blackfemale";
            }
            Sprite_Portrait.spriteId = Sprite_Portrait.GetSpriteIdByName( portrait );
        }


        // Both buff counters read m_HeroName, so they must run after it is set above.
        Set_AllyBuffCount();
        Set_HeroBuffCount();
        // Check_ReviveHeoro sets the revive countdown, and Check_PlayerReview may open the review
        // popup.
        Check_ReviveHeoro();
        Check_PlayerReview();

        // Sets m_TextTitle, which the crystal popups use later.
        Set_SetCrystalText();

        MiniChat.Instance.ShowReady(false);
        SoundManager.Play( "Hero_View", 0 );


        // Both crystal count labels show the same "X n" text.
        string crystal = Util.SB( "X ", HeroData.select_int( "crystal_reward_num").ToString() );
        m_CrystalCount.text = crystal;
        m_CrystalCount2.text = crystal;

        // During the tutorial, LockLevelButton shows a lock icon for each menu below its minimum
        // level from mTPage.LockPage, and UnLockLevelButton hides those at or above it. After the
        // tutorial, UUnLockLevelButton runs instead.
        if( mTutorialManager.mIsTutorialEnd == false )
        {
            LockLevelButton();
            UnLockLevelButton();
        }
        else
        {
            UUnLockLevelButton();
        }
	}


    void Set_SetCrystalText()
    {
        int heroCount = HeroData.select_int("ally_num");

        // The title depends only on ally_num. 19 or more picks the first title string, and 18 or
        // fewer picks the second.
        m_TextTitle = heroCount >= 19 ? "同盟的祝福" : "战士的祝福";

        EventManager.Change_TextMesh( m_CrystalText, m_TextTitle );
	    EventManager.Change_TextMesh( m_Text_Warrior_Compleate, m_TextTitle );
    }

    void Check_PlayerReview()
    {
        mCurrent_HeroLevel  = HeroData.select_int( "level" );
        // A stored value of 0, which is also what an unset key returns, falls back to level 5. For
        // example, a level 7 hero who declines gets ReviewPosibleLevel 12 from
        // delegate_ReviewCancle and is asked again at level 12 if is_review is still 0.
        mPosibleLevel = (PlayerPrefs.GetInt("ReviewPosibleLevel") != 0) ? PlayerPrefs.GetInt("ReviewPosibleLevel") : 5;

        if( mCurrent_HeroLevel >= mPosibleLevel && HeroData.select_int( "is_review" ) == 0 )
        {
            Check_WritingReview();
        }
    }

    void Check_WarriorBlass()
    {
        float temptime = HeroData.select_time( "crystal_reward_time", true );

        //time 0이면 버튼 활성화, 카운트다운 비활성화
        if( temptime == 0 )
        {
            // A zero remaining time means the reward can be claimed. The claim area is shown and
            // the countdown area hidden.
            m_WarriorButtonArea_Compleate.SetActiveRecursively(true);
            m_WarriorButtonArea_RemainTime.SetActiveRecursively(false);

            // For a level 1 hero whose is_tutorial is 0, the claim button stays without its
            // outline or fade. Otherwise the outline is shown and starts fading to draw attention.
            if( int.Parse( HeroData.select("level") ) == 1 && HeroData.select_int( "is_tutorial" ) == 0 )
            {
                m_WarriorButton_OutLine.gameObject.SetActiveRecursively(false);
                m_WarriorButton_FadeSprite.StartFadeEvent( false, 1f );
            }
            else
            {
                m_WarriorButton_OutLine.gameObject.SetActiveRecursively(true);
                m_WarriorButton_FadeSprite.StartFadeEvent( true, 1f );
            }
        }
        else
        {
            // While time remains, the countdown area is shown and the outline is turned off. The
            // alarm is loaded, and the label is set at once so it is correct before the first
            // Update tick.
            m_WarriorButtonArea_Compleate.SetActiveRecursively(false);
            m_WarriorButtonArea_RemainTime.SetActiveRecursively(true);
            m_WarriorButton_OutLine.gameObject.SetActiveRecursively(false);
            m_WarriorButton_FadeSprite.StartFadeEvent( false, 1f );

            warriorBlass_Alarm.time = temptime;
            EventManager.Change_TextMesh( m_Text_CrystalRemainTime , EventManager.Time_Display_All( (int)temptime ));
        }
    }


    void Check_ReviveHeoro()
    {
        float temptime = HeroData.select_time( "revive_time", true );

        // time 0이면 버튼 활성화, 카운트다운 비활성화
        if( temptime == 0 )
        {
            // With no revive wait, the quest button is available and the revive button is hidden.
            m_QuestButton.SetActiveRecursively(true);
            m_ReviveButton.SetActiveRecursively(false);
            m_Button_OutLine.gameObject.SetActiveRecursively(false);
        }
        else
        {
            // While a revive wait remains, the revive button replaces the quest button and the
            // countdown starts from the remaining seconds.
            m_QuestButton.SetActiveRecursively(false);
            m_ReviveButton.SetActiveRecursively(true);
            reviveAlarm.time = temptime;
            EventManager.Change_TextMesh( m_Text_Revive_Time , EventManager.Time_Display_All( (int)temptime ));
        }
    }

    void Pop_WarriorBlass_RemainTime()
    {       
        string blass_count = HeroData.select( "crystal_reward_num" );
        // Reads the "pr" table entries 3401–3403 and 5001–5004 by id only to place their values in
        // the popup text. They are not used in any calculation.
        string commonprice  =   TableData.select( "pr",     "3401", "value" );
        string reviveprice  =   TableData.select( "pr",     "3402", "value" );
        string resetprice   =   TableData.select( "pr",     "3403", "value" );

        string commonprice2  =   TableData.select( "pr",     "5001", "value" );
        string reviveprice2  =   TableData.select( "pr",     "5002", "value" );
        string resetprice2   =   TableData.select( "pr",     "5003", "value" );
        string max_access_time2 =   TableData.select( "pr",     "5004", "value" );

        int heroCount = HeroData.select_int("ally_num");

        // The static alignment and cancel-button flags on PopNormal are set before the popup is
        // shown, so they apply to this display.
        PopNormal.IsAlignementLeft = true;
        PopNormal pop		                    = (PopNormal)GMPop.Get( "PopNormal" );
        pop.title                               = m_TextTitle;
        string blass = HeroData.select_int( "crystal_reward_num" ).ToString();
        // The content shows the crystal reward count, the paired table values, and the current
        // ally count out of 19. It uses the title chosen by Set_SetCrystalText.
        pop.content                             = Util.StringBuild("您已获得战士祝福赠送的水晶 ",blass," 个\n\n",
                                                    "\n提示：同盟数量达到19人将获得大同盟的增益效果.", "\n\n大同盟效果如下：",
                                                    "\n[00D8FF]1. 冷却时间[-]\n        1 小时降至", max_access_time2, " 分",
                                                    "\n[00D8FF]2. 体力恢复最高费用[-]\n        ", commonprice, " 金币降至", commonprice2, " 金币",
                                                    "\n[00D8FF]3. 治疗复活最高费用[-]\n        ", reviveprice, " 金币降至", reviveprice2, " 金币",
                                                    "\n[00D8FF]4. 重置属性最高费用[-]\n        ", resetprice, " 金币降至", resetprice2, " 金币\n\n",
                                                    "[FFE400]当前大同盟状态 "+heroCount.ToString()+"/19[-]");

        pop.confirm                             =  "确认";

        PopNormal.IsRemoveCancelButton          = true;

        pop.SetBlueButton();
        gm.ShowPopUp( "PopNormal", false, null );
    }

     void Pop_Succeed_ReceiveCrystal()
    {
        // Runs after a successful claim reply, after Check_WarriorBlass has refreshed the button
        // state.
        SoundManager.SoundPlay_ByName("itemDrop_popUp");

        string blass_count = HeroData.select( "crystal_reward_num" );

        string commonprice  =   TableData.select( "pr",     "3401", "value" );
        string reviveprice  =   TableData.select( "pr",     "3402", "value" );
        string resetprice   =   TableData.select( "pr",     "3403", "value" );

        string commonprice2  =   TableData.select( "pr",     "5001", "value" );
        string reviveprice2  =   TableData.select( "pr",     "5002", "value" );
        string resetprice2   =   TableData.select( "pr",     "5003", "value" );
        string max_access_time2 =   TableData.select( "pr",     "5004", "value" );

        int heroCount = HeroData.select_int("ally_num");

        PopNormal.IsAlignementLeft = true;
        PopNormal pop		                    = (PopNormal)GMPop.Get( "PopNormal" );
        pop.title                               = m_TextTitle;
		string blass = HeroData.select_int( "crystal_reward_num" ).ToString();
        pop.content                             = Util.StringBuild("您已获得战士祝福赠送的水晶 ",blass," 个\n\n",
                                                    "\n提示：同盟数量达到19人将获得大同盟的增益效果.", "\n\n大同盟效果如下：",
                                                    "\n[00D8FF]1. 冷却时间[-]\n        1 小时降至", max_access_time2, " 分",
                                                    "\n[00D8FF]2. 体力恢复最高费用[-]\n        ", commonprice, " 金币降至", commonprice2, " 金币",
                                                    "\n[00D8FF]3. 治疗复活最高费用[-]\n        ", reviveprice, " 金币降至", reviveprice2, " 金币",
                                                    "\n[00D8FF]4. 重置属性最高费用[-]\n        ", resetprice, " 金币降至", resetprice2, " 金币\n\n",
                                                    "[FFE400]当前大同盟状态 "+heroCount.ToString()+"/19[-]");

        pop.confirm                             =  "确认";
        PopNormal.IsRemoveCancelButton          = true;

        pop.SetBlueButton();

        // Reports the claimed crystals to the purchase/analytics helper. blass_count comes from
        // the raw string, so int.Parse throws if the value is empty or not numeric.
        iOS_InAppPurchase.GetInstance().td_Get_Gold("战士的祝福", int.Parse(blass_count));

        gm.ShowPopUp( "PopNormal", false, null );
    }

    void Touch_WarriorBlass()
    {
        SoundManager.SoundPlay_ByName("button_Touch");
        // Claiming goes through the server. The result popup comes from success_Recv_Data.
        Request_WarriorBlass();
    }

    void Touch_ReviveButton()
    {
        SoundManager.SoundPlay_ByName("button_Touch");
        // Reviving is handled by the Pop_Revive popup. When that popup closes, PopUp_disappear
        // runs willAppear, which refreshes the revive state.
        gm.ShowPopUp( "Pop_Revive", false, null );
    }

    void Set_AllyBuffCount()
    {
        // Reset first so that repeated calls do not add up.
        m_AllyBuffCount = 0;

        // If the ally list is missing, the count stays 0, and the hero's own ally buff is not
        // checked either.
        List<string> ally_list	= HeroData.select_list( Util.SB("ally_list/",m_HeroName) );
        if( ally_list != null )
        {
            for( int i = 0; i < ally_list.Count; ++i )
            {
                //1. ally_list 가지고 있는 ally/buff/[한명만] 의 name 갯수확인
                if( ! string.IsNullOrEmpty ( HeroData.select( Util.SB("ally_buff/id/",ally_list[i], "/0" ) ) ) )
                {
                    // Counts an ally when the first entry of its ally buff id path is non-empty.
                    m_AllyBuffCount++;
                }
            }
            //2. 자기 ally/buff/[한명만]
            if( ! string.IsNullOrEmpty ( HeroData.select( Util.SB("ally_buff/id/",m_HeroName, "/0" ) ) ) )
            {   
                // The hero's own ally buff adds one more. For example, 3 allies with 2 buffed,
                // plus the hero's own buff, gives 3.
                m_AllyBuffCount++;
            }    
        }
        

        EventManager.Change_TextMesh( Text_AllyBuffNum , m_AllyBuffCount.ToString() );
    }

    void Set_HeroBuffCount()
    {
        int skill = 0;
        int MaxBuff = 24;

        // Starts from the stored buff_num.
        skill = HeroData.select_int( Util.SB("buff_num") );

        //ally_buff 배열에 있는 갯수 추가
        if( ! string.IsNullOrEmpty ( HeroData.select( Util.SB("ally_buff/id/",m_HeroName, "/0" ) ) ) )
        {   
            // Adds one if the hero has its own ally buff. For example, buff_num 4 with an own ally
            // buff shows 5.
            skill++;
        }

        EventManager.Change_TextMesh( Text_BuffNum , skill.ToString() );
    }


    void Check_WritingReview()
    {
        PopNormal pop	                    = (PopNormal)GMPop.Get( "PopNormal" );
        pop.title                           = "评分提示";
        pop.content                         = " 如果这款游戏你用得得心应手，麻烦给个好评,是对游戏制作组的最大支持.\n\n,是否需要现在评分?";
        pop.cancelLabel                     =  "稍后再说";
        pop.confirm                         =  "确认";
        // Confirm sends the review request. Cancel pushes the next prompt five levels ahead. Both
        // close the popup.
        pop.confirm_delegate 					    =  this.delegate_confirm;
        pop.cancel_delegate				    =  this.delegate_ReviewCancle;

        pop.SetBlueButton();
        gm.ShowPopUp( "PopNormal", false, null );

    }

 
    void delegate_confirm()
    {
        // The request is sent before the popup is hidden. The store link opens only after the
        // server replies, in success_Recv_Data.
        Command_GoReview();
        gm.HidePopUp( true, null );
    }

    void delegate_ReviewCancle()
    {
        // Stores the level at which to prompt again, so Check_PlayerReview waits until the hero
        // gains five more levels.
        PlayerPrefs.SetInt( "ReviewPosibleLevel" , mCurrent_HeroLevel + 5 );
        m_IsReviewPosible = false;
        gm.HidePopUp( true, null );
    }

    private void Check_TutorialStart()
    {
        // The tutorial start applies only to a level 1 hero whose is_tutorial is 0.
        int level = int.Parse( HeroData.select( "level" ) );
        if( level == 1 && HeroData.select_int( "is_tutorial" ) == 0 )
        {
            Popup_Tutorial_Start();
        }
    }


    /////////////////////////////////////////////////////////////////////////// 서버 접속 영역
    void Request_WarriorBlass()
    {
        // Asks the server for the crystal reward. "r2" in the request value is also sent by
        // Command_GoReview and Post_Before_Appear.
        WWWForm www = Util.Post(
            "do", "hero",
            "cmd", "getC",
            "request", "r2"
        );
        gm.URL( www );
        // Set after the request so the reply is routed to the crystal-claim handling.
        severCommunication = SeverCommunication.Command_WarriorBlass;

    }

    void Command_GoReview()
    {
        WWWForm www = Util.Post(
            "do", "hero",
            "cmd", "review",
            "request", "r2:e1"
        );

        gm.URL( www );
        severCommunication = SeverCommunication.Command_GoReview;
    }
    ///////////////////////////////////////////////////////////////////////////


    // 튜토리얼 영역
    private TutorialStep tutorialStep;

    void Popup_Tutorial_Start()
    {
        // Each tutorial popup sets tutorialStep first, because PopUp_disappear reads it when the
        // popup closes to decide what to show next.
        tutorialStep = TutorialStep.Step_01;

        popAnnouncement_Small = ( PopAnnouncement_Small )GMPop.Get( "PopAnnouncement_Small" );
        popAnnouncement_Small.m_Text_Title = "教程";
        popAnnouncement_Small.m_Text_Contents = "欢迎来到《皇家骑士团》！征战属于自己的天下吧！";
        gm.ShowPopUp( "PopAnnouncement_Small", false, null );
    }

    void Popup_TutorialStep_02()
    {
        tutorialStep = TutorialStep.Step_02;
        // Closes the first announcement before reusing the same popup instance with new text.
        popAnnouncement_Small.close();

        popAnnouncement_Small.m_Text_Title = "教程";
        popAnnouncement_Small.m_Text_Contents = "首先移动到征程区域. 请触摸\"征程\"按钮.";
        gm.ShowPopUp( "PopAnnouncement_Small", false, null );

    }

    void Popup_TutorialStep_03()
    {
        // Moves the quest button to a fixed position and highlights it. The full-screen LockAll is
        // enabled, and Initialization_TurorialSetting moves the button back.
        m_QuestButton.transform.localPosition = new Vector3( 160.5f, -53f, -360f );
        m_Button_OutLine.gameObject.SetActiveRecursively(true);
        m_QuestButton_FadeSprite.StartFadeEvent( true, 1f );
        m_LockAll.gameObject.SetActiveRecursively( true );
    }

    void Initialization_TurorialSetting()
    {
        // Restores the position captured in willAppear.
        m_QuestButton.transform.localPosition = m_QuestButton_BasePotision;
    }


    public override void disappear()
    {
        // Leaving the page restores the quest button, hides the effect and ends the mini chat.
        // This undoes what appear and the tutorial turned on.
        StatusData.IsTryPostTrue( "PageHeroLobby" );
        Initialization_TurorialSetting();
        Init_Graphic_Effect();

		MiniChat.Instance.ShowEnd();
    }

    void updateColor(Color newValue)
    {
        m_Button_OutLine.color = newValue;
    }

    public override void PopUp_disappear()
    {
        //튜토리얼 팝업이 종료된후 바로 체크한다..
        switch(tutorialStep)
        {
            case TutorialStep.Step_01:
                Popup_TutorialStep_02();
                break;

            case TutorialStep.Step_02:
                Popup_TutorialStep_03();
                tutorialStep = TutorialStep.None;
                break;

            default:
            {
                willAppear();
            }
            break;
        }
    }

    public override void success_Recv_Data()
    {
        // Handles the reply for whichever request this page sent last.
        switch( severCommunication  )
        {
            case SeverCommunication.Command_WarriorBlass:                
                {
                    // Refreshes the reward button from the new reward time before showing the
                    // success popup.
                    Check_WarriorBlass();
                    Pop_Succeed_ReceiveCrystal();
                }                
                break;

            case SeverCommunication.Command_GoReview:
                {
                    // Opens the URL supplied by the purchase helper, then calls
                    // gm.Go_Store(false).
                    Application.OpenURL( iOS_InAppPurchase.GetInstance().get_UpdateURL() );
                    gm.Go_Store( false );
                }                
                break;

            case SeverCommunication.Command_GoDaily:
                {
                    gm.MoveToPage( "PageDailyQuest" );
                } 
                break;

            case SeverCommunication.Command_GoAchievement:
            {
                 gm.MoveToPage( "PageAchievement" );

            }break;
        }
        // Cleared so that a later reply does not repeat a handled action.
        severCommunication = SeverCommunication.None;
    }

    //레벨에 따른 스테이지 오픈
    void LockLevelButton()
    {
        // Only PartyIcon is checked; the other icons and labels are used without a check.
        if( PartyIcon == null )
            return;

        int Level = HeroData.select_int( "level" );

        int MIN_LEVEL = 0;
        // TryGetValue writes 0 to MIN_LEVEL when the key is absent, so a page missing from
        // LockPage never shows its lock icon. For example, level 3 against a minimum of 5 shows
        // the party lock, while level 5 hides it.
        mTPage.LockPage.TryGetValue("PageParty", out MIN_LEVEL);
        PartyIcon.gameObject.SetActiveRecursively( false );
        Text_Party.color = new Color32( 255, 255, 255, 255 );

        if( Level < MIN_LEVEL )
        {
            PartyIcon.gameObject.SetActiveRecursively( true );
            Text_Party.color = new Color32( 255, 255, 255, 255 );
        }

        // The same out variable is reused, and each lookup overwrites the previous page's minimum.
        mTPage.LockPage.TryGetValue("PageShopList", out MIN_LEVEL);
        ShopIcon.gameObject.SetActiveRecursively( false );
        Text_Store.color = new Color32( 255, 255, 255, 255 );

        if( Level < MIN_LEVEL )
        {
            ShopIcon.gameObject.SetActiveRecursively( true );
            Text_Store.color = new Color32( 255, 255, 255, 255 );
        }

        mTPage.LockPage.TryGetValue("PageTemple", out MIN_LEVEL);
        TempleIcon.gameObject.SetActiveRecursively( false );

        if( Level < MIN_LEVEL )
        {
            TempleIcon.gameObject.SetActiveRecursively( true );
        }

        mTPage.LockPage.TryGetValue("PageInventory", out MIN_LEVEL);
        InventoryIcon.gameObject.SetActiveRecursively( false );

        if( Level < MIN_LEVEL )
        {
            InventoryIcon.gameObject.SetActiveRecursively( true );
        }
    }

    void UnLockLevelButton()
    {
        if( PartyIcon == null )
            return;

        int Level = HeroData.select_int( "level" );

        int MIN_LEVEL = 0;
        mTPage.LockPage.TryGetValue("PageParty", out MIN_LEVEL);
        // A hero at or above the page's minimum has its lock icon hidden. Running this after
        // LockLevelButton leaves an icon visible only where the level is below that minimum.
        if( Level >= MIN_LEVEL)
        {
            PartyIcon.gameObject.SetActiveRecursively( false );
        }

        mTPage.LockPage.TryGetValue("PageShopList", out MIN_LEVEL);
        if( Level >= MIN_LEVEL)
        {
            ShopIcon.gameObject.SetActiveRecursively( false );
        }

        mTPage.LockPage.TryGetValue("PageTemple", out MIN_LEVEL);
        if( Level >= MIN_LEVEL)
        {
            TempleIcon.gameObject.SetActiveRecursively( false );
        }

        mTPage.LockPage.TryGetValue("PageInventory", out MIN_LEVEL);
        if( Level >= MIN_LEVEL)
        {
            InventoryIcon.gameObject.SetActiveRecursively( false );
        }
    }

    void UUnLockLevelButton()
    {
        if( PartyIcon == null )
            return;

        int Level = HeroData.select_int( "level" );

        // Runs only after the tutorial ends. It compares against a fixed 0 instead of a LockPage
        // lookup, so for any level of 0 or more all four lock icons are hidden.
        int MIN_LEVEL = 0;

        if( Level >= MIN_LEVEL)
        {
            PartyIcon.gameObject.SetActiveRecursively( false );
        }

        if( Level >= MIN_LEVEL)
        {
            ShopIcon.gameObject.SetActiveRecursively( false );
        }
        if( Level >= MIN_LEVEL)
        {
            TempleIcon.gameObject.SetActiveRecursively( false );
        }
        if( Level >= MIN_LEVEL)
        {
            InventoryIcon.gameObject.SetActiveRecursively( false );
        }
    }
}
