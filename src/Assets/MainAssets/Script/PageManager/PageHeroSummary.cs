/*
 * Shows a hero's stats on a scrolling summary page. Awake looks up every text mesh, the scroller,
 * the touch area and the scroll camera by child name once. Before the page appears,
 * Post_Before_Appear posts a "herosummary" request. willAppear then writes HeroData values into
 * the text meshes, sets up scrolling with scroll and camera input switched off, and fixes the
 * scroll height. appear switches scroller and camera input on, and disappear reports the page name
 * to StatusData. mTouchArea is shared state: the first setup that finds it hands it to the
 * scroller and camera, destroys it and nulls it, so later setups skip that work.
 */
using UnityEngine;
using System;
using System.Net.Json;


/// <summary>
/// Page lifecycle methods are overrides of PageManager, and navigation goes through the inherited
/// gm, so this page relies on its base class to drive it.
/// </summary>
public class PageHeroSummary : PageManager {
	
	
    // 기본 Page GameObject
    tk2dTextMesh m_Text_HeroName                =null;
    tk2dTextMesh m_Text_ExpPercent              =null;
    
    /// <summary>
    /// The Quest fields are filled from stat index 0 and the King fields from index 1 of the same
    /// HeroData keys.
    /// </summary>
    tk2dTextMesh m_Text_Parameter_QuestHealth   =null;
    tk2dTextMesh m_Text_Parameter_QuestStrength =null;
    tk2dTextMesh m_Text_Parameter_QuestIntellect=null;
    tk2dTextMesh m_Text_Parameter_QuestCommand  =null;
    tk2dTextMesh m_Text_Parameter_QuestCharm    =null;
    tk2dTextMesh m_Text_Parameter_KingStrength  =null;
    tk2dTextMesh m_Text_Parameter_KingIntellect =null;
    tk2dTextMesh m_Text_Parameter_KingCommand   =null;
    tk2dTextMesh m_Text_Parameter_KingCharm     =null;
    tk2dTextMesh m_Text_Parameter_Charm_ItemSale    =null;
    tk2dTextMesh m_Text_Parameter_EmploymentSale    =null;
    tk2dTextMesh m_Text_Parameter_Total_Atack       =null;
    tk2dTextMesh m_Text_Parameter_Phtsic_Attack     =null;
    tk2dTextMesh m_Text_Parameter_Ice_Attack        =null;
    tk2dTextMesh m_Text_Parameter_Fire_Attack       =null;
    tk2dTextMesh m_Text_Parameter_Poison_Attack     =null;
    tk2dTextMesh m_Text_Parameter_Light_Attack      =null;
    tk2dTextMesh m_Text_Parameter_Dark_Attack       =null;
    tk2dTextMesh m_Text_Parameter_Undead_Attack     =null;
    tk2dTextMesh m_Text_Parameter_Critical_Attack   =null;
    tk2dTextMesh m_Text_Parameter_Splash_Chance     =null;
    tk2dTextMesh m_Text_Parameter_Base_DEF          =null;
    tk2dTextMesh m_Text_Parameter_Ice_DEF           =null;
    tk2dTextMesh m_Text_Parameter_Fire_DEF          =null;
    tk2dTextMesh m_Text_Parameter_Poison_DEF        =null;
    tk2dTextMesh m_Text_Parameter_Light_DEF         =null;
    tk2dTextMesh m_Text_Parameter_Dark_DEF          =null;
    tk2dTextMesh m_Text_Parameter_Resilience        =null;
    tk2dTextMesh m_Text_Parameter_HealingPower      =null;
    tk2dTextMesh m_Text_Parameter_Heal_Time         =null;
    tk2dTextMesh m_Text_Parameter_Heist             =null;
    tk2dTextMesh m_Text_Parameter_Sleep             =null;
    tk2dTextMesh m_Text_Parameter_Freezing          =null;
    tk2dTextMesh m_Text_Parameter_Horror            =null;
    tk2dTextMesh m_Text_Parameter_Curse             =null;
    tk2dTextMesh m_Text_Parameter_Resistance        =null;

    /// <summary>
    /// The scroller is kept disabled from Awake through willAppear and is switched on only in
    /// appear.
    /// </summary>
    Scroller mScroller                              = null;
    /// <summary>
    /// This is held only until the first scroll setup, which passes it to the scroller and camera,
    /// destroys it and sets this field to null.
    /// </summary>
    GameObject mTouchArea                           = null;
    /// <summary>
    /// This is reset to 1760 on every willAppear, just before InitScrollHeight copies it into the
    /// scroller.
    /// </summary>
    float mScrollHeight;
    /// <summary>
    /// This is public but created in Awake on the "04_Camera_Scroll" child, so any value assigned
    /// beforehand is replaced there.
    /// </summary>
    public CameraControl Camera_Control;
    


