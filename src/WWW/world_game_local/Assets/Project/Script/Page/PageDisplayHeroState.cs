/*
 * Shows the hero's level, HP, EXP and HP-recovery countdown as text and sliced-sprite gauges, and
 * keeps HP rising while the page is open. updatePage pulls the values from HeroData, redraws the
 * gauges, plays change effects and starts or stops blinking on the bars. Update then drives two
 * timers, the regular heal timer (mHealTimer) and the shared static heal-over-time timer
 * (sDotTimer). Both end in update_hp_time, which recomputes HP, caps it at mMaxHp, redraws the HP
 * gauge and writes the value back to HeroData. Check_Dot_Heal has to run before sDotTimer does
 * anything useful, because it sets the interval, amount and counters that Update reads.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * 영웅의 상세 스테이터스(힘, 체력.. 등등)를
 * 보여주는 페이지
 */


public class PageDisplayHeroState : PageManager {
	/// <summary>
	/// Gauge widths passed to Util.GageX for a full and an empty bar; every gauge on this page uses
	/// the same pair.
	/// </summary>
	private readonly float FULL_GAGE_WIDTH = 385f;
	private readonly float EMPTY_GAGE_WIDTH = 16f;
    
    private tk2dTextMesh Text_Level;
    private tk2dTextMesh Text_Hp;
    private tk2dTextMesh Text_Exp;    
    private tk2dTextMesh Text_Gen;

    private tk2dSlicedSprite Sliced_HpGage;
    private tk2dSlicedSprite Sliced_HpGageGuess;
    private tk2dSlicedSprite Sliced_ExpGage;

	private FadeSprite Hp_Bar;
	private FadeSprite Exp_Bar;
    
    private GameObject BG_Deco;
    
    /// <summary>
    /// mPrevHp is the HP seen at the previous refresh; updatePage compares it with mNowHp for the
    /// big-hit splash, and 0 means there is no earlier reading yet.
    /// </summary>
    private int     mPrevHp;
    private int     mNowHp;
    private int     mMaxHp;

    /// <summary>
    /// EXP shown at the last updatePage, subtracted from the new value to get the EXP gain to
    /// animate.
    /// </summary>
    private ulong     mNowExp;
    
    private PopNormal mPopNormal;
    private Alarm     mHealTimer = new Alarm();
    private int mLastHeal_RemainTime = 0;
    
    /// <summary>
    /// True while that bar's blink effect runs; FadeSprite returns the new state, so the flag stays
    /// in step with the sprite.
    /// </summary>
    private bool IsContinueFadeInOut_HpBar;
	private bool IsContinueFadeInOut_ExpBar;

    /// <summary>
    /// Static, so shared by every instance: it stays false until the first updatePage finishes,
    /// which keeps the opening refresh from playing HP/EXP gain effects.
    /// </summary>
    public static bool IsAction = false;
    public static bool IsRequestHealTime = false;
    /// <summary>
    /// Heal-over-time state, seeded by Check_Dot_Heal and advanced in Update: sDotHPElapsTime
    /// counts seconds toward ticks, sDotHPRemainTime is the last remaining time read, and
    /// sDotHPNumPre is the number of ticks already applied.
    /// </summary>
    public static Alarm sDotTimer = new Alarm();
    public static int sDotHPNumPre = 0;
    public static float sDotHPElapsTime = 0;
    public static float sDotHPRemainTime;
    public static int sDotHPInterval = 0;
	public static int sDotHPAmount = 0;

	private Vector2 mGageDomy = new Vector2();
    
    /// <summary>
    /// Looked up in GMPop on first use and cached after that.
    /// </summary>
    private PopNormal popNormal
    {
        get
        {
            if (mPopNormal == null)
            {
                mPopNormal = (PopNormal)GMPop.Get("PopNormal");
            }
            
            return mPopNormal;
        }
    }

    private TutorialManager mTManager;

    /// <summary>
    /// Compares against max_hp read fresh from HeroData, not against the cached mMaxHp.
    /// </summary>
    public bool IsFull
    {
        get
        {
            if ( mNowHp == HeroData.select_int( "max_hp" ) ) {
                return true;
            }
            
            return false;
        }
    }

    
    /// <summary>
    /// Until the tutorial is finished, a hero below level 2 gets an alert instead of leaving the
    /// page. After the tutorial the level is not checked.
    /// </summary>
    private void MoveToBack()
    {
        if(mTManager.mIsTutorialEnd == false)
        {
            if(HeroData.select_int("level") < 2)
            {
                GMPop.Get("PopAlert").content = "尚未达到进入等级。";
                gm.ShowAlert( null );
                return;
            }            
        }
        
        gm.MoveToBack();
    }

