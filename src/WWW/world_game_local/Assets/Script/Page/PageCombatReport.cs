/*
 * Lists the hero's marching troops as scrollable rows, split into two tabs by the value of each
 * entry's first field, and lets the player recall their own troops. Post_Before_Appear requests
 * any missing data before the page shows. willAppear resets to the first tab and lays out the
 * rows, appear turns on the cameras and scrolling, and each server reply runs updatePage again.
 * updatePage reads the flat battle_info list fourteen fields at a time into CombatRow objects,
 * created on demand up to COMBAT_MAX. Tapping one of the player's own rows opens a PopNormal
 * confirm whose action posts a withdraw command built from that row, and mScroller is switched off
 * while a popup or request is pending.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class PageCombatReport : PageManager
{
    /// <summary>
    /// Row pool: slot 0 comes from the scene and gives the position and parent for all other rows,
    /// which Load_CombatRow_WithIndex fills lazily.
    /// </summary>
    public CombatRow[] maCombatRow = new CombatRow[COMBAT_MAX];
    private int mActiveRowCount = 0;    //	活动的Row的数量
    /// <summary>
    /// Selected tab, 1 or 2, matching the CategoryButton Index values and compared with each row's
    /// FriendOrFoe.
    /// </summary>
    private int mSelect_Button = 1;  //	select_button
    /// <summary>
    /// Row whose troops PostRet will withdraw; it is set when that row's popup opens.
    /// </summary>
    private int mSelectRow = 0;
    private bool mIsInit;
    static readonly int COMBAT_MAX = 100;
    /// <summary>
    /// Vertical spacing between rows, and also the height each shown row adds to the scroll area.
    /// </summary>
    static readonly float ROW_INTERVAL = 125;
    private CategoryButton[] maCategory = new CategoryButton[2];
    GameObject Obj_Ment;
    private PageTopHeroProperityInfo pageTopHeroProperity;
    private Scroller mScroller;
    private GameObject Dumy_TouchArea;
    private GameObject mTouchArea;
    public CameraControl Camera_Control=null;
    public CameraControl Camera_Control2;
    /// <summary>
    /// Static flag that forces the next Post_Before_Appear to request battle info again; it is
    /// cleared when used.
    /// </summary>
    public static bool IsForceUpdate = false;
    /// <summary>
    /// Set to fastret while a paid instant withdrawal is in flight, so that success_Recv_Data can
    /// log the coin change.
    /// </summary>
    private string popType = string.Empty;

    /// <summary>
    /// Binds scene children and hooks the static CombatRow delegates, so rows created later share
    /// them. It gives the two tab buttons indices 1 and 2, hides both scroll cameras and turns
    /// scrolling off until appear. Camera_Control may already be set from outside and is looked up
    /// only when it is null.
    /// </summary>
    void Awake()
    {
        popType = string.Empty;        
        Obj_Ment = FindComponent<GameObject>("08_Text_Ment");

        maCombatRow[0] = AddComponent<CombatRow>("00_CombatRow");
        CombatRow.Delegate_Back = Delegate_Back;
        CombatRow.Delegate_Arrive = Delegate_Arrive;
        CombatRow.Delegate_Left = Delegate_Left;
        CombatRow.Delegate_Right = Delegate_Right;

        maCategory[0] = AddComponent<CategoryButton>("05_Button_My");
        maCategory[0].Delegate_CategorySelectButton = Delegate_CategorySelectButton;
        maCategory[0].Index = 1;
        maCategory[1] = AddComponent<CategoryButton>("06_Button_Other");
        maCategory[1].Delegate_CategorySelectButton = Delegate_CategorySelectButton;
        maCategory[1].Index = 2;

        mScroller = AddComponent<Scroller>("04_Scroll");
        Dumy_TouchArea = FindComponent<GameObject>("97_Dumy_Scroll_TouchArea");
        mTouchArea = Util.FindComponent<GameObject>(base.gameObject, "03_Scroll_TouchArea");
        Camera_Control2 = AddComponent<CameraControl>("04_Camera_Scroll");
        Camera_Control2.gameObject.SetActiveRecursively(false);
        mScroller.enable = false;

        if (Camera_Control == null)
        {
            Camera_Control = AddComponent<CameraControl>("07_Camera_Scroll");
        }
        if (Camera_Control != null)
        {
            Camera_Control.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Returns row i, creating it on first request from the CombatRow prefab under row 0's parent.
    /// The new row sits ROW_INTERVAL * i lower than row 0 (i = 3 is 375 units below) and uses row
    /// 0's layer. It returns null when i is at or beyond COMBAT_MAX, which ends row filling in
    /// updatePage.
    /// </summary>
    private CombatRow Load_CombatRow_WithIndex( int i )
    {
        if ( i >= COMBAT_MAX ) {
            return null;
        }

        if ( maCombatRow[i] == null ) {
            Vector3 pos = maCombatRow[0].transform.localPosition;
            pos.y -= ROW_INTERVAL * i;                        
            GameObject obj = Instantiate( Resources.Load("04_PagePrefab/00_PmcWork/00_PageCombatReport/CombatRow") ) as GameObject;
            obj.AddComponent( "CombatRow" );
            obj.transform.parent = maCombatRow[0].transform.parent;
            obj.transform.localPosition = pos;
            obj.transform.localScale = new Vector3( 1f, 1f, 1f );
            maCombatRow[i] = obj.GetComponent<CombatRow>();
            maCombatRow[i].Index = i;
            int layerNum = LayerMask.NameToLayer( "3dObjectLayer" );
            Util.SetLayerRecursively(maCombatRow[i].gameObject, maCombatRow[0].gameObject.layer);   
        }

        return maCombatRow[i];
    }

    /// <summary>
    /// Clears the top-info reference so that Update stops ticking it, disables both cameras, then
    /// goes back.
    /// </summary>
    private void MoveToBack()
    {
        pageTopHeroProperity = null;
        Camera_Control.Enable( false );
        Camera_Control2.Enable( false );
        SoundManager.Play( "button_Touch" );
        gm.MoveToBack();
    }

    private void Delegate_Close_Pop()
    {
        gm.HidePopUp( true );
        mScroller.enable = true;
    }

    /// <summary>
    /// Both ordinary withdraw confirms send the same ret command; only the popup that leads here
    /// differs.
    /// </summary>
    private void Delegate_Withdraw()
    {
        PostRet( "ret");
    }
    private void Delegate_Withdraw_Other()
    {
        PostRet( "ret" );
    }
    /// <summary>
    /// popType is set before posting so that the reply handler knows this was the paid version.
    /// </summary>
    private void Delegate_Fast_Withdraw()
    {
        popType = "fastret";
        PostRet( "fastret" );       
    }


    public override void disappear()
    {
        pageTopHeroProperity = null;
        Camera_Control.Enable( false );
        Camera_Control2.Enable( false );
    }

    /// <summary>
    /// Sends cmd:continent:area:cell:troops for the selected row together with a bbI:r2 request.
    /// Example: continent 1, area 4, cell 12 and troop number 3 give ret:1:4:12:3. On success ci
    /// becomes url_withdraw and the map city list timer is reset; if gm.URL returns false,
    /// scrolling is re-enabled here.
    /// </summary>
    private void PostRet( string cmdstr )
    {
        gm.HidePopUp( false ); 

        string cmd = Util.SB(new string[]{cmdstr, ":", maCombatRow[mSelectRow].Start_Continent, ":", maCombatRow[mSelectRow].Start_Area, ":", maCombatRow[mSelectRow].Start_Cell, ":", maCombatRow[mSelectRow].Troops_Num });	
        if ( gm.URL( Util.Post( new string[] { "do", "map", "cmd", cmd, "request", "bbI:r2"} ) ) )
        {
            ci = "url_withdraw";
            PageMapCityList.RestUpdateTime();
        }
        else
        {
            mScroller.enable = true;
        }
    }

    /// <summary>
    /// Acts only on a tap, not at the end of a scroll drag, and only for rows whose FriendOrFoe is
    /// 1. It builds the popup text from the row's start city, troop type and target, then picks the
    /// title and confirm action from the row's State string. Two states lead to a normal withdraw,
    /// one to withdrawing other troops, and one to an instant withdrawal paid in crystals.
    /// </summary>
    private void Delegate_Back(int index)
    {
        if (!mScroller.isMovedScroll())
        {
            if (maCombatRow[index].FriendOrFoe != "1")
            {
                return;
            }
    
            mSelectRow = index;
    
            PopNormal popNormal = GMPop.Get("PopNormal") as PopNormal;
            PopNormal.IsAlignementLeft = true;
            popNormal.cancel_delegate = new Cancel_Delegate(Delegate_Close_Pop);
            StringBuilder sb = Util.CleanStrBuilder();
            sb.Append( "出征城池 : [00ff00]" );
            sb.Append( maCombatRow[index].Start_CityName );
            sb.Append( "[-]\n" );
            sb.Append( "兵种 : " );
            sb.Append( maCombatRow[index].TroopsType() );
            sb.Append( "\n\n" );
            sb.Append( "目标 : " );
            sb.Append( CombatRow.HeroNameTextColor(maCombatRow[index].TargetHeroName) );
            bool is_prefix = false;
            // The target's name is added only when it is present and differs from the hero's own
            // name. A city name then follows, in parentheses if a name came before it.
            if ( maCombatRow[index].TargetHeroName.Length > 0 && !HeroData.select( "name" ).Equals( maCombatRow[index].TargetHeroName ) ) {
                sb.Append( maCombatRow[index].TargetHeroName );
                is_prefix = true;
            }
            if ( maCombatRow[index].Target_CityName.Length > 0 ) {
                if ( is_prefix ) {
                    sb.Append(" (");   
                }
                sb.Append( maCombatRow[index].Target_CityName );
                if ( is_prefix ) {
                    sb.Append( ")" );   
                }
            }
            sb.Append( "[-]\n\n" );
            
            string state = maCombatRow[index].State;
            if (state.Equals("行军中") || state.Equals("支援中"))
            {
                popNormal.title = "撤军";
                popNormal.confirm = "撤军";
                popNormal.confirm_delegate = new Confirm_Delegate(Delegate_Withdraw);
                sb.Append("是否要撤退?");
            }
            else if (state.Equals("支援已到"))
            {
                popNormal.title = "其他部队撤退";
                popNormal.confirm = "撤军";
                popNormal.confirm_delegate = new Confirm_Delegate(Delegate_Withdraw_Other);
                sb.Append("是否要撤退?");
            }
            else if (state.Equals("撤退中"))
            {
                popNormal.title = "鸣金收兵";
                popNormal.confirm = "鸣金收兵";
                popNormal.confirm_delegate = new Confirm_Delegate(Delegate_Fast_Withdraw);
                popNormal.SetGreenButton();
                // Instant-withdraw price is the base cost plus value for each full block of 60 *
                // times seconds of Duration. Example: base 10, times 5, value 2 and Duration 700
                // give 700 / 300 = 2 blocks, so 10 + 4 = 14. The times check keeps the division
                // away from zero.
                int cost = TableData.select_int( "pr", "2201", "value");
                int times = TableData.select_int( "pr", "2202", "value");
                int value = TableData.select_int( "pr", "2203", "value");
                if ( times != 0 ) {
                    cost += (((int)maCombatRow[index].Duration / (60 * times)) * value);
                }
                sb.Append( "所需水晶 : [ff00ff]" );
                sb.Append( "是否消耗 " );	
                sb.Append( cost.ToString() );	
                sb.Append( " [-]个 水晶来立即撤离?" );
            }
            
            popNormal.content = sb.ToString();
            mScroller.enable = false;
            gm.ShowPopUp("PopNormal");
        }
    }

    /// <summary>
    /// Lays out the rows again only when the tab actually changes.
    /// </summary>
    private void Delegate_CategorySelectButton(int index)
    {
        if (mSelect_Button != index)
        {
            mSelect_Button = index;
            updatePage();
        }
    }


    private void Delegate_Arrive(int index)
    {
    }

    private void Delegate_Left(int index)
    {
    }

    private void Delegate_Right(int index)
    {
    }

    /// <summary>
    /// Battle info has to be fetched when no update time is recorded or when the cached list is
    /// missing.
    /// </summary>
    private bool Is_Need_Post()
    {
        if (HeroData.select_time("battle_info_update_time", true) == 0f ||
            HeroData.select_list("battle_info") == null)
        {
            return true;
        }
        
        return false;
    }


    /// <summary>
    /// While the page is shown, lets the top info panel refresh its report timer every frame.
    /// </summary>
    void Update()
    {
        if (pageTopHeroProperity != null)
        {
            if (pageTopHeroProperity.UpdateReportTime()) {
            }
        }
    }


    /// <summary>
    /// Resets to the first tab each time the page is about to show; the cameras stay off until
    /// appear.
    /// </summary>
    public override void willAppear()
    {
        Init_Camera_Scroll();
        Camera_Control.Enable(false);
        Camera_Control2.Enable(false);
        mScroller.init();
        mSelect_Button = 1;         
        updatePage();
    }

    /// <summary>
    /// Turns on scrolling and both cameras only once the page is visible, and fetches the top info
    /// panel that Update and updatePage then refresh.
    /// </summary>
    public override void appear()
    {
        Camera_Control.Enable(true);
        Camera_Control2.Enable(true);
        StatusData.IsTryPostTrue("PageCombatReport");
        mScroller.enable = true;
        pageTopHeroProperity = GMPage.Get("PageTopHeroProperityInfo", true) as PageTopHeroProperityInfo;
        pageTopHeroProperity.UpdateReport();
    }

    /// <summary>
    /// After a reply, lays out the rows again and re-enables scrolling; ci and popType are cleared
    /// so each is acted on once. A completed instant withdrawal logs the coin change with the base
    /// cost from pr 2201 and sets army_update_time to 0.
    /// </summary>
    public override void success_Recv_Data()
    {
        updatePage();
        mScroller.enable = true;
        if (ci.Equals("reset_mail")) {
            PagePostList.Reset();
        }
        ci = string.Empty;

        if (popType.Equals("fastret")) {
            iOS_InAppPurchase.GetInstance().td_Coin_Change( "强制撤军", TableData.select_int( "pr", "2201", "value") );
            popType = string.Empty;
            HeroData.update("army_update_time", "0");            
        }
    }
    public override void success_Recv_Data_2()
    {
        updatePage();
        mScroller.enable = true;
    }

    public override void err_Recv_Data()
    {
        mScroller.enable = false;
    }

    public override void PopUp_disappear()
    {
        mScroller.enable = true;
    }

    public override void Start_URL()
    {
        mScroller.enable = false;
    }

    /// <summary>
    /// Walks battle_info fourteen entries per troop, with count picking the field. When a group is
    /// complete, a row for the other tab is hidden and reused for the next group. A matching row is
    /// shown, given its arrival time and committed, and the next pooled row is fetched.
    /// last_active_index counts every group, matching the arrive_time index, while mActiveRowCount
    /// counts only shown rows. Example: groups A(1), B(2), C(1) on tab 1 fill rows 0 and 1 with A
    /// and C, reading arrive_time/0 and arrive_time/2.
    /// </summary>
    public override void updatePage()
    {
        List<string> report_info = HeroData.select_list("battle_info");
        CombatRow row = maCombatRow[0];
        int count;
        int myallicult_count=0, count2=0;
        int last_active_index=0;
        count = 0;
        mActiveRowCount = 0;
        foreach ( var battle_info in report_info ) {
            switch ( count ) {
                // Both tab labels count every group, whichever tab is selected: a value of 1
                // counts for the first tab and anything else for the second.
                case 0: {                                                  
                        row.FriendOrFoe = battle_info;
                    if ( battle_info.Equals( "1" ) ) {
                            myallicult_count++;
                        }
                        else {
                            count2++;
                        }
                    break; }
                case 1: { row.Type = battle_info; break;}
                case 2: { row.Start_CityName = battle_info; break; }
                case 3: { row.Start_Continent = battle_info; break; }
                case 4: { row.Start_Area = battle_info; break; }
                case 5: { row.Start_Cell = battle_info; break; }
                case 6: { row.Target_CityName = battle_info; break; }
                case 7: { row.Target_Continent = battle_info; break; }
                case 8: { row.Target_Area = battle_info; break; }
                case 9: { row.Target_Cell = battle_info; break; }
                case 10: { row.Troops_Num = battle_info; break; }
                case 11: { row.TroopsID = battle_info; break; }
                case 12: { row.TargetHeroName = battle_info; break; }
                case 13: { row.StartHeroName = battle_info; break; }
            }
            if ( ++count > 13 ) {
                count = 0;
                if ( int.Parse(row.FriendOrFoe) != mSelect_Button) {
                    row.gameObject.SetActiveRecursively(false);
                    last_active_index++;
                    continue;
                }

                row.gameObject.SetActiveRecursively(true); 
                row.Duration = HeroData.select_time("arrive_time/" + last_active_index);
                row.Commit();
                mActiveRowCount++;
                last_active_index++;

                row = Load_CombatRow_WithIndex( mActiveRowCount );
                if ( row == null ) {
                    break;
                }
                else {
                    row.gameObject.SetActiveRecursively(false);
                }                                
            }
        }

        // Hides the pooled rows past the last shown one, including the spare row fetched ahead.
        for ( count = mActiveRowCount; count < COMBAT_MAX; count++ ) {
            if ( maCombatRow[count] != null ) {
                maCombatRow[count].gameObject.SetActiveRecursively(false);
            }
        }

         for ( count = 0; count < 2; count++ ) {
            if ( mSelect_Button == count + 1 ) {
                maCategory[count].On();
            }
            else {
                maCategory[count].Off();
            }
        }
        maCategory[0].Text_Name.text = Util.SB(new string[]{"我方部队(",myallicult_count.ToString(),")"});
        maCategory[1].Text_Name.text = Util.SB(new string[]{"他方部队(",count2.ToString(),")"});
        maCategory[0].Text_Name.Commit();
        maCategory[1].Text_Name.Commit();
        

        // Scroll height grows by ROW_INTERVAL for each shown row; with no rows, the empty-list
        // message is shown instead.
        mScroller.DimensionY = mActiveRowCount * ROW_INTERVAL;

        mScroller.Comit();

        if (mActiveRowCount == 0)
        {
            Obj_Ment.SetActiveRecursively(true);
        }
        else
        {
            Obj_Ment.SetActiveRecursively(false);
        }

        if (pageTopHeroProperity != null)
        {
		     pageTopHeroProperity.UpdateReport();
        }
    }

    /// <summary>
    /// Collects the request codes still needed into one colon-separated string. It adds bbI when
    /// battle info is needed or forced, mupI when PageAlliance says it is time, and mueI/mubI when
    /// the enemy or block list for the hero's name is not cached. Example: needed battle info plus
    /// alliance time sends bbI:mupI. The enemy and block lists are seeded with empty lists so they
    /// are requested only once, and nothing is sent when no code is needed.
    /// </summary>
    public override void Post_Before_Appear()
    {
        StringBuilder sb = Util.CleanSB();

        if (Is_Need_Post() || IsForceUpdate)
        {
            IsForceUpdate = false;
            sb.Append( "bbI" );
        }

        if (PageAlliance.IsPostTime())
        {
            if (sb.Length > 0) {
                sb.Append( ":" );
            }
            sb.Append( "mupI" );
        }

        if ( HeroData.select_list( Util.SB(new string[]{"enemy_list/",HeroData.select( "name" )}) ) == null ) {
            if (sb.Length > 0) {
                sb.Append( ":" );
            }
            sb.Append( "mueI" );
            HeroData.update_list( Util.SB(new string[]{"enemy_list/",HeroData.select( "name" )}), new List<string>() );
        }

        if ( HeroData.select_list( Util.SB(new string[]{"block_list/",HeroData.select( "name" )}) ) == null ) {
            if (sb.Length > 0) {
                sb.Append( ":" );
            }
            sb.Append( "mubI" );
            HeroData.update_list( Util.SB(new string[]{"block_list/",HeroData.select( "name" )}), new List<string>() );
        }
        if(sb.Length >0) {
            gm.URL( Util.Post(new string[]{"request", sb .ToString()}) );
        }
    }

    /// <summary>
    /// Hands each touch area to the scroller and to its camera, then destroys it and clears the
    /// reference, so only the first call does anything. The dummy area goes with Camera_Control and
    /// the real one with Camera_Control2; when both are present, the scroller keeps the second.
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
        if (mTouchArea != null)
        {
            mScroller.touchArea = mTouchArea;
            mScroller.Delegate = this;
            Camera_Control2.viewArea = mTouchArea;
            Destroy(mTouchArea);
            mTouchArea = null;
        }
    }
}
