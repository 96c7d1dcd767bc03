/*
 * Drives the city screen: it reads the hero's owned cities and per-city values from HeroData and
 * shows the selected city's name, loyalty, prosperity, income, buff counts, collect timers, peace
 * time and running upgrades. It opens the city hall, construction and wizard tower panels as
 * static instances created on first use under the main camera. Every server call builds a WWWForm,
 * sends it with gm.URL and records a SeverCommunication tag; success_Recv_Data switches on that
 * tag to refresh the matching panel, then resets it to None. willAppear and Update_CityPage must
 * rebuild the city lists, then the icon bar, then the current city number before drawing, because
 * each step reads fields the previous one fills. Update polls four Alarm countdowns every frame,
 * and a countdown reaching zero refreshes the buttons or asks the server for completed upgrades.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PageCity : PageManager
{
	/// <summary>
	/// Highest city slot number scanned by Save_OwnsCityNumber and Save_OwnsCityNumberAndName,
	/// which check slots 1 to 24 inclusive; Create_BuildingMaxLevelList also reuses it as the level
	/// cap of the first seven buildings.
	/// </summary>
	private const int MAXCITYCOUNT = 24;

	/// <summary>
	/// Set by MoveToCitySummary only when the summary is opened while PageState is "CityHall";
	/// disappear reads it to choose m_bCheckClosingPage, and willAppear clears it again.
	/// </summary>
	public bool m_bCheckSummaryInCityHall = false;

	/// <summary>
	/// Static, so it keeps its value while this page is swapped out; the values compared in this
	/// class are "CityHall", "WizardTower" and "CityConstruction".
	/// </summary>
	static string m_strPageState = null;

	/// <summary>
	/// Only one tag is held at a time, so sending a second request before the first reply arrives
	/// replaces the tag and the first reply is handled as the second.
	/// </summary>
	enum SeverCommunication
	{
		None,
		Command_ChangeCityName_NeedCrystal,
		Request_CityHallInformation,
		Command_Start_ReduceBuildTime,
		Command_Cancle_ReduceBuildTime,
		Request_Refresh_ReduceBuildTime,
		Command_Start_CraftCrystal,
		Command_Cancle_CraftCrystal,
		Request_CompleateCraftCrystal,
		Command_DestroyCity,
		Request_CityCunstructionInformation,
		Command_BuildStart,
		Command_ImmadiatlyBuild,
		Request_CityWizardTowerInformation,
		Compleate_WizardTowerResearch,
		Command_ResearchdStart,
		Request_CityCollect,
		Request_PeaceTimeCancle,
		Command_IncreaseMaxBuildCount,
		Request_ColmpleateBuilding,
        Request_CompleteUpgrade
	}

	/// <summary>
	/// PopUp_appear and PopUp_disappear read this to pick a scroller, willAppear reopens the city
	/// hall when it equals "CityHall", and Update_DeleteCity clears it.
	/// </summary>
	public static string PageState
	{
		get{ return m_strPageState;}
		set{ m_strPageState = value;}
	}

	/// <summary>
	/// Race code of the portrait last drawn; Update_CityImage compares against it and only swaps
	/// the sprite when the stored race differs.
	/// </summary>
	string mRace = string.Empty;

	int mBuffNum = -1;
	/// <summary>
	/// Six text rows filled in Awake from children whose names end in 0 to 5;
	/// Update_Text_CityUpgrade writes a research row and then one row per building under
	/// construction.
	/// </summary>
	tk2dTextMesh[] Text_CityUpgradeArray = new tk2dTextMesh[6];

	/// <summary>
	/// Recounted from zero in IsNeed_PopRiseMaxPopWindow on each build attempt; the
	/// CurrentBuidCount setter clamps negative values to 0.
	/// </summary>
	int m_CurrentBuidCount = 0;
	int m_BuilMaxCount = 0;

	/// <summary>
	/// Set by Check_BuildMaxCount to true only when build_limit is exactly 3;
	/// IsNeed_PopRiseMaxPopWindow needs it to show the capacity upgrade popup.
	/// </summary>
	bool m_IsPosibleRiseBuildMaxCount = false;
	bool m_IsOpenedPageCity = false;
	/// <summary>
	/// Static; disappear sets it to false when the page is left for the summary from the city hall,
	/// and true otherwise, but only when the city hall panel exists.
	/// </summary>
	public static bool m_bCheckClosingPage = false;

	/// <summary>
	/// Number of owned cities, taken from m_CityInfoDic.Count in Count_OwnsCitys and passed to the
	/// icon bar and PageCollect.
	/// </summary>
	public int m_CityCount = 0;
	public string m_HeroName = null;
	public string m_BuildingName = null; // CityHall, Farm 같이 관련 Pop_Information 창과 연관 되어 있다.
	int m_BuildingIndex = 0; // 클릭 한 건물의 Index 번호
	/// <summary>
	/// These describe the building last chosen by the construction panel; Pop_BuildingInformation
	/// copies them into its popup, and m_BuildingNumber and m_NeedCrystal_ImmadiatlyBuild feed the
	/// build commands and crystal popups.
	/// </summary>
	int m_Current_BuildingMaxLevel = 0;
	int m_SelectedCityButtonNumber = 0;
	string m_NextBuildingBuildCost = null;
	int m_BuildingBuildTotalTime = 0;
	int m_BuildingNumber = 0;
	int m_NeedCrystal_ImmadiatlyBuild = 0;

	/// <summary>
	/// Research counterparts of the building fields above; Pop_RearchTownInformation copies them
	/// into its popup and Command_ResearchdStart sends m_ResearchTowerNumber.
	/// </summary>
	public string m_ResearchTowerName = null;

	int m_ResearchTowerNumber = 0;
	int m_Current_ResearchTowerMaxLevel = 0;
	int m_ResearchTowerIndex = 0; // 클릭 한 건물의 Index 번호
	string m_NextResearchTowerCost;
	int m_ResearchTowerResearchTotalTime = 0;

	// 보유하고 있는 도시 리스트들의 갯수에 대한 정보들
	public int m_Current_CityNumber = 0;
	public string m_Current_CityName = null;
	public string m_City_Prosperity_Sum = null;
	public string m_City_Prosperity_Max = null;

	// 화면의 보여지는 요소의 요소에대함 
	tk2dSprite Sprite_Portrait = null;

	tk2dButton m_CityName_Button = null;
	UILabel m_Text_CityName = null;
	tk2dTextMesh m_Text_MoveToMap = null;
	tk2dTextMesh m_Text_Loyalty = null;
	tk2dTextMesh m_Text_Prosperity = null;
	tk2dTextMesh m_Text_Income = null;

	tk2dTextMesh m_Text_HeroBuffNum = null;

	tk2dTextMesh m_Text_AllyBuffNum = null;

	GameObject m_Collection = null;

	GameObject m_Collection_RemainTime = null;

	tk2dTextMesh m_Collect_RemainTime = null;

	GameObject m_AllianceCollection = null;

	GameObject m_AllianceCollection_RemainTime = null;

	tk2dTextMesh m_CollectAlly_RemainTime = null;

	tk2dTextMesh m_Text_AllianceBuffCount = null;

	tk2dTextMesh m_Text_buffHeroCount = null;

	GameObject m_CityInfo_BackGround_Normal = null;

	GameObject m_CityInfo_BackGround_DisplayPeaceTime = null;

	tk2dTextMesh m_Text_PeaceTime = null;

	GameObject m_Button_PosibleMultyCity = null;

	/// <summary>
	/// Peace time last read for the current city; a positive value switches the info background to
	/// the peace display.
	/// </summary>
	int m_PeaceTime = 0;

	/// <summary>
	/// Smallest nonzero remaining time among the research and constructions seen in the last
	/// Update_Text_CityUpgrade pass; 0 means nothing is running.
	/// </summary>
	float MinimumRemainTime = 0f;

	/// <summary>
	/// Polled each frame through update(); on a true result its setp value is shown as text, and a
	/// time of 0 ends the personal collect wait.
	/// </summary>
	Alarm m_collectTime = new Alarm();

	Alarm m_allyCollectTime = new Alarm();

	Alarm m_CityPeaceTime = new Alarm();

	/// <summary>
	/// Armed with MinimumRemainTime by Set_UpgradeRemainTime; when its time reaches 0
	/// Check_UpgradeRemainTime asks the server for completed upgrades.
	/// </summary>
	Alarm UpgradeRemainTime = new Alarm();

	// 스크립트 내부에서 사용하는 변수
	SeverCommunication severCommunication = SeverCommunication.None;
	/// <summary>
	/// Slot numbers (1 to 24) of owned cities in ascending order; the selected button number minus
	/// one indexes it.
	/// </summary>
	List<int> m_CityNumberList = null;
	/// <summary>
	/// City names in the same order as m_CityNumberList, so both lists share indexes.
	/// </summary>
	List<string> m_CityNames = null;
	/// <summary>
	/// Keyed 1 to n, one entry per owned city; only its Count is read, to set m_CityCount.
	/// </summary>
	Dictionary<int, List<string>> m_CityInfoDic = new Dictionary<int, List<string>>();
	List<string> mapLocationList = null;

	// 선언된 GameObject 참조 선언
	CitySelectBar citySelectBar = null;
	GameObject mainCamera = null;
	GameObject m_CityHallObject = null;
	/// <summary>
	/// The three panel references are static, so a single instance of each is shared and survives
	/// page switches; each is created lazily by its Pop method.
	/// </summary>
	public static CityHall cityHall = null;
	GameObject m_CityCunstruction = null;
	public static CityConstruction cityConstruction = null;
	GameObject m_WizardTower = null;
	public static WizardTower wizardTower = null;

	/// <summary>
	/// The four building lists hold ten entries each in the same order, so index i names one
	/// building in every list; the English names form HeroData keys such as
	/// city/farm/remain_time/&lt;city&gt;.
	/// </summary>
	public List<string> m_BuildingNameList_Kor = null;
	public List<string> m_BuildingNameList_Eng = null;
	public List<int> m_BuildingMaxLevelList = null;
	public List<string> m_BuildingFileNameList = null;

	tk2dTextMesh Text_WizardTowerButton = null;
	tk2dTextMesh Text_UgradeRemainTime = null;

	public int CurrentBuidCount
	{
		get{ return m_CurrentBuidCount;}
		// Negative assignments are stored as 0.
		set{ m_CurrentBuidCount = value < 0 ? 0 : value;}
	}

	public int BuilMaxCount
	{
		get{ return m_BuilMaxCount;}
		set{ m_BuilMaxCount = value;}
	}

	public bool IsOpenedPageCity
	{
		get{ return m_IsOpenedPageCity;}
	}

	public string BuildingName
	{
		get{ return m_BuildingName;}
		set{ m_BuildingName = value;}
	}

	public int BuildingIndex
	{
		get{ return m_BuildingIndex;}
		set{ m_BuildingIndex = value;}
	}

	public int Current_BuildingMaxLevel
	{
		get{ return m_Current_BuildingMaxLevel;}
		set{ m_Current_BuildingMaxLevel = value;}
	}

	public int SelectedCityButtonNumber
	{
		get{ return m_SelectedCityButtonNumber;}
		set{ m_SelectedCityButtonNumber = value;}
	}

	public string NextBuildingBuildCost
	{
		get{ return m_NextBuildingBuildCost;}
		set{ m_NextBuildingBuildCost = value;}
	}

	public int BuildingBuildTotalTime
	{
		get{ return m_BuildingBuildTotalTime;}
		set{ m_BuildingBuildTotalTime = value;}
	}

	public int BuildingNumber
	{
		get{ return m_BuildingNumber;}
		set{ m_BuildingNumber = value;}
	}

	public int NeedCrystal_ImmadiatlyBuild
	{
		get{ return m_NeedCrystal_ImmadiatlyBuild;}
		set{ m_NeedCrystal_ImmadiatlyBuild = value;}
	}

	public string ResearchTowerName
	{
		get{ return m_ResearchTowerName;}
		set{ m_ResearchTowerName = value;}
	}

	public int ResearchTowerNumber
	{
		get{ return m_ResearchTowerNumber;}
		set{ m_ResearchTowerNumber = value;}
	}

	public int Current_ResearchTowerMaxLevel
	{
		get{ return m_Current_ResearchTowerMaxLevel;}
		set{ m_Current_ResearchTowerMaxLevel = value;}
	}

	public int ResearchTowerIndex
	{
		get{ return m_ResearchTowerIndex;}
		set{ m_ResearchTowerIndex = value;}
	}

	public string NextResearchTowerCost
	{
		get{ return m_NextResearchTowerCost;}
		set{ m_NextResearchTowerCost = value;}
	}

	public int ResearchTowerResearchTotalTime
	{
		get{ return m_ResearchTowerResearchTotalTime;}
		set{ m_ResearchTowerResearchTotalTime = value;}
	}

	/// <summary>
	/// Caches child UI components by object name, builds the four building lists and starts with
	/// the first city button selected; the draw methods assume these references are set before
	/// willAppear runs.
	/// </summary>
	void Awake()
	{
		m_SelectedCityButtonNumber = 1; // 시작 할 때는 첫번째 버튼이 선택된 도시이다.
		Sprite_Portrait = Util.FindComponent<tk2dSprite>(this.gameObject, "0101_PortraitPlane");
		m_CityName_Button = Util.FindComponent<tk2dButton>(this.gameObject, "01_CityName_Button");
		m_Text_CityName = Util.FindComponent<UILabel>(this.gameObject, "01_Text_CityName");
		m_Text_MoveToMap = Util.FindComponent<tk2dTextMesh>(this.gameObject, "01_Text_MoveToMap");
		m_Text_Loyalty = Util.FindComponent<tk2dTextMesh>(this.gameObject, "01_Text_Loyalty");
		m_Text_Prosperity = Util.FindComponent<tk2dTextMesh>(this.gameObject, "02_Text_Prosperity");
		m_Text_Income = Util.FindComponent<tk2dTextMesh>(this.gameObject, "03_Text_Income");
		m_Text_HeroBuffNum = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_AllianceBuffCount");
		m_Text_AllyBuffNum = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_buffHeroCount");
		m_Collection = Util.FindComponent<GameObject>(this.gameObject, "05_CollectionArea");
		m_Collection_RemainTime = Util.FindComponent<GameObject>(this.gameObject, "05_Collection_RemainTimeArea");
		m_Collect_RemainTime = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Collect_RemainTime");
		m_AllianceCollection = Util.FindComponent<GameObject>(this.gameObject, "06_AllianceCollectionArea");
		m_AllianceCollection_RemainTime = Util.FindComponent<GameObject>(this.gameObject, "06_AllianceCollection_RemainTimeArea");
		m_CollectAlly_RemainTime = Util.FindComponent<tk2dTextMesh>(this.gameObject, "CollectAlly_RemainTime");
		m_Text_AllianceBuffCount = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_AllianceBuffCount");
		m_Text_buffHeroCount = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_buffHeroCount");
		m_CityInfo_BackGround_Normal = Util.FindComponent<GameObject>(this.gameObject, "03_CityInfo_BackGround_Normal");
		m_CityInfo_BackGround_DisplayPeaceTime = Util.FindComponent<GameObject>(this.gameObject, "04_CityInfo_BackGround_DisplayPeaceTime");
		m_Text_PeaceTime = Util.FindComponent<tk2dTextMesh>(this.gameObject, "05_Text_PeaceTime");
		m_Button_PosibleMultyCity = FindComponent<GameObject>("04_Button_PosibleMultyCity");

		Text_WizardTowerButton = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_WizardTower");

		// Row names are built as the prefix plus 0 to 5, matching the six slots of
		// Text_CityUpgradeArray.
		for(int i = 0; i < 6; i++)
		{
			Text_CityUpgradeArray[i] = Util.FindComponent<tk2dTextMesh>(this.gameObject, Util.StringBuild("05_Text_CityUpgradeArray_",i.ToString()));
		}

		// The lists are built once here, before any Update_Text_CityUpgrade pass reads them by
		// index.
		Create_BuildingName_Kor();
		Create_BuildingName_Eng();
		Create_BuildingMaxLevelList();
		Create_BuildingFileNameList();

		m_IsOpenedPageCity = false;
	}

	/// <summary>
	/// Each helper does nothing on a frame where its alarm's update() returns false, so the four
	/// timers run independently.
	/// </summary>
	void Update()
	{
		Display_ReduceTime_Collect();
		Display_ReduceTime_CollectAll();
		Display_ReduceTime_CityPeaceTime();
        Check_UpgradeRemainTime();
	}

    /// <summary>
    /// Fires once the soonest running research or construction, loaded by Set_UpgradeRemainTime,
    /// reaches zero; the reply runs the Request_CompleteUpgrade case, which redraws the rows and
    /// rearms this timer.
    /// </summary>
    void Check_UpgradeRemainTime()
    {
        if( UpgradeRemainTime.update() )
        {
            if (UpgradeRemainTime.time == 0.0f)
            {
                WWWForm form = Util.Post("request", "crI:cbD:r1");
                gm.URL(form);
                severCommunication = SeverCommunication.Request_CompleteUpgrade;
            }
        }
    }

	/// <summary>
	/// At zero, Set_CityPeaceSituation rereads peace_time from HeroData, rearming the timer if it
	/// is still positive or restoring the normal background otherwise.
	/// </summary>
	void Display_ReduceTime_CityPeaceTime()
	{
		if( m_CityPeaceTime.update() )
		{
			EventManager.Change_TextMesh(m_Text_PeaceTime, EventManager.Time_Display_All(m_CityPeaceTime.setp) );

			if (m_CityPeaceTime.time == 0.0f)
			{
				Set_CityPeaceSituation();
			}//if
		}//if
	}//Display_ReduceTime_CityPeaceTime()


	/// <summary>
	/// At zero, Set_AllCollectButtons rechecks the stored collect times and shows the collect
	/// button again when collect_time reads 0.
	/// </summary>
	void Display_ReduceTime_Collect()
	{
		if( m_collectTime.update() )
		{
			EventManager.Change_TextMesh(m_Collect_RemainTime, EventManager.Time_Display_All(m_collectTime.setp) );

			if (m_collectTime.time == 0.0f)
			{
				Set_AllCollectButtons();
			}//if
		}//if
	}//Display_ReduceTime_Collect()

	/// <summary>
	/// Same as the personal collect countdown but for the alliance timer; both call the same
	/// refresh, which re-evaluates both buttons.
	/// </summary>
	void Display_ReduceTime_CollectAll()
	{
		if( m_allyCollectTime.update() )
		{
			EventManager.Change_TextMesh(m_CollectAlly_RemainTime, EventManager.Time_Display_All(m_allyCollectTime.setp) );

			if (m_allyCollectTime.time == 0.0f)
			{
				Set_AllCollectButtons();
			}//if
		}//if
	}//Display_ReduceTime_CollectAll()


	/// <summary>
	/// The ally buff page reads HeroName, so it is fetched with creation allowed and filled before
	/// the move starts.
	/// </summary>
	void MoveToPageSkillBuffAlly()
	{
		PageSkillBuffAlly skillAlliance = (PageSkillBuffAlly) GMPage.Get("PageSkillBuffAlly", true);
		skillAlliance.HeroName = m_HeroName;
		gm.MoveToPage("PageSkillBuffAlly", 0.25f);
	}

	void MoveToPageSkillBuff()
	{
		gm.MoveToPage("PageSkillBuff", 0.25f);
	}

	/// <summary>
	/// Sends no request; the panel is opened from HeroData already held on the client.
	/// </summary>
	void MoveToCityHall()
	{
		Request_CitiHallInformation();
	}

	/// <summary>
	/// While a popup is shown, the open panel's scroller is disabled so drags do not scroll the
	/// list behind it; PopUp_disappear re-enables it. A null or empty state, or "CityHall", changes
	/// nothing.
	/// </summary>
	public override void PopUp_appear ()
	{
		if(string.IsNullOrEmpty(PageState))
		{
			return;
		}//if

		if(PageState.Equals("WizardTower"))
		{
			if(WizardTower.scroller != null)
			{
				WizardTower.scroller.enable = false;
			}
		}
		else if(PageState.Equals("CityConstruction"))
		{
			if(CityConstruction.scroller != null)
			{
				CityConstruction.scroller.enable = false;
			}
		}
	}

	public override void PopUp_disappear ()
	{
		if(string.IsNullOrEmpty(PageState))
		{
			return;
		}//if

		if(PageState.Equals("WizardTower"))
		{
			if(WizardTower.scroller != null)
			{
				WizardTower.scroller.enable = true;
			}
		}
		else if(PageState.Equals("CityConstruction"))
		{
			if(CityConstruction.scroller != null)
			{
				CityConstruction.scroller.enable = true;
			}
		}
	}
	
	//CityHall
	public void Etc_PopCityHall(bool _isShow = true)
	{
		if(cityHall == null)
		{
			mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
			UnityEngine.Object objCityHall = Resources.Load("04_PagePrefab/City/CityHall");
			m_CityHallObject = (GameObject)Instantiate(objCityHall);

			cityHall = m_CityHallObject.GetComponent<CityHall>();
			// If the prefab carries no CityHall component one is added by name, so cityHall is set
			// before it is used below.
			if(cityHall == null)
			{
				cityHall = (CityHall)m_CityHallObject.AddComponent("CityHall");
			}//if
			cityHall.transform.parent = mainCamera.transform;
			cityHall.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}//if
		
		cityHall.Current_CityNumber = m_Current_CityNumber;
		cityHall.Call_Etc_PopCityHall(_isShow);
    }

	/// <summary>
	/// Overwrites the three header meshes with city hall figures: hero prosperity total over max,
	/// this city's accrued prosperity, and honor crystal count. Update_CityContents writes
	/// different figures into the same meshes, so whichever runs last wins.
	/// </summary>
	void ChangeInformation_ToCityHall()
	{
		string prosperity_sum = HeroData.select(Util.SB("prosperity_sum"));
		string prosperity_max = HeroData.select(Util.SB("prosperity_max"));
		string prosperity_current = HeroData.select(Util.SB("city/prosperity_accrue/", m_Current_CityNumber.ToString()));

		string honor = HeroData.select(Util.SB("honor_crystal"));
		EventManager.Change_TextMesh(m_Text_Loyalty, Util.SB("繁荣度 ", prosperity_sum, " / ", prosperity_max));
		EventManager.Change_TextMesh_Grade(m_Text_Prosperity, Util.SB("累计繁荣度 ", prosperity_current), 1);
		EventManager.Change_TextMesh(m_Text_Income, Util.SB("光荣水晶 ", honor));
	}//ChangeInformation_ToCityHall


	void MoveToCityConstruction()
	{
		SoundManager.SoundPlay_ByName("Build_View");
		ETC_PopCityConstructionAndPosition();
	}//MoveToCityConstruction

	void MoveToWizardTower()
	{
		SoundManager.SoundPlay_ByName("Magic_Tower_View");
		ETC_PopWizardTowerAndPosition();
	}

	/// <summary>
	/// The request string embeds the current city number twice; the reply case reopens the
	/// construction panel through ETC_PopCityConstruction.
	/// </summary>
	public void Request_ColmpleateBuilding()
	{
		WWWForm form = Util.Post("request", Util.SB("r1:cbD-", m_Current_CityNumber.ToString(),":cbI-", m_Current_CityNumber.ToString()));
		gm.URL(form);
		severCommunication = SeverCommunication.Request_ColmpleateBuilding;
	}

	/// <summary>
	/// The reply case calls ETC_PopCityConstructionAndPosition, which creates the panel if needed
	/// and resets its scroll height.
	/// </summary>
	public void Request_CitiConstructionInformation()
	{
		WWWForm form = Util.Post("request", Util.SB("cbD-", m_Current_CityNumber.ToString()));
		gm.URL(form);
		severCommunication = SeverCommunication.Request_CityCunstructionInformation;
	}//Request_CitiConstructionInformation()

	/// <summary>
	/// The reply case calls ETC_PopWizardTowerAndPosition, which creates the tower panel if needed
	/// and resets its scroll height.
	/// </summary>
	public void Request_CitiWizardTowerInformation()
	{
		WWWForm form = Util.Post("request", Util.SB("crI-", m_Current_CityNumber.ToString()));
		gm.URL(form);
		severCommunication = SeverCommunication.Request_CityWizardTowerInformation;
	}//Request_CitiWizardTowerInformation()

	/// <summary>
	/// The reply case calls ETC_PopWizardTower, which refreshes the existing tower panel without
	/// resetting its scroll.
	/// </summary>
	public void Compleate_WizardTowerResearch()
	{
		WWWForm form = Util.Post("request", Util.SB("r1:crI-", m_Current_CityNumber.ToString(),":cbI-", m_Current_CityNumber.ToString()));
		gm.URL(form);
		severCommunication = SeverCommunication.Compleate_WizardTowerResearch;
	}
	
	/// <summary>
	/// Same lazy creation as the city hall; unlike ETC_PopCityConstruction it also calls
	/// InitScrollHeight, so the list starts at its initial scroll height when the panel is first
	/// shown.
	/// </summary>
	void ETC_PopCityConstructionAndPosition()
	{
		if(cityConstruction == null)
		{
			mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
			UnityEngine.Object objCityConstruction = Resources.Load("04_PagePrefab/City/CityConstruction");
			m_CityCunstruction = (GameObject)Instantiate(objCityConstruction);

			cityConstruction = m_CityCunstruction.GetComponent<CityConstruction>();
			if(cityConstruction == null)
			{
				cityConstruction = (CityConstruction)m_CityCunstruction.AddComponent("CityConstruction");
			}//if
			cityConstruction.transform.parent = mainCamera.transform;
			cityConstruction.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}//if
		
		cityConstruction.Current_CityNumber = m_Current_CityNumber;
		cityConstruction.Call_Etc_PopCityConstruction();
		cityConstruction.InitScrollHeight();
	}//ETC_PopCityConstructionAndPosition()

	/// <summary>
	/// Dereferences the static panel without a null check, so it must only run after
	/// ETC_PopCityConstructionAndPosition has created it; it refreshes contents while keeping the
	/// scroll position.
	/// </summary>
	public void ETC_PopCityConstruction()
	{
		cityConstruction.Current_CityNumber = m_Current_CityNumber;
		cityConstruction.Call_Etc_PopCityConstruction();
	}//ETC_PopCityConstruction()

	/// <summary>
	/// Same lazy creation as the construction panel, followed by StartClass and a scroll height
	/// reset.
	/// </summary>
	void ETC_PopWizardTowerAndPosition()
	{
		if(wizardTower == null)
		{
			mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
			UnityEngine.Object objWizardTower = Resources.Load("04_PagePrefab/City/WizardTower");
			m_WizardTower = (GameObject)Instantiate(objWizardTower);
			
			wizardTower = m_WizardTower.GetComponent<WizardTower>();
			if(wizardTower == null)
			{
				wizardTower = (WizardTower)m_WizardTower.AddComponent("WizardTower");
			}//if
			wizardTower.transform.parent = mainCamera.transform;
			wizardTower.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}//if
		wizardTower.Current_CityNumber = m_Current_CityNumber;
		wizardTower.StartClass();
		wizardTower.InitScrollHeight();
	}//ETC_PopWizardTowerAndPosition()

	/// <summary>
	/// Uses the static tower without a null check, so ETC_PopWizardTowerAndPosition must have run
	/// first.
	/// </summary>
	void ETC_PopWizardTower()
	{
		wizardTower.Current_CityNumber = m_Current_CityNumber;
		wizardTower.StartClass();
	}//ETC_PopWizardTower()

	void MoveToCityResearch()
	{
		gm.MoveToPage("PageCityResearch", 0.25f);
	}

	/// <summary>
	/// Passes the selected button so the army page opens on the same city; setting NextPageName to
	/// "PageArmy" makes Post_Before_Appear skip the data request when the player comes back.
	/// </summary>
	void MoveToCityArmy()
	{
		NextPageName = "PageArmy";
		PageArmy page = (PageArmy) GMPage.Get("PageArmy", true);
		page.SelectedCityButtonNumber = SelectedCityButtonNumber;
		gm.MoveToPage("PageArmy", 0.25f);
	}

	void MoveToChat()
	{
		gm.MoveToPage("PageChat", 0.25f);
	}

	/// <summary>
	/// The summary page gets the city slot number, not the button index.
	/// </summary>
	void MoveToCitySummary()
	{
		PageCitySummary pag = (PageCitySummary) GMPage.Get("PageCitySummary",true);
		pag.m_CityNumber = m_Current_CityNumber;
		if(PageState == "CityHall")
			m_bCheckSummaryInCityHall = true;
		gm.MoveToPage("PageCitySummary", 0.25f);
	}//MoveToCitySummary

	/// <summary>
	/// Hands PageCollect the current city, count, slot list and names, and sets NextPageName so the
	/// return trip skips the data request in Post_Before_Appear.
	/// </summary>
	void MoveToCollect()
	{
		foreach(int cityNumber in m_CityNumberList) {
			Debug.LogWarning("cityNumber : " + cityNumber);
		}
		PageCollect page = (PageCollect) GMPage.Get("PageCollect", true);
		page.CurrentCityNumber = m_Current_CityNumber;
		page.CityCount = m_CityCount;
		page.CityNumberList = m_CityNumberList;
		page.CityNames = m_CityNames;
		NextPageName = "PageCollect";
		gm.MoveToPage("PageCollect", 0.25f);
	}//MoveToCollect

	/// <summary>
	/// NextPageName is one of the values Post_Before_Appear checks, so returning from this page
	/// skips the reload.
	/// </summary>
	void MoveToCollecAlly()
	{
		NextPageName = "PageCollectAlly";
		PageCollectAlly page = (PageCollectAlly) GMPage.Get("PageCollectAlly", true);
		gm.MoveToPage("PageCollectAlly", 0.25f);
	}//MoveToCollecAlly

	/// <summary>
	/// The NextPageName set here is in the skip list of Post_Before_Appear, so returning from the
	/// prosperity page also skips the reload.
	/// </summary>
	void MoveToProsperity()
	{
		NextPageName = "PageCollectAlly";
		gm.MoveToPage("PageProsperityInfo", 0.25f);
	}//MoveToProsperity


	/// <summary>
	/// Sends nothing to the server; it moves straight to the collect page.
	/// </summary>
	void Request_CityCollect()
	{
		MoveToCollect();
	}//Request_CityCollect()


	/// <summary>
	/// The reply case hides the popup and runs Set_CityPeaceSituation, which reads the new peace
	/// time for the current city.
	/// </summary>
	public void Request_PeaceTime_Cancle()
	{
		WWWForm form = Util.Post("do", "town", "cmd", Util.SB("peaceC:", m_Current_CityNumber.ToString()),
		                              "request", "r1");
		gm.URL(form);
		severCommunication = SeverCommunication.Request_PeaceTimeCancle;

		// 평화 시간 해제 명령 후 리얼 카운트를 돌려주라는 요청으로 리퀘스트적인 요소에 넣어준다.
		PageMap.Is_Post_Time(true);
	}//Request_PeaceTime_Cancle()

	/// <summary>
	/// Closes each panel that exists, passing false for both flags. Before closing the city hall it
	/// sets the static m_bCheckClosingPage to false when leaving for the summary and true
	/// otherwise; then it marks the page for StatusData and ends the mini chat.
	/// </summary>
	public override void disappear()
	{
		bool addDispatch = false;
		bool backBtn = false;

		if(cityHall != null)
		{
			m_bCheckClosingPage = m_bCheckSummaryInCityHall ? false : true;
			cityHall.close(addDispatch, backBtn);
		}//if

		if(cityConstruction != null)
		{
			cityConstruction.close(addDispatch, backBtn);
		}//if

		if(wizardTower != null)
		{
			wizardTower.close(addDispatch, backBtn);
		}//if

		StatusData.IsTryPostTrue( "PageCity" );
		MiniChat.Instance.ShowEnd();
	}

	/// <summary>
	/// When returning from the collect, ally collect, prosperity or army pages, it clears
	/// NextPageName and returns without a request. Otherwise the combined request goes out only
	/// when the "PageCity_time" timer reads 0, and that timer is set to 5 first, so an earlier
	/// return reuses the cached HeroData.
	/// </summary>
	public override void Post_Before_Appear()
	{
		if(!string.IsNullOrEmpty(NextPageName))
		{
			if(NextPageName.Equals("PageCollect") 
			   || NextPageName.Equals("PageCollectAlly")
			   || NextPageName.Equals("PageProsperityInfo")
			   || NextPageName.Equals("PageArmy"))
			{
				NextPageName = null;
				return;
			}
		}
		
		if(HeroData.select_time( "PageCity_time" ) == 0)
		{
			HeroData.update("PageCity_time", "5");
			m_HeroName = HeroData.select("name");
			// The hero name is read here and sent with the request; Set_AllyBuffCount and
			// Save_OwnsCityNumberAndName later build keys from m_HeroName.
			WWWForm form = Util.Post("request", "crI:cbD:chI:cbI:r1:mupI:mybfI:muI", "muIName", m_HeroName);
			gm.URL(form);
		}//if
	}//Post_Before_Appear()


	/// <summary>
	/// Plays the town opening animation only while the stored flag equals 1; the flag is deleted
	/// before playing, so the animation runs once. The tutorial start is called on every call.
	/// </summary>
	void First_Tutorial()
	{
		int firstComplete = HeroData.select_int( PageQuestCity.First_Complete );

		// if firstComplete equals 1, play the town opening animation
		if(firstComplete == 1)
		{
			HeroData.delete(PageQuestCity.First_Complete);

			ActionManager.play( "OpenTown", new Vector3(PageManager.POSX(320.0f),PageManager.POSY(480.0f),0.0f));
			ActionManager.ActionEndDelegate = null;
		}//if

		PageTutorial.Tutorial_Start(this.transform, PageTutorial.TYPE_CITY);
	}//First_Tutorial()

	/// <summary>
	/// Order matters: the city lists come first, then the icon bar and the forced button touch,
	/// then the current city number, and only then the drawing that builds HeroData keys from that
	/// number.
	/// </summary>
	public override void willAppear()
	{
		if(citySelectBar == null)
		{
			citySelectBar = this.gameObject.GetComponentInChildren<CitySelectBar>();
		}//if

		// Must precede the icon bar and Extraction_CurrentCityNumber, which read m_CityNumberList
		// and m_CityCount; with zero cities it also moves to the hero lobby.
		Initialize_CityData();
		Update_CityPage_CityIconBar();
		
		// 도시 아이콘 선택 바, 도시 콘텐츠를 리프레쉬(업데이트) 할 때,
		// 선택된 도시 버튼을 강제로 누른다.
		citySelectBar.CityButtonTouch(m_SelectedCityButtonNumber);

		// Resolves m_Current_CityNumber, which every per-city HeroData key below uses.
		Extraction_CurrentCityNumber();
		Update_CityImage();
		Update_CityContents();

		Set_AllCollectButtons();
		Set_BuffIcons();
		Set_CityPeaceSituation();
		SoundManager.SoundPlay_ByName("City_View");

		// 메니저 창 ON
		MiniChat.Instance.ShowReady(false);

		// Reopens the city hall panel when it was the open panel before the page was left,
		// fetching the PageCity instance through GMPage.
		if(PageState == "CityHall")
		{
			PageCity page = (PageCity) GMPage.Get("PageCity",true);
			page.Etc_PopCityHall();
		}//if

		// Marks the page as opened, clears the summary flag set by MoveToCitySummary and unlocks
		// all buttons.
		m_IsOpenedPageCity = true;
		m_bCheckSummaryInCityHall =false;
		gm.isLockAllButtons = false;
	}//willAppear

	/// <summary>
	/// Redraws the contents a second time after the transition, starts the mini chat and empties
	/// the shared page stack.
	/// </summary>
	public override void appear()
	{
		Update_CityContents();
		MiniChat.Instance.ShowStart();
        GM.mPageStack.Clear();
	}//appear

	/// <summary>
	/// Repeats the willAppear rebuild without the forced button touch, collect buttons or sound,
	/// and also redraws the upgrade rows, which rearms the upgrade timer.
	/// </summary>
	public void Update_CityPage()
	{
		Initialize_CityData();
		Update_CityPage_CityIconBar();

		Extraction_CurrentCityNumber();
		Update_CityImage();
		Update_CityContents();
		Set_BuffIcons();

		Set_CityPeaceSituation();
		Update_Text_CityUpgrade();
	}//Update_CityPage()

	/// <summary>
	/// Arms the upgrade countdown with the soonest finish time; with MinimumRemainTime 0 the alarm
	/// is loaded with 0.
	/// </summary>
	void Set_UpgradeRemainTime()
	{
		UpgradeRemainTime.time = MinimumRemainTime;
	}

	/// <summary>
	/// Expects an integer string stored under city/peace_time/&lt;city&gt;; int.Parse throws when
	/// the value is missing or not numeric. A positive value shows the peace background and arms
	/// m_CityPeaceTime; zero or less restores the normal background.
	/// </summary>
	void Set_CityPeaceSituation()
	{
		m_PeaceTime = int.Parse( HeroData.select(Util.SB("city/peace_time/", m_Current_CityNumber.ToString())) );

		if (m_PeaceTime > 0)
		{
			m_CityInfo_BackGround_Normal.SetActiveRecursively(false);
			m_CityInfo_BackGround_DisplayPeaceTime.SetActiveRecursively(true);
			m_Text_PeaceTime.gameObject.SetActiveRecursively(true);

			m_CityPeaceTime.time = m_PeaceTime;
			EventManager.Change_TextMesh(m_Text_PeaceTime, EventManager.Time_Display_All(m_PeaceTime) );
		}//if
		else
		{
			m_CityInfo_BackGround_Normal.SetActiveRecursively(true);
			m_CityInfo_BackGround_DisplayPeaceTime.SetActiveRecursively(false);
			m_Text_PeaceTime.gameObject.SetActiveRecursively(false);
		}//else
	}//Set_CityPeaceSituation()

	
	void Touch_PeaceTime()
	{
		gm.ShowPopUp("PopPeaceCancel");
	}//Touch_PeaceTime()

	/// <summary>
	/// Reads the city's continent and area for PageMap and turns its 1-based cell into row and
	/// column on a grid four cells wide: cell 7 gives column ((7-1)%4)+1 = 3 and row ((7-1)/4)+1 =
	/// 2. A cell of 0 or less leaves GoRow and GoCol unchanged.
	/// </summary>
	public void Touch_MoveCity()
	{
		SoundManager.SoundPlay_ByName("button_Touch");

		PageMap.GoContinet = HeroData.select_int(Util.StringBuild("city/map_pos/", m_Current_CityNumber.ToString()));
		PageMap.GoArea = HeroData.select_int(Util.StringBuild("city/area_pos/", m_Current_CityNumber.ToString()));

		int cityCellPos = HeroData.select_int(Util.StringBuild("city/cell_pos/", m_Current_CityNumber.ToString()));
		if (cityCellPos > 0)
		{
			int col = ((cityCellPos - 1) % 4) + 1;
			int row = ((cityCellPos - 1) / 4) + 1;

			PageMap.GoRow = row;
			PageMap.GoCol = col;
		}//if

		gm.MoveToPage("PageMap", 0.25f);
	}//Touch_MoveCity()

	void Set_BuffIcons()
	{
		Set_AllyBuffCount();
		Set_HeroBuffCount();
	}//Set_BuffIcons()

	/// <summary>
	/// Counts allies whose slot 0 buff id is non-empty, then adds one for the hero's own buff; with
	/// 3 allies of whom 2 have a buff and the hero has one, the count is 3. When the ally list is
	/// null the own buff is not checked and 0 is shown.
	/// </summary>
	void Set_AllyBuffCount()
	{
		int allyBuffCount = 0;

		List<string> allyList = HeroData.select_list(Util.SB("ally_list/", m_HeroName));
		if(allyList != null)
		{
			for(int i = 0; i < allyList.Count; i++)
			{
				if( !string.IsNullOrEmpty( HeroData.select(Util.SB("ally_buff/id/", allyList[i],"/0")) ) )
				{
					allyBuffCount ++;
				}//if
			}//for


			// 자신의 보너스도 합칠것.
			if( !string.IsNullOrEmpty( HeroData.select(Util.SB("ally_buff/id/", m_HeroName,"/0") )) )
			{
				allyBuffCount ++;
			}//if
		}//if

		EventManager.Change_TextMesh(m_Text_AllianceBuffCount, allyBuffCount.ToString());
	}//Set_AllyBuffCount()

	/// <summary>
	/// Starts from the stored buff_num and adds one when the hero's own slot 0 alliance buff id is
	/// non-empty; 4 plus an own buff shows 5.
	/// </summary>
	void Set_HeroBuffCount()
	{
		int buffCount = 0;

		buffCount = HeroData.select_int(Util.SB("buff_num"));

		// 자신의 개인 보너스도 개수에 포함 시킨다.
		if(string.IsNullOrEmpty( HeroData.select(Util.SB("ally_buff/id/", m_HeroName, "/0") )) == false)
		{
			buffCount += 1;
		}//if

		EventManager.Change_TextMesh(m_Text_buffHeroCount, buffCount.ToString());
	}//Set_HeroBuffCount()

	/// <summary>
	/// For each timer, a stored remaining time of 0 shows the collect button; any other value shows
	/// the countdown text and arms the matching alarm with that time, whose zero later calls this
	/// method again.
	/// </summary>
	void Set_AllCollectButtons()
	{
		float collectAll_remainTime = HeroData.select_time("collect_ally_time");
		float collect_remainTime = HeroData.select_time("collect_time");

        if ( collect_remainTime == 0 )
		{
			m_Collection.SetActiveRecursively(true);
			m_Collection_RemainTime.SetActiveRecursively(false);
		} // if
		else
		{
			m_collectTime.time = collect_remainTime;

			m_Collection.SetActiveRecursively(false);
			m_Collection_RemainTime.SetActiveRecursively(true);
			EventManager.Change_TextMesh(m_Collect_RemainTime, EventManager.Time_Display_All((int)collect_remainTime));
		}//else

        if ( collectAll_remainTime == 0 )
		{
			m_AllianceCollection.SetActiveRecursively(true);
			m_AllianceCollection_RemainTime.SetActiveRecursively(false);
		}//if
		else
		{
			m_allyCollectTime.time = collectAll_remainTime;

			m_AllianceCollection.SetActiveRecursively(false);
			m_AllianceCollection_RemainTime.SetActiveRecursively(true);
			EventManager.Change_TextMesh(m_CollectAlly_RemainTime, EventManager.Time_Display_All((int)collectAll_remainTime));
		}//else
	}//Set_AllCollectButtons()

	public void Pop_ConfirmDestroyCity()
	{
		gm.ShowPopUp("Pop_ConfirmDestroyCity");
	}

	/// <summary>
	/// Runs after the destroy reply; the city's name key was deleted before sending, so the rebuilt
	/// lists leave it out. It selects the first city on the bar, clears PageState, rebuilds the
	/// page, then puts the city hall figures into the header.
	/// </summary>
	void Update_DeleteCity()
	{
		m_SelectedCityButtonNumber = 1;
		citySelectBar.FirCityTouch();

		PageState = null;
		Update_CityPage();
		ChangeInformation_ToCityHall();

	}//Update_DeleteCity()

	/// <summary>
	/// With 2 cities left and button 3 selected, the selection resets to 1 and the bar is
	/// reinitialized. The second check only returns when the list is empty, which leaves
	/// m_Current_CityNumber at its previous value.
	/// </summary>
	void Extraction_CurrentCityNumber()
	{
		// 도시 수가 변경하여 km_SelectedCityButtonNumber 버튼이 m_CityNumberList보다 클 경우 초기화.
		if(m_SelectedCityButtonNumber > m_CityNumberList.Count)
		{
			m_SelectedCityButtonNumber = 1;
			citySelectBar.Initialize_CitySelectBar();
		}//if
		
		if( m_CityNumberList.Count < m_SelectedCityButtonNumber )
		{
			return;
		}//if

		m_Current_CityNumber = m_CityNumberList[m_SelectedCityButtonNumber-1];
		
	}//Extraction_CurrentCityNumber()


	/// <summary>
	/// Numbers must come first because names are read by slot number; the count comes last and is
	/// taken from the dictionary built in the third step.
	/// </summary>
	void Initialize_CityData()
	{
		Save_OwnsCityNumber();
		Save_OwnsCityName();
		Save_OwnsCityNumberAndName();
		Count_OwnsCitys();
	}

	// 보유 도시 번호 저장
	void Save_OwnsCityNumber()
	{
		m_CityNumberList = new List<int>();
		
		string temp;
		for(int i = 1; i <= MAXCITYCOUNT; i++)
		{
			string key = Util.SB("city/name/", i.ToString());
			temp = HeroData.select(key);
			if(temp != null)
			{
				if(temp.Length == 0)
				{
					temp = "无名城池";
					HeroData.update(key, temp);
				}
				m_CityNumberList.Add(i);
			}//if
		}//for
	}//Save_OwnsCityNumber()

	// 보유 도시 번호, 이름 저장
	void Save_OwnsCityNumberAndName()
	{
		mapLocationList = HeroData.select_list(Util.SB("hero_city_list/", m_HeroName));

		m_CityInfoDic = new Dictionary<int, List<string>>();
		int i;
		string cityName = null;
		int mapLocationCounter = 0;
		for(i = 1; i <= MAXCITYCOUNT; i++)
		{
			string key = Util.SB("city/name/", i.ToString());
			cityName = HeroData.select(key);
			if(cityName != null)
			{
				m_CityInfoDic.Add(mapLocationCounter += 1, mapLocationList);

				if(cityName.Length == 0)
				{
					cityName = "无名城池";
					HeroData.update(key, cityName);
				}//if
			}//if
		}//for
	}//Save_OwnsCityNumberAndName()


	/// <summary>
	/// Zero owned cities sends the player to the hero lobby, though the calling method keeps
	/// running after this returns.
	/// </summary>
	void Count_OwnsCitys()
	{
		m_CityCount = m_CityInfoDic.Count;

		if(m_CityCount == 0)
			gm.MoveToPage("PageHeroLobby", 0.25f);
	}//Count_OwnsCitys()


	// 보유 도시 이름 저장
	void Save_OwnsCityName()
	{
		// 보유 도시의 이름 리스트를 초기화 한다..
		m_CityNames = new List<string>();

		foreach(int i in m_CityNumberList)
		{
			string cityName;
			m_CityNames.Add( cityName = HeroData.select(Util.SB("city/name/", i.ToString())) );
		}//foreach
	}//Save_OwnsCityName()

	
	/// <summary>
	/// Race "1" selects the white town image and any other value the black one; the sprite lookup
	/// is skipped when the race equals the one drawn last time.
	/// </summary>
	void Update_CityImage()
	{
		string race = HeroData.select(Util.SB("city/race/", m_Current_CityNumber.ToString()) );
		
		if(mRace.Equals(race) == false)
		{
			mRace = race;
			string sprite = null;
			if (race.Equals("1")) sprite = "02_Town_WhiteImage";
			else	sprite = "02_Town_BlackImage";
			
			Sprite_Portrait.spriteId = Sprite_Portrait.GetSpriteIdByName(sprite);
		}//if
	}//Update_CityImage()

	/// <summary>
	/// The bar's old list is cleared and then replaced by this page's list; Initialize_CityData
	/// builds a new list on each rebuild, so the bar ends up holding the fresh one.
	/// </summary>
	public void Update_CityPage_CityIconBar()
	{
		// 도시 아이콘 선택 창 업데이트
		if(citySelectBar == null)
		{
			citySelectBar = this.gameObject.GetComponentInChildren<CitySelectBar>();
		}//if
		citySelectBar.m_CityCount = m_CityCount;
		
		citySelectBar.m_CityNumberList.Clear();
		citySelectBar.m_CityNumberList = m_CityNumberList;
		
		citySelectBar.Selected_CityNumber = m_SelectedCityButtonNumber;
		citySelectBar.Initialize_CitySelectBar();

		citySelectBar.NowPageName = this.gameObject.name;
	}//Update_CityPage_CityIconBar()



	/// <summary>
	/// Returns without drawing when the selected button is beyond the name list. It then writes the
	/// name to the UILabel and commits it, fills loyalty, prosperity and gold plus mana text, and
	/// toggles the multi-city button.
	/// </summary>
	void Update_CityContents()
	{
		if (m_CityNames.Count < m_SelectedCityButtonNumber)
			return;
		
		m_Current_CityName = m_CityNames[m_SelectedCityButtonNumber-1];
		
		if (string.IsNullOrEmpty(m_Current_CityName))
			m_Current_CityName = "";
		
		// 도시 현재 충성도
		string city_Loyalty_Sum = HeroData.select(Util.SB("city/loyalty/", m_Current_CityNumber.ToString()) );
		
		// 도시 현재 충성도 MAX
		string city_Loyalty_Max = HeroData.select(Util.SB("city/loyalty_max/", m_Current_CityNumber.ToString()) );
		
		// 본인 번영도 SUM
		m_City_Prosperity_Sum = HeroData.select("prosperity_sum");
		
		// 본인 번영도 MAX
		m_City_Prosperity_Max = HeroData.select("prosperity_max");
		
		// 금(gold)
		string city_Gold = HeroData.select( Util.SB("city/collect_gold/", m_Current_CityNumber.ToString()) );
		
		// 마나(mana)
		string city_Mana = HeroData.select( Util.SB("city/collect_mana/", m_Current_CityNumber.ToString()) );
		
		
		m_Text_CityName.text = m_Current_CityName;
		m_Text_CityName.Commit();
		EventManager.Change_TextMesh(m_Text_Loyalty, Util.SB("忠诚度 ", city_Loyalty_Sum,
		                                                " / ", city_Loyalty_Max));
		
		// 본인 번영도
		EventManager.Change_TextMesh_Grade(m_Text_Prosperity, Util.SB("繁荣度 ", m_City_Prosperity_Sum, " / ", m_City_Prosperity_Max), 1);

		EventManager.Change_TextMesh(m_Text_Income, Util.SB("金币 ", city_Gold, " ", "魔能 ", city_Mana));
		Check_Prosperity();
	}//Update_CityContents()
	
	/// <summary>
	/// Compares sum and max as strings: "10" and "10" hide the prosperity text and show the
	/// multi-city button, while any difference shows the text and hides the button.
	/// </summary>
	void Check_Prosperity()
	{
		if( m_City_Prosperity_Max.Equals(m_City_Prosperity_Sum))
		{
			m_Text_Prosperity.gameObject.SetActiveRecursively(false);
			m_Button_PosibleMultyCity.SetActiveRecursively(true);

		}//if
		else
		{
			m_Text_Prosperity.gameObject.SetActiveRecursively(true);
			m_Button_PosibleMultyCity.SetActiveRecursively(false);
		}//else
	}//Check_Prosperity()

	/// <summary>
	/// Writes the stored buff_num straight into the text field without the extra own-buff count
	/// used by Set_HeroBuffCount.
	/// </summary>
	void Update_BuffCount()
	{
		int buffCount = HeroData.select_int(Util.SB("buff_num"));

		m_Text_HeroBuffNum.text = buffCount.ToString();
	}

	/// <summary>
	/// Asks the server first; the reply case opens the rename popup through
	/// PopUp_ChangeCityName_Succeed.
	/// </summary>
	void PopUp_ChangeCityName()
	{
		Request_ChangeCityNameCrystal();
	}
	
	void Request_CitiHallInformation()
	{
		Etc_PopCityHall();
		ChangeInformation_ToCityHall();
	}//Request_CitiHallInformation()

	/// <summary>
	/// The popup gets the current slot number before it is shown, so the rename applies to the
	/// selected city.
	/// </summary>
	void PopUp_ChangeCityName_Succeed()
	{
		Pop_ChangeCityName newName = (Pop_ChangeCityName) GMPop.Get("Pop_ChangeCityName");
		newName.Current_CityNumber = m_Current_CityNumber;
		gm.ShowPopUp("Pop_ChangeCityName");
	}//PopUp_ChangeCityName_Succeed()

	/// <summary>
	/// Both close targets of the payment popup are set to "close" before it is shown; Pop_LackMana
	/// opens the same popup the same way.
	/// </summary>
	public void Pop_LackGold()
	{
		Pop_Lake_Payment popGoldInfo = (Pop_Lake_Payment) GMPop.Get("Pop_Lake_Payment");
		popGoldInfo.m_Button_CloseWindow_Area.messageName = "close";
		popGoldInfo.m_Button_Cancle.messageName = "close";
		gm.ShowPopUp("Pop_Lake_Payment");
	}//Pop_LackGold()

	public void Pop_LackMana()
	{
		Pop_Lake_Payment popGoldInfo = (Pop_Lake_Payment) GMPop.Get("Pop_Lake_Payment");
		popGoldInfo.m_Button_CloseWindow_Area.messageName = "close";
		popGoldInfo.m_Button_Cancle.messageName = "close";
		gm.ShowPopUp("Pop_Lake_Payment");
	}//Pop_LackMana()

	/// <summary>
	/// Copies the selected building's state into the popup and calls StartClass before ShowPopUp,
	/// so the popup is filled when it appears.
	/// </summary>
	public void Pop_BuildingInformation()
	{
		Pop_BuildingInformation popBdInfo = (Pop_BuildingInformation) GMPop.Get("Pop_BuildingInformation");
		popBdInfo.BuildingName = m_BuildingName; // 건물 한글, 영어 이름
		popBdInfo.Current_CityNumber = m_Current_CityNumber; // 도시 번호
		popBdInfo.BuildingIndex = m_BuildingIndex; // 건물 표시 번호
		popBdInfo.Current_BuildingMaxLevel = m_Current_BuildingMaxLevel; // 현재 도시의 선택 건물 최대 레벨
		popBdInfo.NextBuildingBuildCost = m_NextBuildingBuildCost; // 업무 비용
		popBdInfo.BuildingBuildTotalTime = m_BuildingBuildTotalTime; // 업무 소요 시간
		popBdInfo.StartClass(); // 팝 시작
		gm.ShowPopUp("Pop_BuildingInformation");
	}//Pop_BuildingInformation()

	/// <summary>
	/// Fills the research popup from the tower fields and calls StartClass before showing it.
	/// </summary>
	public void Pop_RearchTownInformation()
	{
		Pop_ResearchInformation popResInfo = (Pop_ResearchInformation) GMPop.Get("Pop_ResearchInformation");
		popResInfo.ReserchName = m_ResearchTowerName; // 건물의 한글, 영어 이름
		popResInfo.Current_CityNumber = m_Current_CityNumber; // 도시 번호
		popResInfo.BuildingIndex = m_ResearchTowerIndex; // 건물 표시 번호
		popResInfo.Current_BuildingMaxLevel = m_Current_ResearchTowerMaxLevel; // 현재 도시의 선택 건물 최대 레벨
		popResInfo.NextBuildingBuildCost = m_NextBuildingBuildCost; // 업무 비용
		popResInfo.BuildingBuildTotalTime = m_ResearchTowerResearchTotalTime; // 업무 소요 시간
		popResInfo.StartClass(); // 팝 시작
		gm.ShowPopUp("Pop_ResearchInformation");
	}//Pop_RearchTownInformation()

	/// <summary>
	/// Counts the ten buildings of the current city whose remain_time is above 0. It returns true
	/// and shows the capacity upgrade popup only when exactly 3 are busy and
	/// m_IsPosibleRiseBuildMaxCount is set; for example hall, farm and wall under construction with
	/// a limit of 3 blocks the new build.
	/// </summary>
	bool IsNeed_PopRiseMaxPopWindow()
	{
		CurrentBuidCount = 0;
		
		if (HeroData.select_int(Util.SB("city/", "hall", "/remain_time/", m_Current_CityNumber.ToString())) > 0 )
		{
			CurrentBuidCount ++;
		}//if
		Util.Log(CurrentBuidCount);
		if ( HeroData.select_int(Util.SB("city/", "farm", "/remain_time/", m_Current_CityNumber.ToString())) > 0 )
		{
			CurrentBuidCount ++;
		}//if
		Util.Log(CurrentBuidCount);
		if ( HeroData.select_int(Util.SB("city/", "holy_tower", "/remain_time/", m_Current_CityNumber.ToString()))>0 )
		{
			CurrentBuidCount ++;
		}//if
		Util.Log(CurrentBuidCount);
		if ( HeroData.select_int(Util.SB("city/", "wizard_tower", "/remain_time/", m_Current_CityNumber.ToString()))>0 )
		{
			CurrentBuidCount ++;
		}//if
		Util.Log(CurrentBuidCount);
		if ( HeroData.select_int(Util.SB("city/", "barrack", "/remain_time/", m_Current_CityNumber.ToString())) >0 )
		{
			CurrentBuidCount ++;
		}//if
		Util.Log(CurrentBuidCount);
		if ( HeroData.select_int(Util.SB("city/", "tent", "/remain_time/", m_Current_CityNumber.ToString())) > 0 )
		{
			CurrentBuidCount ++;
		}//if
		Util.Log(CurrentBuidCount);
		if ( HeroData.select_int(Util.SB("city/", "commander", "/remain_time/", m_Current_CityNumber.ToString())) > 0 )
		{
			CurrentBuidCount ++;
		}//if
		Util.Log(CurrentBuidCount);
		if ( HeroData.select_int(Util.SB("city/", "guard", "/remain_time/", m_Current_CityNumber.ToString())) > 0 )
		{
			CurrentBuidCount ++;
		}//if
		Util.Log(CurrentBuidCount);
		if ( HeroData.select_int(Util.SB("city/", "trap", "/remain_time/", m_Current_CityNumber.ToString())) > 0 )
		{
			CurrentBuidCount ++;
		}//if
		Util.Log(CurrentBuidCount);
		if ( HeroData.select_int(Util.SB("city/", "wall", "/remain_time/", m_Current_CityNumber.ToString())) >0 )
		{
			CurrentBuidCount ++;
		}//if
		Util.Log(CurrentBuidCount);
		
		// Depends on Check_BuildMaxCount having run just before, since the flag is only updated
		// there.
		if( CurrentBuidCount == 3 && m_IsPosibleRiseBuildMaxCount )
		{
			gm.ShowPopUp("PopRiseMaxBuildCount");
			return true;
		}//if
		return false;
	}//IsNeed_PopRiseMaxPopWindow()

	/// <summary>
	/// Check_BuildMaxCount must run before the busy check because it sets the flag that check
	/// reads; when the popup opens, no build command is sent.
	/// </summary>
	public void Command_BuildStart() // 건물 건설 명령어
	{
		Check_BuildMaxCount();
		
		if ( IsNeed_PopRiseMaxPopWindow() )
		{
			return;
		}//if

		WWWForm form = Util.Post("do", "town", "cmd", Util.SB("build:", m_Current_CityNumber.ToString(),":",m_BuildingNumber.ToString()),
		                              "request", Util.SB("r1:r2:cbD-", m_Current_CityNumber.ToString()));
		gm.URL(form);
		severCommunication = SeverCommunication.Command_BuildStart;
	}

	/// <summary>
	/// Sends the research start for the current city; the reply refreshes the tower panel through
	/// ETC_PopWizardTower.
	/// </summary>
	public void Command_ResearchdStart()
	{
		WWWForm form = Util.Post("do", "town", "cmd", Util.SB("research:", m_Current_CityNumber.ToString(),":",m_ResearchTowerNumber.ToString()),
		                              "request", Util.SB("r2:crI-", m_Current_CityNumber.ToString()));
		gm.URL(form);
		severCommunication = SeverCommunication.Command_ResearchdStart;
	}


	/// <summary>
	/// The message text includes the crystal count needed for an instant build, taken from
	/// m_NeedCrystal_ImmadiatlyBuild.
	/// </summary>
	public void Pop_Lack_ImmadiatlyBuildCrystal()
	{
		PopAnnouncement_Small popPopGold = (PopAnnouncement_Small) GMPop.Get("PopAnnouncement_Small");
		popPopGold.m_Text_Title = "水晶不足 感觉不会再爱了";
		popPopGold.m_Text_Contents = Util.SB("水晶不足 感觉不会再爱了. 立即完成建设", m_NeedCrystal_ImmadiatlyBuild.ToString() , "个水晶");
		
		gm.ShowPopUp("PopAnnouncement_Small");
	}//Pop_Lack_ImmadiatlyBuildCrystal

	/// <summary>
	/// "###,###" groups thousands, so 1500 shows as "1,500". The confirm button sends its message
	/// to this page's Command_ImmadiatlyBuild.
	/// </summary>
	public void Pop_ImmadiatlyBuild()
	{
		Pop_CrystalPayment crystalPay = (Pop_CrystalPayment)	GMPop.Get("Pop_CrystalPayment");
		crystalPay.Text_Title = "立即建设";
		crystalPay.Text_Contents = "消耗水晶立即完成建设?";
		crystalPay.CrystalAmount = Util.SB(m_NeedCrystal_ImmadiatlyBuild.ToString("###,###") , " 个");
		crystalPay.Button_Confirm.targetObject = this.gameObject;
		crystalPay.Button_Confirm.messageName = "Command_ImmadiatlyBuild";
		
		gm.ShowPopUp("Pop_CrystalPayment");
	}//Pop_ImmadiatlyBuild()

	/// <summary>
	/// Reads build_limit on each call; only a value of exactly 3 enables the capacity upgrade.
	/// </summary>
	void Check_BuildMaxCount()
	{
		BuilMaxCount = HeroData.select_int("build_limit");
		if( BuilMaxCount == 3 ) // 건설 한도가 3개짜리 일때만 능력 강화가 가능해야한다.
		{
			m_IsPosibleRiseBuildMaxCount = true;
		}//if
		else // 건설 한도가 4개 이상일 때는 능력을 강화 할 수 없다.
		{
			m_IsPosibleRiseBuildMaxCount = false;
		}//else
	}//Check_BuildMaxCount()

	/// <summary>
	/// Reached through the confirm button of the crystal payment popup; the reply hides the popup,
	/// reports the crystal spend and refreshes the construction panel.
	/// </summary>
	void Command_ImmadiatlyBuild()
	{
		WWWForm form = Util.Post("do", "town", "cmd", Util.SB("pbuild:", m_Current_CityNumber.ToString(),":",m_BuildingNumber.ToString()),
		                              "request", Util.SB("r1:r2:cbD-", m_Current_CityNumber.ToString(), ":cbI-", m_Current_CityNumber.ToString()));
		gm.URL(form);
		severCommunication = SeverCommunication.Command_ImmadiatlyBuild;
	}//Command_ImmadiatlyBuild()

	/// <summary>
	/// The hero must hold strictly more crystals than the table value: with 100 required, 101 sends
	/// the request while exactly 100 opens the payment popup.
	/// </summary>
	public void CheckPayment_IncreaseCrystalAmount()
	{
		int ownsCrystal = HeroData.select_int("crystal");

		int requiredCrystal = TableData.select_int("pr", "2402", "value");

		if (ownsCrystal > requiredCrystal)
		{
			Request_IncreaseMaxBuildCount();
		}//if
		else 
		{
			Pop_Lake_Payment popGold = (Pop_Lake_Payment) GMPop.Get("Pop_Lake_Payment");
			popGold.m_Button_CloseWindow_Area.messageName = "close";
			popGold.m_Button_Cancle.messageName = "close";
			gm.ShowPopUp("Pop_Lake_Payment");
		}//else
	}//CheckPayment_IncreaseCrystalAmount()


	/// <summary>
	/// Shown from the reply to the capacity upgrade request.
	/// </summary>
	void Pop_IncreaseMaxCount()
	{
		PopAnnouncement_Small popPopGold = (PopAnnouncement_Small) GMPop.Get("PopAnnouncement_Small");
		popPopGold.m_Text_Title = "提升城池建设能力成功";
		popPopGold.m_Text_Contents = "同时可建设个数扩展至5个.";
		
		gm.ShowPopUp("PopAnnouncement_Small");
	}//Pop_IncreaseMaxCount()


	/// <summary>
	/// The request asks for crystal data along with the construction data for the current city; the
	/// reply shows the success popup and reports the table cost as spent.
	/// </summary>
	void Request_IncreaseMaxBuildCount()
	{
		WWWForm form = Util.Post("do", "town", "cmd", "bCap",
		                              "request", Util.SB("r1:crystal:cbD-", m_Current_CityNumber.ToString()));
		gm.URL(form);
		severCommunication = SeverCommunication.Command_IncreaseMaxBuildCount;
	}


	/// <summary>
	/// The reply case opens the rename popup for the current city.
	/// </summary>
	void Request_ChangeCityNameCrystal()
	{
		WWWForm form = Util.Post("request", Util.SB("cityN-", m_Current_CityNumber.ToString()));
		gm.URL(form);
		severCommunication = SeverCommunication.Command_ChangeCityName_NeedCrystal;
	}//Request_ChangeCityNameCrystal()

	/// <summary>
	/// The reply case reopens the city hall panel with the updated data.
	/// </summary>
	public void Request_Start_ReduceBuildTime()
	{
		WWWForm form = Util.Post("do", "town", "cmd", Util.SB("rdB:", m_Current_CityNumber.ToString()),
		                              "request", Util.SB("r2:chI-", m_Current_CityNumber.ToString()));
		gm.URL(form);
		severCommunication = SeverCommunication.Command_Start_ReduceBuildTime;
	}//Request_Start_ReduceBuildTime()

	/// <summary>
	/// The tag set here is Command_Start_ReduceBuildTime, which success_Recv_Data handles the same
	/// way as the cancel tag, by reopening the city hall.
	/// </summary>
	public void Request_Cancle_ReduceBuildTime()
	{
		WWWForm form = Util.Post("do", "town", "cmd", Util.SB("rdBC:", m_Current_CityNumber.ToString()),
		                              "request", Util.SB("r2:chI-", m_Current_CityNumber.ToString()));
		gm.URL(form);
		severCommunication = SeverCommunication.Command_Start_ReduceBuildTime;
	}//Request_Cancle_ReduceBuildTime()

	/// <summary>
	/// The reply case reopens the city hall panel.
	/// </summary>
	public void Request_Start_CraftCrystal()
	{
		WWWForm form = Util.Post("do", "town", "cmd", Util.SB("makeC:", m_Current_CityNumber.ToString()),
		                              "request", Util.SB("r2:chI-",m_Current_CityNumber.ToString()));
		gm.URL(form);
		severCommunication = SeverCommunication.Command_Start_CraftCrystal;
	}//Request_Start_CraftCrystal()

	/// <summary>
	/// The reply case reopens the city hall panel.
	/// </summary>
	public void Request_Cancle_CraftCrystal()
	{
		WWWForm form = Util.Post("do", "town", "cmd", Util.SB("makeCC:", m_Current_CityNumber.ToString()),
		                              "request", Util.SB("r2:chI-", m_Current_CityNumber.ToString()));
		gm.URL(form);
		severCommunication = SeverCommunication.Command_Cancle_CraftCrystal;
	}//Request_Cancle_CraftCrystal()


	/// <summary>
	/// The tag set here leads to Etc_PopCityHall(false), which refreshes the panel with _isShow set
	/// to false.
	/// </summary>
	public void Request_Refresh_CityHallInfomation()
	{
		WWWForm form = Util.Post("request", Util.SB("chI-", m_Current_CityNumber.ToString()));
		gm.URL(form);
		severCommunication = SeverCommunication.Request_Refresh_ReduceBuildTime;
	}//Request_Refresh_CityHallInfomation()


	/// <summary>
	/// The reply reopens the city hall and then puts the city hall figures into the header.
	/// </summary>
	public void Request_CompleateCraftCrystal()
	{
		WWWForm form = Util.Post("request", Util.SB("chI-",m_Current_CityNumber.ToString()));
		gm.URL(form);
		severCommunication = SeverCommunication.Request_CompleateCraftCrystal;
	}//Request_CompleateCraftCrystal()


	/// <summary>
	/// The name key is deleted before the request is sent, so when the reply runs Update_DeleteCity
	/// the rebuilt lists no longer include this slot.
	/// </summary>
	public void Request_DestroyCity()
	{
		// Immedietly Update Client Info To not respond POST-SERVER
		HeroData.delete(Util.SB("city/name/", m_Current_CityNumber.ToString()));

		WWWForm form = Util.Post("do", "town", "cmd", Util.SB("destroy:", m_Current_CityNumber.ToString()),
		                              "request", Util.SB("chI-", m_Current_CityNumber.ToString(), ":cbI-", m_Current_CityNumber.ToString(),":r1"));
		gm.URL(form);
		severCommunication = SeverCommunication.Command_DestroyCity;
	}//Request_DestroyCity()

	/// <summary>
	/// Dispatches on the tag stored by the last sender; whatever case runs, including None or a tag
	/// with no case, the tag is reset to None afterwards.
	/// </summary>
	public override void success_Recv_Data()
	{
		switch(severCommunication)
		{
		case SeverCommunication.Command_ChangeCityName_NeedCrystal:
			PopUp_ChangeCityName_Succeed();
			break;
		case SeverCommunication.Request_CityHallInformation:
			Etc_PopCityHall();
			ChangeInformation_ToCityHall();
			break;
		case SeverCommunication.Command_Start_ReduceBuildTime: // 건설시간 단축 명령
			Etc_PopCityHall();
			break;
		case SeverCommunication.Command_Cancle_ReduceBuildTime: // 건설시간 단축 취소 명령
			Etc_PopCityHall();
			break;
		case SeverCommunication.Request_Refresh_ReduceBuildTime: // 건설시간 단축 정보 새로 고침
			Etc_PopCityHall(false);
			break;
		case SeverCommunication.Command_Start_CraftCrystal: // 결정 생성 명령
			Etc_PopCityHall();
			break;
		case SeverCommunication.Command_Cancle_CraftCrystal: // 결정 생성 취소 명령
			Etc_PopCityHall();
			break;
		case SeverCommunication.Request_CompleateCraftCrystal: // 결정 생성 종료
			Etc_PopCityHall();
			ChangeInformation_ToCityHall();
			break;
		case SeverCommunication.Command_DestroyCity: // 성 파괴
			// Closes the confirm popup before the page is rebuilt around the remaining cities.
			Pop_ConfirmDestroyCity confirmDestroy = (Pop_ConfirmDestroyCity) GMPop.Get("Pop_ConfirmDestroyCity");
			confirmDestroy.close();
			Update_DeleteCity();
			break;
		case SeverCommunication.Request_CityCunstructionInformation:
			ETC_PopCityConstructionAndPosition();
			break;
		case SeverCommunication.Command_BuildStart:
			ETC_PopCityConstruction();
			break;
		case SeverCommunication.Command_ImmadiatlyBuild:
			gm.HidePopUp(true);
			// Reports the crystal amount spent on the instant build, the same amount shown in the
			// payment popup.
			iOS_InAppPurchase.GetInstance().td_Coin_Change("建筑立即完成", m_NeedCrystal_ImmadiatlyBuild);
			// 현재 팝업창을 닫고, 건물 현재 상태를 팝 시키게 한다.
			ETC_PopCityConstruction();
			break;
		case SeverCommunication.Request_CityWizardTowerInformation:
			ETC_PopWizardTowerAndPosition();
			break;
		case SeverCommunication.Command_ResearchdStart:
			ETC_PopWizardTower();
			break;
		case SeverCommunication.Request_CityCollect:
			MoveToCollect();
			break;
		case SeverCommunication.Request_PeaceTimeCancle:
			gm.HidePopUp(true);
			Set_CityPeaceSituation();
			break;
		case SeverCommunication.Command_IncreaseMaxBuildCount:
			Pop_IncreaseMaxCount();
			// Reports the spend using the same table value checked in
			// CheckPayment_IncreaseCrystalAmount.
			iOS_InAppPurchase.GetInstance().td_Coin_Change("扩大建设能力", int.Parse(TableData.select("pr", "2402", "value")));
			break;
		case SeverCommunication.Request_ColmpleateBuilding:
			ETC_PopCityConstruction();
			break;
		case SeverCommunication.Compleate_WizardTowerResearch:
			ETC_PopWizardTower();
			break;
        case SeverCommunication.Request_CompleteUpgrade:
            Update_Text_CityUpgrade();
            break;
		}
		severCommunication = SeverCommunication.None;
	}//success_Recv_Data()

	/// <summary>
	/// Clears all six rows, then fills the first row with the running research, if any, and the
	/// following rows with buildings under construction, tracking the soonest finish in
	/// MinimumRemainTime. Example: research 300 s, farm 120 s and wall 600 s give rows research,
	/// wall, farm and a minimum of 120, which then arms UpgradeRemainTime.
	/// </summary>
	void Update_Text_CityUpgrade()
	{
		MinimumRemainTime = 0;

		//변수초기화
		for(int i = 0; i < 6; i++)
		{
			EventManager.Change_TextMesh(Text_CityUpgradeArray[i], string.Empty);
		}//for

		int arrayIndex = 0;
		float remainTime = 0f;
		
		// The research id is read first, and its remaining time is only looked up when the id is
		// non-empty.
		string buildingIndex = HeroData.select(Util.StringBuild("city/researching/", m_Current_CityNumber.ToString()));
		if(string.IsNullOrEmpty(buildingIndex) == false)
		{
			remainTime = HeroData.select_time( Util.StringBuild("city/remain_time/", buildingIndex));
		}//if

		//연구한 탑에서 시간이 0일때 
		if(remainTime == 0)
		{
			Text_WizardTowerButton.color = Color.green;
			Text_WizardTowerButton.Commit();
			
			Text_CityUpgradeArray[arrayIndex].color = Color.white;
			Text_CityUpgradeArray[arrayIndex].Commit();
		}//if
		else
		{	
			MinimumRemainTime = remainTime;
			// Known ids are replaced by display text; any other id is shown as it was stored.
			switch(buildingIndex)
			{
			case "farm":
				buildingIndex = "[提升农场效率] 研究中";
				break;
			case "holy_tower":
				buildingIndex = "[提升神圣之塔研究力] 研究中";
				break;
			case "army_attack":
				buildingIndex = "[增强军队战斗力] 研究中";
				break;
			case "army_defence":
				buildingIndex = "[增强军队防御力] 研究中";
				break;
			case "barrack":
				buildingIndex = "[改良兵营] 研究中";
				break;
			case "auction":
				buildingIndex = "[改善拍卖制度] 研究中";
				break;
			}//switch
			
			Text_WizardTowerButton.color = Color.white;
			Text_WizardTowerButton.Commit();
			
			Text_CityUpgradeArray[arrayIndex].color = Color.green;
			EventManager.Change_TextMesh(Text_CityUpgradeArray[arrayIndex++], buildingIndex);
		}//else

		//설치한 건물업그레이드
		int countermax = 0;
		// Walks buildings from wall (index 9) down to hall (index 0), so higher-index buildings
		// take the earlier rows.
		for (int i = 9; i >= 0; i--)
		{
			// Stops once the number of rows added equals build_limit, which is read again on every
			// pass.
			if(countermax == HeroData.select_int("build_limit"))
			{
				break;
			}//if
			
			
			remainTime = HeroData.select_time(
				Util.SB("city/", m_BuildingNameList_Eng[i], "/remain_time/", m_Current_CityNumber.ToString()));
			
			if( remainTime != 0)
			{
				// Keeps the smallest nonzero time: with the current minimum at 0 it takes
				// remainTime, otherwise it keeps the lesser of the two.
				MinimumRemainTime = 
					( MinimumRemainTime == 0 || MinimumRemainTime > remainTime ) ? remainTime : MinimumRemainTime;
				EventManager.Change_TextMesh(Text_CityUpgradeArray[arrayIndex++],
				                             Util.SB("[", m_BuildingNameList_Kor[i], "] 建设中"));
				countermax++;
			}//if
		}//for
		Set_UpgradeRemainTime();
	}//Update_Text_CityUpgrade()


	/// <summary>
	/// Display names in the same order as m_BuildingNameList_Eng, so a row built with index i names
	/// the building whose timer was read.
	/// </summary>
	void Create_BuildingName_Kor()
	{
		m_BuildingNameList_Kor = new List<string>();
		
		m_BuildingNameList_Kor.Add("市政厅");
		m_BuildingNameList_Kor.Add("农场");
		m_BuildingNameList_Kor.Add("神圣之塔");
		m_BuildingNameList_Kor.Add("魔法师之塔");
		m_BuildingNameList_Kor.Add("兵营");
		m_BuildingNameList_Kor.Add("同盟营地");
		m_BuildingNameList_Kor.Add("军事指挥所");
		m_BuildingNameList_Kor.Add("监视哨所");
		m_BuildingNameList_Kor.Add("设置陷阱");
		m_BuildingNameList_Kor.Add("扩建城墙");
	}//Create_BuildingName_Kor()
	
	/// <summary>
	/// HeroData key names in building order; IsNeed_PopRiseMaxPopWindow spells out the same ten
	/// names in this order.
	/// </summary>
	void Create_BuildingName_Eng()
	{
		m_BuildingNameList_Eng = new List<string>();
		
		m_BuildingNameList_Eng.Add("hall");
		m_BuildingNameList_Eng.Add("farm");
		m_BuildingNameList_Eng.Add("holy_tower");
		m_BuildingNameList_Eng.Add("wizard_tower");
		m_BuildingNameList_Eng.Add("barrack");
		m_BuildingNameList_Eng.Add("tent");
		m_BuildingNameList_Eng.Add("commander");
		m_BuildingNameList_Eng.Add("guard");
		m_BuildingNameList_Eng.Add("trap");
		m_BuildingNameList_Eng.Add("wall");
	}//Create_BuildingName_Eng()
	
	/// <summary>
	/// Level caps by building index: the first seven use MAXCITYCOUNT (24), then 51, 31 and 31.
	/// </summary>
	void Create_BuildingMaxLevelList()
	{
		m_BuildingMaxLevelList = new List<int>();
		
		m_BuildingMaxLevelList.Add(MAXCITYCOUNT);
		m_BuildingMaxLevelList.Add(MAXCITYCOUNT);
		m_BuildingMaxLevelList.Add(MAXCITYCOUNT);
		m_BuildingMaxLevelList.Add(MAXCITYCOUNT);
		m_BuildingMaxLevelList.Add(MAXCITYCOUNT);
		m_BuildingMaxLevelList.Add(MAXCITYCOUNT);
		m_BuildingMaxLevelList.Add(MAXCITYCOUNT);
		m_BuildingMaxLevelList.Add(51);
		m_BuildingMaxLevelList.Add(31);
		m_BuildingMaxLevelList.Add(31);
	}//Create_BuildingMaxLevelList()
	
	/// <summary>
	/// Sprite names by building index, numbered 01 to 10.
	/// </summary>
	void Create_BuildingFileNameList()
	{
		m_BuildingFileNameList = new List<string>();
		
		m_BuildingFileNameList.Add("03_Town_build01");
		m_BuildingFileNameList.Add("03_Town_build02");
		m_BuildingFileNameList.Add("03_Town_build03");
		m_BuildingFileNameList.Add("03_Town_build04");
		m_BuildingFileNameList.Add("03_Town_build05");
		m_BuildingFileNameList.Add("03_Town_build06");
		m_BuildingFileNameList.Add("03_Town_build07");
		m_BuildingFileNameList.Add("03_Town_build08");
		m_BuildingFileNameList.Add("03_Town_build09");
		m_BuildingFileNameList.Add("03_Town_build10");
	}//Create_BuildingFileNameList()



	/// <summary>
	/// Shows or hides only the city name label.
	/// </summary>
	public void CityNameShow(bool _isOn)
	{
		m_Text_CityName.gameObject.SetActive(_isOn);
	}//CityNameShow
}//class PageCity