    /// <summary>
    /// Uses the same tutorial and level gate as MoveToBack. When the temple page is not already
    /// current, it fills the shared PopNormal dialog and sets Delegate_MoveToTemple as the confirm
    /// action, so the move happens only after the player confirms.
    /// </summary>
    private void PopMoveToTemple()
    {
        if (mTManager.mIsTutorialEnd == false)
        {
            if (HeroData.select_int("level") < 2)
            {
                    GMPop.Get("PopAlert").content = "尚未达到进入等级。";
                gm.ShowAlert( null );
                return;
            }
        }

        if ( !gm.mNowPageName.Equals( "PageTemple" ) )
        {
            SoundManager.Play( "button_Touch" );
            popNormal.title = "寺院移动";
            popNormal.content = "移动至寺院?";
            popNormal.confirm = "寺院移动";
            popNormal.SetGreenButton();
            popNormal.confirm_delegate = Delegate_MoveToTemple;
            gm.NowPage.State = "PopNormal";
            gm.ShowPopUp("PopNormal");
        }
    }

    /// <summary>
    /// Mirrors PopMoveToTemple for the inventory page, with Delegate_MoveToInventory as the confirm
    /// action.
    /// </summary>
    private void PopMoveToInventory()
    {
        if (mTManager.mIsTutorialEnd == false)
        {
            if (HeroData.select_int("level") < 2)
            {
                GMPop.Get("PopAlert").content = "尚未达到进入等级。";
                gm.ShowAlert( null );
                return;
            }         
        }

        if ( !gm.mNowPageName.Equals( "PageInventory" ) )
        {
            SoundManager.Play( "button_Touch" );
            
                popNormal.title = "打开背包";
                popNormal.confirm = "背包";
                popNormal.SetGreenButton();
                popNormal.content = "移动至背包?";
                popNormal.confirm_delegate = Delegate_MoveToInventory;

            gm.NowPage.State = "PopNormal";
            gm.ShowPopUp("PopNormal");
        }
    }

    /// <summary>
    /// Confirm handlers close the popup first and then switch page with a 0.25 transition value.
    /// </summary>
    void Delegate_MoveToInventory()
    {
        gm.HidePopUp( true );
        
        gm.MoveToPage("PageInventory", 0.25f);
    }

    void Delegate_MoveToTemple()
    {
        gm.HidePopUp( true );
        
        gm.MoveToPage("PageTemple", 0.25f);
    }
    
    
    /// <summary>
    /// Binds the text meshes and gauges by child name and adds FadeSprite to both gauges. A scene
    /// object named TutorialManager must exist, or the GetComponent call on the null result throws.
    /// </summary>
    void Awake() 
    {
        Text_Level    = FindComponent<tk2dTextMesh>("HeroLevel");
        Text_Hp       = FindComponent<tk2dTextMesh>("Text_NowHpPara");
        Text_Exp      = FindComponent<tk2dTextMesh>("Text_NowExpPara");
        Text_Gen      = FindComponent<tk2dTextMesh>("Text_Recovery_Time");
        Sliced_HpGage = FindComponent<tk2dSlicedSprite>("HpGage");
        Sliced_ExpGage= FindComponent<tk2dSlicedSprite>("ExpGage");
        Sliced_HpGageGuess = FindComponent<tk2dSlicedSprite>("HpGageGuess");

		Hp_Bar = AddComponent<FadeSprite>( "HpGage" );
		Exp_Bar = AddComponent<FadeSprite>( "ExpGage" );
        
        BG_Deco       = FindComponent<GameObject>( "01_BackGround" );
        
        mTManager = GameObject.Find("TutorialManager").GetComponent<TutorialManager>();
    }