    /*===========================================================================================*/
    void Awake() {
        // The lookups need the named children to exist under this page's GameObject, and the names
        // must match the hierarchy exactly.
        m_Text_HeroName = Util.FindComponent<tk2dTextMesh>(this.gameObject, "02_Text_HeroName");
        m_Text_ExpPercent   = Util.FindComponent<tk2dTextMesh>(this.gameObject, "02_Text_ExpPercent");

        m_Text_Parameter_QuestHealth    = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_QuestHealth");
        m_Text_Parameter_QuestStrength  = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_QuestStrength");
        m_Text_Parameter_QuestIntellect = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_QuestIntellect");
        m_Text_Parameter_QuestCommand   = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_QuestCommand");
        m_Text_Parameter_QuestCharm     = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_QuestCharm");
        m_Text_Parameter_KingStrength    = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_KingStrength");
        m_Text_Parameter_KingIntellect   = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_KingIntellect");
        m_Text_Parameter_KingCommand     = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_KingCommand");
        m_Text_Parameter_KingCharm       = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_KingCharm");
        m_Text_Parameter_Charm_ItemSale  = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_Charm_ItemSale");
        m_Text_Parameter_EmploymentSale  = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_EmploymentSale");
        m_Text_Parameter_Total_Atack     = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_Total_Atack");
        m_Text_Parameter_Phtsic_Attack   = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_Phtsic_Attack");
        m_Text_Parameter_Ice_Attack      = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_Ice_Attack");
        m_Text_Parameter_Fire_Attack     = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_Fire_Attack");
        m_Text_Parameter_Poison_Attack   = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_Poison_Attack");
        m_Text_Parameter_Light_Attack    = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_Light_Attack");
        m_Text_Parameter_Dark_Attack     = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_Dark_Attack");
        m_Text_Parameter_Undead_Attack   = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_Undead_Attack");
        m_Text_Parameter_Critical_Attack = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_Critical_Attack");
        m_Text_Parameter_Splash_Chance   = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_Splash_Chance");
        m_Text_Parameter_Base_DEF        = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_Base_DEF");
        m_Text_Parameter_Ice_DEF         = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_Ice_DEF");
        m_Text_Parameter_Fire_DEF        = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_Fire_DEF");
        m_Text_Parameter_Poison_DEF      = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_Poison_DEF");
        m_Text_Parameter_Light_DEF       = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_Light_DEF");
        m_Text_Parameter_Dark_DEF        = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_Dark_DEF");
        m_Text_Parameter_Resilience      = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_Resilience");
        m_Text_Parameter_HealingPower    = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_HealingPower");
        m_Text_Parameter_Heal_Time       = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_Heal_Time");
        m_Text_Parameter_Heist           = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_Heist");
        m_Text_Parameter_Sleep           = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_Sleep");
        m_Text_Parameter_Freezing        = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_Freezing");
        m_Text_Parameter_Horror          = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_Horror");
        m_Text_Parameter_Curse           = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_Curse");
        m_Text_Parameter_Resistance      = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Parameter_Resistance");


        // The Scroller is added as a new component on "03_TextInfo_Area" rather than found, so the
        // page owns its scroller.
        mScroller = Util.AddComponent<Scroller>(this.gameObject, "03_TextInfo_Area");
        // This is looked up as a GameObject rather than a component, because it is later handed
        // over as a touch area and view area.
        mTouchArea = Util.FindComponent<GameObject>(this.gameObject, "03_Scroll_TouchArea");
        
        // The camera's GameObject tree is deactivated right after the component is added, so the
        // camera stays inactive until other code turns it back on.
        Camera_Control = this.AddComponent<CameraControl>("04_Camera_Scroll");
        Camera_Control.gameObject.SetActiveRecursively(false);

        //스크롤을 사용하지 않을때는 최초 호출하지 못하게
        mScroller.enable = false;
    }
    
    /*===========================================================================================*/
	void Start () 
	{

	}


    /*===========================================================================================*/
    void Update () 
    {

    }

    void MoveToBack()
    {
        gm.MoveToBack();
    }

    /// <summary>
    /// Unlike MoveToBack, this first switches off camera input and plays the "button_Touch" sound
    /// before leaving.
    /// </summary>
    void MoveToHeorLobby()
	{
        Camera_Control.Enable(false);
        SoundManager.SoundPlay_ByName("button_Touch");
		gm.MoveToBack();
	}
    
