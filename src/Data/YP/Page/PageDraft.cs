/*
 * Shows one army type's stats, costs and portrait for the current city, and tracks that army's
 * ongoing draft by counting it down every frame. willAppear and updatePage clear the cached draft
 * values, rebuild the stat list, reload the draft amount and durations from HeroData, refresh the
 * labels and portrait, and then set up the progress gauge. ArmyNumber and CurrentCityNumber must
 * be set before these run. Update drives the countdown through an Alarm seeded with the total
 * remaining draft time, and asks the server to complete the draft once the current unit reaches
 * 100%. Requests go out through gm.URL, and severCommunication records which one is pending so
 * success_Recv_Data can either open the instant-draft price popup or reload the page.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageDraft : PageManager
{
	/// <summary>
	/// Records which server request was sent last, so success_Recv_Data knows how to handle the
	/// reply. It is reset to None after every reply and whenever the page is rebuilt.
	/// </summary>
	private enum SeverCommunication
    {
        None,
        Command_ImmediatelyArmyPrice,
        Request_CompleteDraft
    }

    private float reduceBuild_Progression;
    private string m_BuildingBuildProgressTime = "0";
    /// <summary>
    /// Both widths are passed to Util.GageX together with 1 minus the draft progression.
    /// </summary>
    private float FULL_GAGE_WIDTH = 2f;
    private float EMPTY_GAGE_WIDTH = 21750f;
    
    /// <summary>
    /// Seconds left for the unit currently being drafted. It is derived from the alarm step modulo
    /// the per-unit duration.
    /// </summary>
    private float RemainTimeOfOne;
    /// <summary>
    /// Duration of drafting a single unit, read from the city's army_duration list.
    /// </summary>
    private float m_ArmyDraftingTimeOfOne;
    /// <summary>
    /// Total remaining draft time for every queued unit, read from army_duration_sums. It seeds
    /// m_DraftRemainTimeAlarm, and a value of zero hides the gauge.
    /// </summary>
    private float m_ArmyDraftingRemaimTime;
    /// <summary>
    /// Number of units still in the draft queue, kept as a string. Null means it has not been
    /// loaded yet, so Display_ReduceBuildTimer does nothing until Create_DraftInformation fills it.
    /// </summary>
    private string m_ArmyDraftingAmout;
    private string m_ArmyDraftingAmountAll;
    private string m_ArmyOptionContents;
    /// <summary>
    /// Army number in the server's numbering (1–6), built by TouchButton_ImmediatelyConscripted and
    /// handed to the instant-draft popup.
    /// </summary>
    private string m_ArmyNumber_Sever;
    private string m_ImagePath;
    
    private int m_ArmyNumber;
    private int m_CurrentCityNumber;
    /// <summary>
    /// Gold and mana costs after the city's price reduction. Update_Information writes them, and
    /// PopUpConscript reads them back with long.Parse, so they are only valid after a page refresh.
    /// </summary>
    public static string m_ArmyCost_Gold;
    public static string m_AmryCost_Mana;
    
    /// <summary>
    /// Counts down from m_ArmyDraftingRemaimTime. Its time and setp values drive the progress
    /// percentage and the per-unit countdown text.
    /// </summary>
    private Alarm m_DraftRemainTimeAlarm = new Alarm();
    /// <summary>
    /// Static cache of formatted stat text keyed by army number. It is shared by every PageDraft
    /// instance and never cleared in this class.
    /// </summary>
    public static Dictionary<string, string> DicContnent = new Dictionary<string, string>();
    
    private tk2dTextMesh m_Text_Name_Army;
    private tk2dTextMesh m_Text_Need_Population;
    private tk2dTextMesh m_Text_Type;
    private tk2dTextMesh m_Text_BattleArea;
    private tk2dTextMesh m_Text_CombatType;
    private tk2dTextMesh m_Text_Conscript_Time;
    private tk2dTextMesh m_Text_Need_Gold;
    private tk2dTextMesh m_Text_Need_Mana;
    private tk2dTextMesh m_Text_ArmyOption;
    
    private tk2dTextMesh m_Text_ArmyDrafting;
    private tk2dTextMesh m_Text_RemainDraftTime;
    private tk2dTextMesh m_Text_DraftProgressPercent;
    
    private GameObject m_Img_Illustration_Portrate;
    private tk2dSlicedSprite m_ProgressBar_Color_R;
    
    private List<string> m_ArmyOptionNameList;
    private List<string> m_ArmyOptionParameterList;
    
    private GameObject mLackLabel;
    
    private SeverCommunication severCommunication;

    /// <summary>
    /// While true, the progress text is pinned to 100.00% and the countdown stops. willAppear and
    /// disappear both clear it.
    /// </summary>
    public static bool IsImmadiatlyDraft;

    /// <summary>
    /// Selects the row in the army table and the slot in the city's drafting lists. Those lists are
    /// indexed by ArmyNumber-2 for armies 2–7 and by ArmyNumber-9 otherwise.
    /// </summary>
    public int ArmyNumber
    {
        get { return m_ArmyNumber; }
        set { m_ArmyNumber = value; }
    }
    
    public int CurrentCityNumber
    {
        get { return m_CurrentCityNumber; }
        set { m_CurrentCityNumber = value; }
    }
    
    #region 기본
    
    /// <summary>
    /// Hides the inherited hero and menu bars for this page and caches every text mesh, sprite and
    /// object it updates by child name. This must happen before willAppear uses those references.
    /// </summary>
    void Awake()
    {
        isShow_HeroState = false;       
        isShow_TopHeroProperity = false;
        isShow_BottomMenu = false;
        
        severCommunication = SeverCommunication.None;
        
        {
            m_Text_Name_Army        = FindComponent<tk2dTextMesh>("03_Text_Name_Army");
            m_Text_Need_Population  = FindComponent<tk2dTextMesh>("04_Text_Need_Population");
            m_Text_Type             = FindComponent<tk2dTextMesh>("05_Text_Type");
            m_Text_BattleArea       = FindComponent<tk2dTextMesh>("06_Text_BattleArea");
            m_Text_CombatType       = FindComponent<tk2dTextMesh>("07_Text_CombatType");
            m_Text_Conscript_Time   = FindComponent<tk2dTextMesh>("08_Text_Conscript_Time");
            m_Text_Need_Gold        = FindComponent<tk2dTextMesh>("10_Text_Need_Gold");
            m_Text_Need_Mana        = FindComponent<tk2dTextMesh>("12_Text_Need_Mana");
            m_Text_ArmyOption       = FindComponent<tk2dTextMesh>("00_Text_ArmyOption");

            m_Img_Illustration_Portrate     = FindComponent<GameObject>("02_Img_Illustration_Portrait");
            
            m_Text_ArmyDrafting             = FindComponent<tk2dTextMesh>("02_Text_ArmyDrafting");
            m_Text_RemainDraftTime          = FindComponent<tk2dTextMesh>("03_Text_RemainDraftTime");
            m_Text_DraftProgressPercent     = FindComponent<tk2dTextMesh>("09_Text_DraftProgressPercent");
            
            m_ProgressBar_Color_R           = FindComponent<tk2dSlicedSprite>("10_ProgressBar_Color_R"); 
            
            // The shortage label is looked up on this page's own object and starts hidden.
            // LackComplete hides it again after each animation.
            mLackLabel = Util.FindComponent<GameObject>(this.gameObject,"LackLabel");
            mLackLabel.SetActive(false);
        }
    }
    
    void Start()
    {
    }
    
    /// <summary>
    /// Runs the draft countdown every frame while the page is active.
    /// </summary>
    void Update()
    {
        Display_ReduceBuildTimer();
    }
    
    #endregion
    
    
    
    #region Build Progress
    
    /// <summary>
    /// Updates the progress percentage and gauge for the unit currently being drafted. It completes
    /// the draft once that unit's progression reaches 1.
    /// </summary>
    void Display_ReduceBuildTimer()
    {
        // During an instant draft the percentage is forced to 100.00%, and the alarm is neither
        // advanced nor checked.
        if( IsImmadiatlyDraft == true )
        {
            EventManager.Change_TextMesh( m_Text_DraftProgressPercent , "100.00%" );
            
            return;
        }
        
        // Nothing is shown until Create_DraftInformation has loaded an amount. With an amount of 0
        // the method also does nothing.
        if( string.IsNullOrEmpty( m_ArmyDraftingAmout ) == true ) return;
        
        if(int.Parse(m_ArmyDraftingAmout ) > 0)
        {
            ReduceDraftTime();

            // The time belonging to the other queued units is removed from the total, giving the
            // progress of the current unit. Example: with a per-unit time of 60, 3 units queued
            // and 150 seconds left, the result is (60 - (150 - 2*60)) / 60 = 0.5.
            float drafting_Progression = (m_ArmyDraftingTimeOfOne - (m_DraftRemainTimeAlarm.time - ( float.Parse(m_ArmyDraftingAmout) - 1 ) * m_ArmyDraftingTimeOfOne)) / m_ArmyDraftingTimeOfOne;

            EventManager.Change_TextMesh( m_Text_DraftProgressPercent , drafting_Progression.ToString("#0.00%") );
            
            // The gauge receives the remaining fraction, so it shrinks as the draft progresses.
            Util.GageX( m_ProgressBar_Color_R , 1 - drafting_Progression , FULL_GAGE_WIDTH , EMPTY_GAGE_WIDTH );

            // This check repeats on every frame while the value stays at or above 1. It keeps
            // repeating until a reply resets the data through updatePage.
            if(drafting_Progression >= 1)
            {
                Request_CompleteDraft();
            }
        }
    }

    /// <summary>
    /// Refreshes the per-unit countdown text only on frames where the alarm reports a change.
    /// </summary>
    void ReduceDraftTime()
    {
        if( m_DraftRemainTimeAlarm.update() == true )
        {        
            string setp = m_DraftRemainTimeAlarm.setp.ToString();

            // Reduces the total remaining time to the current unit's share. Example: with a step
            // of 150 and a per-unit time of 60, the result is 30 seconds.
            RemainTimeOfOne = float.Parse( setp ) % m_ArmyDraftingTimeOfOne;

            // An exact multiple leaves 0, which means a full unit is still left. For a step of 120
            // it shows 60 rather than 0.
            RemainTimeOfOne = RemainTimeOfOne == 0 ? m_ArmyDraftingTimeOfOne : RemainTimeOfOne;

            EventManager.Change_TextMesh( m_Text_RemainDraftTime , Util.StringBuild( "(" , EventManager.Time_Display_All( (int) ( RemainTimeOfOne ) ) , "  )" ) );
        }
    }
    
    /// <summary>
    /// Clears the loaded draft values. Create_DraftInformation only reloads fields that are null,
    /// "0" or zero, so this reset forces fresh data on each refresh.
    /// </summary>
    void Init_Data()
    {
        RemainTimeOfOne = 0.0f;
        reduceBuild_Progression = 0.0f;
        m_ArmyDraftingTimeOfOne = 0.0f;
        m_ArmyDraftingRemaimTime = 0.0f;
        
        m_ArmyDraftingAmout = null;
        m_ArmyDraftingAmountAll = null;
    }

    #endregion
    
    #region Request
    
    /// <summary>
    /// Asks the server for the city's data. The state is set so the reply triggers updatePage and
    /// reloads the draft values.
    /// </summary>
    void Request_CompleteDraft()
    {
        WWWForm form = Util.Post( "request", Util.StringBuild( "caI-" , m_CurrentCityNumber.ToString() ) );
        gm.URL(form);

        severCommunication = SeverCommunication.Request_CompleteDraft;
    }
    
    /// <summary>
    /// Requests the city data together with the army summary for the current city. This reply fills
    /// the army/summary list that Update_Information reads.
    /// </summary>
    void PostAppear()
    {
        WWWForm form = Util.Post( "request" , Util.StringBuild( "caI-" , m_CurrentCityNumber.ToString() , ":" , "armysummary1-" , m_CurrentCityNumber.ToString() ) );
        gm.URL( form );
    }
    
    /// <summary>
    /// Decides before showing the page whether fresh city and army data must be requested.
    /// </summary>
    public override void Post_Before_Appear()
    {
        string key = Util.SB( "army/summary/" , m_CurrentCityNumber.ToString() , "/_time" );

        // When no timestamp is stored for this city's army summary, the key is written with "30"
        // and the data is requested right away.
        if ( HeroData.select_time( key , true , false ) == 0.0f )
        {
            HeroData.update( key , "30" , false );

            PostAppear();
            return;
        }

        // Skips the request when this army has nothing in the draft queue. A missing list still
        // falls through to the request.
        List< string > ListInfoProperty = HeroData.select_list( Util.StringBuild( "city/army_drafting/" , m_CurrentCityNumber.ToString() ) , false );
        if( ListInfoProperty != null )
        {
            // Armies listed in PopConscript.WhitArmyNumber use the ArmyNumber-2 slot, and all
            // others use ArmyNumber-9, matching Create_DraftInformation.
            if( PopConscript.WhitArmyNumber.Contains( m_ArmyNumber.ToString() ) == true )
            {
                if( int.Parse( ListInfoProperty[ m_ArmyNumber - 2 ] ) == 0 ) return;
            }
            else
            {
                if( int.Parse( ListInfoProperty[ m_ArmyNumber - 9 ] ) == 0 ) return;
            }
        }
        
        PostAppear();
    }

    #endregion
  
    #region PopUp-Event
    
    /// <summary>
    /// Clears the instant-draft flag and rebuilds the page in dependency order. The stat text must
    /// exist before Update_Information shows it, and the draft values must be loaded before the
    /// gauge decides whether to appear.
    /// </summary>
    public override void willAppear()
    {
    	IsImmadiatlyDraft = false;
        Init_Data();
        Create_ArmyOptionList();
        Create_DraftInformation();

        Update_Information();
        Change_Portrate();

        // Must run after Create_DraftInformation, because the choice to show or hide the gauge
        // depends on m_ArmyDraftingRemaimTime.
        Set_DisplayUIGageBar();

        severCommunication = SeverCommunication.None;

        mLackLabel.SetActive(false);
    }
    
    /// <summary>
    /// Releases the portrait texture and unloads unused assets so that army art is not kept in
    /// memory after the page closes.
    /// </summary>
    public override void disappear()
    {
        StatusData.IsTryPostTrue( "PageDraft" );

        IsImmadiatlyDraft = false;

        m_Img_Illustration_Portrate.renderer.material.mainTexture = null;
        Resources.UnloadUnusedAssets();
    }
    
    /// <summary>
    /// Same rebuild as willAppear, used after a completed-draft reply. It leaves the instant-draft
    /// flag and the shortage label unchanged.
    /// </summary>
    public override void updatePage()
    {
        Init_Data();
        Create_ArmyOptionList();
        Create_DraftInformation();

        Update_Information();
        Change_Portrate();

        Set_DisplayUIGageBar();

        severCommunication = SeverCommunication.None;
    }

    /// <summary>
    /// Hides the gauge and percentage when no draft time remains. Otherwise it fills them once
    /// before showing them, so they do not appear with stale values.
    /// </summary>
    void Set_DisplayUIGageBar()
    {
        if( m_ArmyDraftingRemaimTime == 0 )
        {
            m_ProgressBar_Color_R.transform.gameObject.SetActiveRecursively( false );
            m_Text_DraftProgressPercent.gameObject.SetActiveRecursively( false );
        }
        else
        {
            Display_ReduceBuildTimer();
            m_ProgressBar_Color_R.transform.gameObject.SetActiveRecursively( true );
            m_Text_DraftProgressPercent.gameObject.SetActiveRecursively( true );
        }
    }
    
    /// <summary>
    /// Loads the draft amount, total remaining time and per-unit time for this army, fills the
    /// draft texts and seeds the alarm.
    /// </summary>
    void Create_DraftInformation()
    {
        string onList = "2, 3, 4, 5, 6, 7";
        string oneList = "9, 10, 11, 12, 13, 14";

        // The army number is matched against the list text, and its position in the city lists is
        // either ArmyNumber-2 (armies 2–7 map to 0–5) or ArmyNumber-9 (armies 9–14 map to 0–5).
        if (onList.Contains(m_ArmyNumber.ToString()))
        {
            // Each value is only read when it is still unset, so values kept from an earlier call
            // are reused.
            if (string.IsNullOrEmpty(m_ArmyDraftingAmout) || m_ArmyDraftingAmout.Equals("0"))
            {
                List<string> drafPostList = HeroData.select_list(Util.StringBuild("city/army_drafting/", m_CurrentCityNumber.ToString()), false);
                m_ArmyDraftingAmout = drafPostList[m_ArmyNumber - 2];
            }
            if (m_ArmyDraftingRemaimTime == 0)
            {
                m_ArmyDraftingRemaimTime = float.Parse(HeroData.select_list(Util.StringBuild("city/army_duration_sums/", m_CurrentCityNumber.ToString()), false)[m_ArmyNumber - 2]);
            }
            if (m_ArmyDraftingTimeOfOne == 0)
            {
                m_ArmyDraftingTimeOfOne = float.Parse(HeroData.select_list(Util.StringBuild("city/army_duration/", m_CurrentCityNumber.ToString()), false)[m_ArmyNumber - 2]);
            }

        }

        else
        {
            if (string.IsNullOrEmpty(m_ArmyDraftingAmout) || m_ArmyDraftingAmout.Equals("0"))
            {
                List<string> drafPostList = HeroData.select_list(Util.StringBuild("city/army_drafting/", m_CurrentCityNumber.ToString()), false);
                m_ArmyDraftingAmout = drafPostList[m_ArmyNumber - 9];
            }
            if (m_ArmyDraftingRemaimTime == 0)
            {
                m_ArmyDraftingRemaimTime = float.Parse(HeroData.select_list(Util.StringBuild("city/army_duration_sums/", m_CurrentCityNumber.ToString()), false)[m_ArmyNumber - 9]);
            }
            if (m_ArmyDraftingTimeOfOne == 0)
            {
                m_ArmyDraftingTimeOfOne = float.Parse(HeroData.select_list(Util.StringBuild("city/army_duration/", m_CurrentCityNumber.ToString()), false)[m_ArmyNumber - 9]);
            }
        }

        
        // The draft-free message is shown when the queue is empty. Otherwise the queue size is
        // formatted with thousands separators (1234 becomes "1,234"), together with a full unit's
        // duration.
        if (m_ArmyDraftingAmout.Equals("0")) 
        {            
            EventManager.Change_TextMesh( m_Text_ArmyDrafting , string.Empty );
            EventManager.Change_TextMesh(m_Text_RemainDraftTime, "当前没有征召中的兵力.                ");
        }
        else 
        {
            EventManager.Change_TextMesh(m_Text_ArmyDrafting, Util.StringBuild("剩余征召倒计时 : ", int.Parse(m_ArmyDraftingAmout).ToString("###,##0")));
            EventManager.Change_TextMesh(m_Text_RemainDraftTime, Util.StringBuild("(", EventManager.Time_Display_All((int)m_ArmyDraftingTimeOfOne), "  )"));
        }

        // Restarts the countdown from the total remaining time. The alarm's time and step feed
        // Display_ReduceBuildTimer and ReduceDraftTime.
        m_DraftRemainTimeAlarm.time = m_ArmyDraftingRemaimTime;
    }
    
    /// <summary>
    /// Fills the army detail labels from the army table and computes the discounted gold and mana
    /// costs that PopUpConscript later checks.
    /// </summary>
    void Update_Information()
    {
        string str_Name,str_Need_Population,str_Type,str_BattleArea;
        string str_CompType,str_Conscript_Time;

        List< string > list_PostInformation = HeroData.select_list( Util.SB( "army/summary/" , m_CurrentCityNumber.ToString() ) , false );
        // Entry 20 of the army summary is a percentage discount. A value of 10 gives a multiplier
        // of 0.9.
        float int_ReductionPrice = 1.0f - float.Parse( list_PostInformation[ 20 ] ) * 0.01f;
        
        str_Name                = TableData.select( "army" , m_ArmyNumber , "name" );
        str_Need_Population     = TableData.select( "army" , m_ArmyNumber , "population" );
        str_Type                = TableData.select( "army" , m_ArmyNumber , "type" );
        str_BattleArea          = TableData.select( "army" , m_ArmyNumber , "area" );
        str_CompType            = TableData.select( "army" , m_ArmyNumber , "combat_type" );
        // Costs are rounded up after the discount. A price of 155 at 0.9 becomes 139.5, which
        // rounds to 140.
        m_ArmyCost_Gold         = Mathf.CeilToInt( ( float.Parse( TableData.select( "army" , m_ArmyNumber , "price" ) ) * int_ReductionPrice ) ).ToString();
        m_AmryCost_Mana         = Mathf.CeilToInt( ( float.Parse( TableData.select( "army" , m_ArmyNumber , "price_m" ) ) * int_ReductionPrice ) ).ToString();
        str_Conscript_Time      = TableData.select( "army" , m_ArmyNumber , "duration" );
        
        str_Need_Population     = Util.StringBuild( "人口数 : "     , str_Need_Population );
        str_Type                = Util.StringBuild( "部族 : "       , str_Type );
        str_BattleArea          = Util.StringBuild( "战斗领域 : "   , str_BattleArea );
        str_CompType            = Util.StringBuild( "战斗属性 : "   , str_CompType );
        str_Conscript_Time      = Util.StringBuild( "征召时间 : "   , EventManager.Time_Display_All( int.Parse( str_Conscript_Time ) ) );
                
        EventManager.Change_TextMesh( m_Text_Name_Army          , str_Name );
        EventManager.Change_TextMesh( m_Text_Need_Population    , str_Need_Population );
        EventManager.Change_TextMesh( m_Text_Type               , str_Type );
        EventManager.Change_TextMesh( m_Text_BattleArea         , str_BattleArea );
        EventManager.Change_TextMesh( m_Text_CombatType         , str_CompType );
        EventManager.Change_TextMesh( m_Text_Need_Gold          , int.Parse( m_ArmyCost_Gold ).ToString( "###,##0" ) );
        EventManager.Change_TextMesh( m_Text_Need_Mana          , int.Parse( m_AmryCost_Mana ).ToString( "###,##0" ) );
        EventManager.Change_TextMesh( m_Text_Conscript_Time     , str_Conscript_Time );
        EventManager.Change_TextMesh( m_Text_ArmyOption         , m_ArmyOptionContents );
    }
    
    /// <summary>
    /// Converts the army number to the server numbering and asks the server for the instant-draft
    /// price. The reply opens the price popup in success_Recv_Data.
    /// </summary>
    void TouchButton_ImmediatelyConscripted()
    {
        string onList = "2, 3, 4, 5, 6, 7";
        string oneList = "9, 10, 11, 12, 13, 14";

        // Armies 2–7 become 1–6 by subtracting 1, and armies 9–14 become 1–6 by subtracting 8.
        if (onList.Contains(m_ArmyNumber.ToString()))
        {
            m_ArmyNumber_Sever = (m_ArmyNumber-1).ToString();
        }
        else 
        {
            m_ArmyNumber_Sever = (m_ArmyNumber-8).ToString();
        }

        // The reply stores the price under "pdraftP" in HeroData, where success_Recv_Data reads
        // it.
        WWWForm form = Util.Post("request", Util.StringBuild("r1:pdraftP-", m_CurrentCityNumber.ToString(), "-", m_ArmyNumber_Sever));
        gm.URL(form);

        severCommunication = SeverCommunication.Command_ImmediatelyArmyPrice;
    }

    /// <summary>
    /// Builds the portrait resource path from the army table's filename column with an "_Info"
    /// suffix.
    /// </summary>
    void Change_Portrate()
    {
        m_ImagePath = Util.StringBuild("01_Army_Protrait/" , TableData.select("army", m_ArmyNumber, "filename") , "_Info");

        EventManager.Change_Texture(m_Img_Illustration_Portrate , m_ImagePath );
    }
    
    /// <summary>
    /// Builds the multi-line stat text for this army, or reuses it from the static cache.
    /// </summary>
    void Create_ArmyOptionList()
    {
        // 병사의 정보가 변경되지 않는 한 이를 Static로 Dictionary으로 저장하여 사용한다.
        DicContnent.TryGetValue( m_ArmyNumber.ToString() , out m_ArmyOptionContents );
        // An empty cached entry counts as missing. An army whose listed stats are all zero is
        // therefore rebuilt on every call.
        if( string.IsNullOrEmpty( m_ArmyOptionContents ) == false ) return ;

        m_ArmyOptionContents = string.Empty;
        var sb = Util.CleanSB();

        // Walks 18 fixed stat columns, each paired with a display label.
        for ( int IndexOption = 0; IndexOption < 18; ++IndexOption )
        {
            string str_OptionNameReal = null;
            string str_OptionParamsReal = null;

            switch (IndexOption)
            {
                case 0:
                    str_OptionParamsReal = "hp";
                    str_OptionNameReal = "体力";
                    break;

                case 1:
                    str_OptionParamsReal = "armor";
                    str_OptionNameReal = "铠甲耐久";
                    break;

                case 2:
                    str_OptionParamsReal = "attack_short";
                    str_OptionNameReal = "近战攻击力";
                    break;

                case 3:
                    str_OptionParamsReal = "defence_short";
                    str_OptionNameReal = "近战防御力";
                    break;

                case 4:
                    str_OptionParamsReal = "attack_long";
                    str_OptionNameReal = "远程攻击力";
                    break;

                case 5:
                    str_OptionParamsReal = "defence_long";
                    str_OptionNameReal = "远程防御力";
                    break;

                case 6:
                    str_OptionParamsReal = "again_attack";
                    str_OptionNameReal = "连续攻击能力";
                    break;

                case 7:
                    str_OptionParamsReal = "again_defence";
                    str_OptionNameReal = "连续攻击防御能力";
                    break;

                case 8:
                    str_OptionParamsReal = "piercing";
                    str_OptionNameReal = "穿透率";
                    break;

                case 9:
                    str_OptionParamsReal = "attack_ground";
                    str_OptionNameReal = "地面属性 增加攻击力";
                    break;

                case 10:
                    str_OptionParamsReal = "defence_ground";
                    str_OptionNameReal = "地面属性 增加防御力";
                    break;

                case 11:
                    str_OptionParamsReal = "attack_sky";
                    str_OptionNameReal = "天空属性 增加攻击力";
                    break;

                case 12:
                    str_OptionParamsReal = "defence_sky";
                    str_OptionNameReal = "天空属性 增加防御力";
                    break;

                case 13:
                    str_OptionParamsReal = "attack_white";
                    str_OptionNameReal = "光明部族 增加攻击力";
                    break;

                case 14:
                    str_OptionParamsReal = "attack_black";
                    str_OptionNameReal = "暗夜部族 增加攻击力";
                    break;

                case 15:
                    str_OptionParamsReal = "attack_wall";
                    str_OptionNameReal = "城墙设施增加 攻击力";
                    break;

                case 16:
                    str_OptionParamsReal = "rob_gold";
                    str_OptionNameReal = "掠夺金币";
                    break;

                case 17:
                    str_OptionParamsReal = "rob_mana";
                    str_OptionNameReal = "掠夺魔能";
                    break;
            }

            // Reads this army's value for the chosen column from the army table.
            int int_OptionTableValue = TableData.select_int( "army" , m_ArmyNumber , str_OptionParamsReal );

            // Zero-valued stats are left out, so the text lists only the stats the army actually
            // has, one "label : value" per line.
            if (int_OptionTableValue != 0)
            {
                sb.Append( str_OptionNameReal );
                sb.Append( " : " );
                sb.Append( int_OptionTableValue.ToString( ) );
                sb.Append( "\n" );
            }
        }

        m_ArmyOptionContents = sb.ToString( );
        // Stores the result under the army number so later pages can reuse it.
        Util.DicAdd< string >( DicContnent , m_ArmyNumber.ToString( ) , m_ArmyOptionContents , false );
    }
    
	/// <summary>
	/// Opens the conscription popup only if the current gold and mana cover the discounted costs
	/// from Update_Information.
	/// </summary>
	void PopUpConscript()
    {		
		// The check fails when either resource is short, and it uses the static cost strings set
		// by the last page refresh.
		if( ( long.Parse( m_ArmyCost_Gold ) > HeroData.select_long( "gold" , false ) ) ||
		    ( long.Parse( m_AmryCost_Mana ) > HeroData.select_long( "mana" , false ) ) )
		{
            gm.ShowAlert("资源不足，无法征兵" , null );
            return;
		}
		
		// The popup receives the army and city before it is shown.
		PopConscript pop = (PopConscript)GMPop.Get( "PopConscript" );
        pop.ArmyNumber           = m_ArmyNumber;
        pop.CurrentCityNumber   = m_CurrentCityNumber;
        
        gm.ShowPopUp( "PopConscript" , false , null );
    }
    
    void MoveToBack()
    {
        gm.MoveToBack();
    }
    
    #endregion
    
    #region Receive
    
    /// <summary>
    /// Handles a server reply according to the request recorded in severCommunication.
    /// </summary>
    public override void success_Recv_Data()
    {
        switch(severCommunication)
        {
            case SeverCommunication.Command_ImmediatelyArmyPrice:
            
                string immediatly_Conscript_Price = HeroData.select( "pdraftP" , false );
            
                PopArmy_Immediately_Conscripted pop = (PopArmy_Immediately_Conscripted)GMPop.Get( "PopArmy_Immediately_Conscripted" );
                pop.Immediately_ConscriptPrice = immediatly_Conscript_Price;
                pop.CurrentCityNumber          = m_CurrentCityNumber;
                pop.ArmyNumber_Sever           = m_ArmyNumber_Sever;
                pop.ArmyDraftingAmout          = m_ArmyDraftingAmout;
            
                gm.ShowPopUp( "PopArmy_Immediately_Conscripted" , false , null );
                break;
                
            // Reloads every draft value after the server has processed the completed draft.
            case SeverCommunication.Request_CompleteDraft:
                updatePage();
                break;
        }
        
        // Cleared after every reply. A later reply with no pending request then falls through the
        // switch and does nothing.
        severCommunication = SeverCommunication.None;
    }

    /// <summary>
    /// Shows the shortage label and moves it 30 units upward over 1.5 seconds. LackComplete runs
    /// when the move ends.
    /// </summary>
    void ResourceLackText()
    {
        mLackLabel.SetActive(true);
        // iTween calls LackComplete by name on this page's object, so that method name must stay
        // unchanged.
        iTween.MoveBy(mLackLabel, iTween.Hash("y", 30f, "time", 1.5f, "oncomplete", "LackComplete", "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// Hides the label and returns it to its fixed starting position, so the next animation starts
    /// from the same place.
    /// </summary>
    void LackComplete()
    {
        mLackLabel.SetActive(false);
        mLackLabel.transform.localPosition = new Vector3(135.353f, -397.6094f, -60);
    }

    #endregion
}