    /// <summary>
    /// Reads the hero's buff list, takes the skill kind from the second-to-last entry and the
    /// remaining time from the last buff's index. If that buff heals over time and more than one
    /// interval remains, it seeds the static tick state; otherwise sDotTimer.time is set to 0.
    /// Example: remaining 95 s with a 10 s interval gives sDotHPElapsTime = 95 % 10 - 1 = 4,
    /// sDotTimer.time = 85 and sDotHPInterval = 10.
    /// </summary>
    public static void Check_Dot_Heal( bool is_reset_num = true )
    {
        List<string> buff = HeroData.select_list( "buff" );
        if ( buff != null && buff.Count > 0 ) {
            string skill_kind = buff[buff.Count-2];  
            float interval = TableData.select_float( "skill_buff", skill_kind, "dot_interval" );
            if ( interval > 0 ) {
                // Index of the last buff's remaining time. With 6 list entries it is 6 / 2 - 1 =
                // 2.
                string rt_field_key = Util.SB(new string[]{"buff/remain_time/",(buff.Count / 2 - 1).ToString()});
                float remain_time = HeroData.select_time( rt_field_key );
                if ( remain_time > 0 && interval < remain_time ) {
                    // Stored so that Update can read the remaining time back through select_time
                    // and measure how much has passed.
                    HeroData.update( "dot_remain_time", remain_time.ToString() );
                    sDotHPElapsTime = (int)remain_time % (int)interval - 1;
                    sDotHPRemainTime = remain_time;
                    sDotTimer.time = remain_time - interval;
                    sDotHPNumPre = 0;
                    sDotHPAmount = TableData.select_int( "skill_buff", skill_kind, "recv_hp" );
                    sDotHPInterval = (int)interval;                   
                    
                    return;
                }
            } 
        }
        sDotTimer.time = 0;           
    }

    public override void willAppear()
    {
    }
    

    public bool IsHideDeco
    {
        set
        {
            BG_Deco.SetActiveRecursively( !value );
        }
    }


	/// <summary>
	/// Only one timer is serviced per frame. The heal-over-time branch runs only in frames where
	/// mHealTimer.update() returns false.
	/// </summary>
	void Update()
	{
		if ( mHealTimer.update() ) 
		{
			// When the regular countdown reaches zero, update_hp_time applies the heal and
			// restarts the timer. The gain plays as a floating HP effect, and mPrevHp is synced so
			// that updatePage does not count it as damage.
			if ( mHealTimer.time <= 0 ) {
                int prev_hp = mNowHp;
                update_hp_time();   
                if (mNowHp > prev_hp) {
                    ActionManager.playHp( mNowHp - prev_hp, Sliced_HpGage.transform.position ); 	        
                }
				mPrevHp = mNowHp;                
			} 
            Util.Text( Text_Gen, Util.SB(new string[]{"恢复:", mHealTimer.setp.ToString(), "秒"}) );
		}
        else if ( sDotTimer.update() ) {  
            float remain_time = HeroData.select_time( "dot_remain_time" );
            // Adds the drop in remaining time since the last read to the elapsed count, then turns
            // it into whole ticks. Example: with interval 10 and elapsed 4, six more seconds give
            // elapsed 10, num 1 and plus_num 1, so one tick of sDotHPAmount is healed.
            sDotHPElapsTime += sDotHPRemainTime - remain_time;
            sDotHPRemainTime = remain_time;
            int num = (int)(sDotHPElapsTime / sDotHPInterval);
            int plus_num = num - sDotHPNumPre;
            if ( plus_num > 0 ) {
                int prev_hp = mNowHp;
                update_hp_time( plus_num * sDotHPAmount );  
                if ( mNowHp > prev_hp ) {	
                    ActionManager.playHp( mNowHp - prev_hp, Sliced_HpGage.transform.position );
                }

                mPrevHp = mNowHp;
                // Recorded so that the same ticks are not healed again on a later frame.
                sDotHPNumPre = num;
                Debug.Log( "sDotHPNumPre = " + sDotHPNumPre + " , sDotHPRemainTime = " + sDotHPRemainTime + " ,  sDotHPElapsTime = " + sDotHPElapsTime);
            }
        }
	}