    /* 페이지 Post Event ==========================================================================================*/
    
    public override void Post_Before_Appear()
    {
        // Only the request is sent here; willAppear reads HeroData, so the displayed values depend
        // on that data being current when willAppear runs.
        Request_UpdateHeroSummaryTable();
    }

    /*==========================================================================================*/
    public override void willAppear()
    {
        // Physical attack is the total minus the six elemental parts. For example, attack_sum 100
        // with ice 10, fire 5 and the other four at 0 gives 100 - 15 = 85. int.Parse throws a
        // FormatException if any of these seven values is not an integer string, and that stops
        // every text update below.
        int calc_Atack = int.Parse(HeroData.select("attack_sum")) - ( int.Parse(HeroData.select("attack_ice")) + int.Parse(HeroData.select("attack_fire")) + int.Parse(HeroData.select("attack_poison")) + int.Parse(HeroData.select("attack_light")) + int.Parse(HeroData.select("attack_dark")) + int.Parse(HeroData.select("attack_undead")));
        
        EventManager.Change_TextMesh(m_Text_HeroName, HeroData.select("name"));
        // Experience, splash chance and resistance are passed through Util.SB with "%", while the
        // two discount values use Change_TextMesh_Percent instead.
        EventManager.Change_TextMesh(m_Text_ExpPercent, Util.SB(HeroData.select("add_exp"),"%"));

        //퀘스트 능력치
        EventManager.Change_TextMesh(m_Text_Parameter_QuestHealth, HeroData.select("health/0"));
        EventManager.Change_TextMesh(m_Text_Parameter_QuestStrength, HeroData.select("strength/0"));
        EventManager.Change_TextMesh(m_Text_Parameter_QuestIntellect, HeroData.select("intellect/0"));
        EventManager.Change_TextMesh(m_Text_Parameter_QuestCommand, HeroData.select("command/0"));
        EventManager.Change_TextMesh(m_Text_Parameter_QuestCharm, HeroData.select("charm/0"));

        //킹덤 능력치
        EventManager.Change_TextMesh(m_Text_Parameter_KingStrength, HeroData.select("strength/1"));
        EventManager.Change_TextMesh(m_Text_Parameter_KingIntellect, HeroData.select("intellect/1"));
        EventManager.Change_TextMesh(m_Text_Parameter_KingCommand, HeroData.select("command/1"));
        EventManager.Change_TextMesh(m_Text_Parameter_KingCharm, HeroData.select("charm/1"));

        // The item and hiring discounts use the dedicated percent helper and not the Util.SB form
        // used elsewhere.
        EventManager.Change_TextMesh_Percent(m_Text_Parameter_Charm_ItemSale, HeroData.select("item_discount"));
        EventManager.Change_TextMesh_Percent(m_Text_Parameter_EmploymentSale, HeroData.select("sub_hero_discount"));

        //공격력
        EventManager.Change_TextMesh(m_Text_Parameter_Total_Atack, HeroData.select("attack_sum"));
        // This is the only displayed value computed on the client, so it can disagree with the
        // server's attack_sum if new elemental keys are added without updating the subtraction.
        EventManager.Change_TextMesh(m_Text_Parameter_Phtsic_Attack, calc_Atack.ToString());
        EventManager.Change_TextMesh(m_Text_Parameter_Ice_Attack, HeroData.select("attack_ice"));
        EventManager.Change_TextMesh(m_Text_Parameter_Fire_Attack, HeroData.select("attack_fire"));
        EventManager.Change_TextMesh(m_Text_Parameter_Poison_Attack, HeroData.select("attack_poison"));
        EventManager.Change_TextMesh(m_Text_Parameter_Light_Attack, HeroData.select("attack_light"));
        EventManager.Change_TextMesh(m_Text_Parameter_Dark_Attack, HeroData.select("attack_dark"));
        EventManager.Change_TextMesh(m_Text_Parameter_Undead_Attack, HeroData.select("attack_undead"));
        EventManager.Change_TextMesh(m_Text_Parameter_Critical_Attack, HeroData.select("critical"));
        EventManager.Change_TextMesh(m_Text_Parameter_Splash_Chance, Util.SB(HeroData.select("splash_chance"),"%"));

        //방어력
        EventManager.Change_TextMesh(m_Text_Parameter_Base_DEF, HeroData.select("defence"));
        EventManager.Change_TextMesh(m_Text_Parameter_Ice_DEF, HeroData.select("defence_ice"));
        EventManager.Change_TextMesh(m_Text_Parameter_Fire_DEF, HeroData.select("defence_fire"));
        EventManager.Change_TextMesh(m_Text_Parameter_Poison_DEF, HeroData.select("defence_poison"));
        EventManager.Change_TextMesh(m_Text_Parameter_Light_DEF, HeroData.select("defence_light"));
        EventManager.Change_TextMesh(m_Text_Parameter_Dark_DEF, HeroData.select("defence_dark"));

        // Resilience, healing power and heal time read the gen_hp, heal and heal_chance keys, so
        // the labels and keys differ and must be matched by name.
        EventManager.Change_TextMesh(m_Text_Parameter_Resilience, HeroData.select("gen_hp"));
        EventManager.Change_TextMesh(m_Text_Parameter_HealingPower, HeroData.select("heal"));
        EventManager.Change_TextMesh(m_Text_Parameter_Heal_Time, HeroData.select("heal_chance"));
        EventManager.Change_TextMesh(m_Text_Parameter_Heist, HeroData.select("haste"));
        EventManager.Change_TextMesh(m_Text_Parameter_Sleep, HeroData.select("sleep"));
        EventManager.Change_TextMesh(m_Text_Parameter_Freezing, HeroData.select("freeze"));
        EventManager.Change_TextMesh(m_Text_Parameter_Horror, HeroData.select("fear"));
        EventManager.Change_TextMesh(m_Text_Parameter_Curse, HeroData.select("curse"));
        EventManager.Change_TextMesh(m_Text_Parameter_Resistance, Util.SB(HeroData.select("resist"),"%"));

        // Touch-area handoff happens only on the first willAppear, because it nulls mTouchArea,
        // and later calls fall through the null check.
        Init_Camera_Scroll();
        // Both inputs are switched off for the rest of willAppear, and appear switches them back
        // on, so nothing scrolls while the page is still being set up.
        mScroller.enable = false;
        Camera_Control.Enable(false);

        mScrollHeight = 1760.0f;

        // The height is pushed only after it is set, so the scroller is re-initialised with 1760
        // each time the page is about to appear.
        InitScrollHeight();
    }