    /// <summary>
    /// Reads recv_hp_time, where zero or a negative value means one or more recovery intervals have
    /// passed. Example: remain_time -130, interval 60 and gen_hp 5 give 130 / 60 + 1 = 3 heals (+15
    /// HP) and a new countdown of 60 - 130 % 60 = 50, which is also saved to recv_hp_time. A
    /// positive value only restarts the countdown. Any dot_heal is then added, the total is capped
    /// at mMaxHp, and the gauge, the text and the stored hp are refreshed.
    /// </summary>
    private void update_hp_time( int dot_heal = 0 )
    {
        int remain_time = (int)HeroData.select_time( "recv_hp_time", false );
        int now_hp = mNowHp;
        if ( remain_time <= 0 ) {            
            // 회복 딜레이가 지난 후에 복구함
            int recov_interval = TableData.select_int( "pr","1101","value" );                        

            // 업데이트가 되지 않을 수가 있어서 
            // recevHP가 발동된시점을 뽑으려면 remain비율만큼
            // 지물시간에서 += 시켜줘서 저장해야..
            if ( recov_interval > 0 ) {
                remain_time *= -1;
                now_hp += ( remain_time / recov_interval + 1) * HeroData.select_int( "gen_hp" ); // 몫은 내림으로..
                
                mHealTimer.time = recov_interval - (remain_time % recov_interval);
                HeroData.update( "recv_hp_time", mHealTimer.time.ToString() );
            }
        }  
        else {
            mHealTimer.time = remain_time;
        }

        if ( dot_heal > 0 ) {
            now_hp += dot_heal;
        }

        if ( now_hp > mMaxHp ) {
            now_hp = mMaxHp;  
        }
        if ( mNowHp != now_hp ) {
            mNowHp = now_hp;
        }                 

        Util.GageX( Sliced_HpGage, ((float)now_hp/(float)mMaxHp), FULL_GAGE_WIDTH, EMPTY_GAGE_WIDTH);
        Util.Text( Text_Hp, Util.SB(new string[]{now_hp.ToString(), " / ", mMaxHp.ToString()}) );
        HeroData.update( "hp", now_hp.ToString() );		
    }
    