    /// <summary>
    /// Like Init_Camera_Scroll but without setting Delegate or the camera view area; once either
    /// method runs, mTouchArea is null and the other does nothing.
    /// </summary>
    public void InitScrollTouchArea()
    {
        if( mTouchArea != null ) {
            mScroller.touchArea = mTouchArea;
            GameObject.Destroy(mTouchArea);
            mTouchArea = null;
        }
    }
    
    /// <summary>
    /// DimensionY is assigned before Comit and init are called, so both run with the current
    /// mScrollHeight.
    /// </summary>
    public void InitScrollHeight()
    {
        mScroller.DimensionY = mScrollHeight;
        mScroller.Comit();
        mScroller.init();
	}

    void Request_UpdateHeroSummaryTable()
    {
        // The form carries only the "request" field set to "herosummary"; gm.URL sends it.
        WWWForm form = Util.Post("request", "herosummary");
        gm.URL(form);
    }
    
    /// <summary>
    /// This is the only place where scroller and camera input are switched on.
    /// </summary>
    public override void appear()
    {
        mScroller.enable = true;
        Camera_Control.Enable(true);
    }

    public override void disappear()
    {
        // The page's class name is passed as a string, so renaming the class without changing this
        // string would cut the link.
        StatusData.IsTryPostTrue("PageHeroSummary");
    }

    /// <summary>
    /// No periodic refresh is done here, so the shown values change only when willAppear runs
    /// again.
    /// </summary>
    public override void updatePage()
    {

    }// updatePage

    /// <summary>
    /// The touch area is shared by scroller and camera: the scroller takes it as its touch source
    /// and this page as its delegate, and the camera takes it as its view area.
    /// </summary>
    void Init_Camera_Scroll()
    {
        if( mTouchArea != null ) {
            // 터치를 가지고 갔으므로 옵션 스크롤러를 아예 지워버리고..
            mScroller.touchArea = mTouchArea;
            // The page itself is set as the scroller's delegate only in this path, not in
            // InitScrollTouchArea.
            mScroller.Delegate = this;

            Camera_Control.viewArea = mTouchArea;
            // The reference is cleared right after the object is destroyed, so this block runs at
            // most once per page instance.
            GameObject.Destroy(mTouchArea);
            mTouchArea = null;
        }
    }
}