    /// <summary>
    /// Refreshes every displayed value from HeroData. The HP gauges are redrawn only when hp or
    /// max_hp changed since the last call, and in that case exp_diff holds the HP change used for
    /// the floating effect.
    /// </summary>
    public override void updatePage()
    {
        Util.Text( Text_Level, HeroData.select("level") );
        
        string hp      = HeroData.select("hp");
        string max_hp  = HeroData.select("max_hp");
        string exp     = HeroData.select("exp");
        string next_exp= HeroData.select("next_exp");
        string pre_exp= HeroData.select("pre_exp");
        ulong _exp = ulong.Parse( exp );
        ulong _nextExp = ulong.Parse( next_exp );
        string next_exp_string = string.Empty;
        string  exp_string= string.Empty;

        // Values of 100000 and above go through EventManager.Text_Edit_Digits with argument 3;
        // smaller values are shown as plain numbers.
        if ( _exp >= 100000 ) {
            exp_string = EventManager.Text_Edit_Digits( _exp, 3 );                    
        }
        else {
            exp_string = _exp.ToString();
        }
        if ( _nextExp >= 100000 ) {
            next_exp_string = EventManager.Text_Edit_Digits( _nextExp, 3 );                    
        }
        else {
            next_exp_string = _nextExp.ToString();
        }
        
        Util.Text( Text_Exp, Util.SB(new string[]{exp_string, " / ", next_exp_string}));
        
        int    _hp     = int.Parse(hp);
        int    _MaxHp  = int.Parse(max_hp);
        
        ulong    _nextExp_ulong  = ulong.Parse(next_exp);
		ulong _preExp_ulong = ulong.Parse( pre_exp );
        ulong _exp_ulong  = ulong.Parse(exp);
        
        int exp_diff = 0;
        //업데이트 된 경우
        if ( mNowHp != _hp || mMaxHp != _MaxHp ) {
            exp_diff = _hp - mNowHp;
            mNowHp = _hp;
            mMaxHp = _MaxHp;
            
            float gage_amount = (((float)_hp)/(float)_MaxHp);
            // At exactly zero HP both gauges are hidden instead of being drawn at the empty width.
            if (gage_amount == 0) {
                Sliced_HpGage.gameObject.SetActiveRecursively(false);
                Sliced_HpGageGuess.gameObject.SetActiveRecursively(false);
            }
            else {
                Sliced_HpGage.gameObject.SetActiveRecursively(true);                
                Sliced_HpGageGuess.gameObject.SetActiveRecursively(true);                
            }
            Util.GageX( Sliced_HpGage, gage_amount, FULL_GAGE_WIDTH, EMPTY_GAGE_WIDTH);
            Util.GageX( Sliced_HpGageGuess, gage_amount, FULL_GAGE_WIDTH, EMPTY_GAGE_WIDTH);
        }  
        update_hp_time();
        Util.Text( Text_Gen, Util.SB(new string[]{"恢复:", mHealTimer.setp.ToString(), "秒"}) );

        // The EXP gauge shows progress within the current level. Example: pre 100, next 300 and
        // exp 250 give (250 - 100) / (300 - 100) = 0.75.
        Util.GageX( Sliced_ExpGage, (float)(_exp_ulong-_preExp_ulong) / (float)(_nextExp_ulong-_preExp_ulong), FULL_GAGE_WIDTH, EMPTY_GAGE_WIDTH);
		
        // Skipped while IsAction is false, so the first values shown do not play as gains.
        if ( IsAction ) {
            if (exp_diff != 0) {
                ActionManager.playHp( exp_diff, Sliced_HpGage.transform.position );            
            }
            ulong exp_plus = _exp_ulong - mNowExp;
		    if (exp_plus != 0) {                                  
	            ActionManager.playExp( (int)exp_plus, Sliced_ExpGage.transform.position );
	        }
            // 체력감소량이 최대체력의 15%이상이면 스크린에 “푹” 하고 최대 체력의 위에서의 채력감소양만큼 배경에서 꾸물거림(단발성)
            int hp_minus_quant = ( ( mPrevHp == 0 ? 0 : mPrevHp - mNowHp ));
            // Example: with a max HP of 200 the splash threshold is 30, so dropping from 150 to
            // 110 (a loss of 40) plays it. A zero mPrevHp gives a loss of 0, so nothing plays
            // before an earlier reading exists.
            if ( hp_minus_quant >= ((float)_MaxHp*0.15f) ) {
                ActionManager.play( "00_Attack_Splash", new Vector3( 306.86f, Sliced_HpGage.transform.position.y, -40 ) );
            }
        }
		mPrevHp = mNowHp;
        mNowExp = _exp_ulong;
        IsAction = true;
		//익스 HP 섞어서 쓰면 안되
		float HpAmount = (100f * mNowHp / mMaxHp);
		float ExpAmount = (float)((100 * (double.Parse(exp) - double.Parse(pre_exp))) / (double.Parse(next_exp) - double.Parse(pre_exp)));
		
		if ( HpAmount >= 20 && HpAmount <= 100 && IsContinueFadeInOut_HpBar == true)
		{
			IsContinueFadeInOut_HpBar = Hp_Bar.EndFadeInOut( IsContinueFadeInOut_HpBar );
		}
		else if ( HpAmount >= 10 && HpAmount < 20 && IsContinueFadeInOut_HpBar == false )
		{
			IsContinueFadeInOut_HpBar = Hp_Bar.StartSliceFadeEvent( IsContinueFadeInOut_HpBar, 1 );
		}
		else if ( HpAmount > 0 && HpAmount < 10 && IsContinueFadeInOut_HpBar == false )
		{
			IsContinueFadeInOut_HpBar = Hp_Bar.StartSliceFadeEvent( IsContinueFadeInOut_HpBar, 0.3f );
		}
		
		// The EXP bar works the other way round: it blinks from 80% (value 1) and from 90% (value
		// 0.3), and stops below 80%. A bar that is already blinking keeps its first rate, because
		// the start branches require the flag to be false.
		if ( ExpAmount >= 0 && ExpAmount < 80 && IsContinueFadeInOut_ExpBar == true)
		{
			IsContinueFadeInOut_ExpBar = Exp_Bar.EndFadeInOut( IsContinueFadeInOut_ExpBar );
		}
		else if ( ExpAmount >= 80 && ExpAmount < 90 && IsContinueFadeInOut_ExpBar == false )
		{
			IsContinueFadeInOut_ExpBar = Exp_Bar.StartSliceFadeEvent( IsContinueFadeInOut_ExpBar, 1 );
		}
		else if ( ExpAmount >= 90 && ExpAmount < 100 && IsContinueFadeInOut_ExpBar == false )
		{
			IsContinueFadeInOut_ExpBar = Exp_Bar.StartSliceFadeEvent( IsContinueFadeInOut_ExpBar, 0.3f );
		}
    }
    
}
