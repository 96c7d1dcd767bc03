/*
 * Shows one city's summary: city name, bonus percentages, building and research levels, prosperity
 * figures and two countdowns, all read from HeroData under keys built from m_CityNumber. Awake
 * caches the text meshes and scroll parts once. Post_Before_Appear may ask the server for fresh
 * summary data; willAppear then reloads the values, rebuilds the list and writes every label.
 * appear turns on scrolling and camera movement. Update keeps the two countdown labels ticking
 * through their Alarm objects, and MoveToCity leaves for the city page.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageCitySummary : PageManager
{
	/// <summary>
	/// Counts down the time until the next prosperity step. Its start time is set in
	/// Create_CitySummaryInformationList, and Update redraws its label.
	/// </summary>
	private Alarm					m_ProsperityAlarm = new Alarm();
	/// <summary>
	/// Counts down the remaining city move time, fed and redrawn the same way as m_ProsperityAlarm.
	/// </summary>
	private Alarm                  	m_CityMoveAlarm = new Alarm();
	
	private const int              	MAXCITYCOUNT = 24;
	/// <summary>
	/// Keys every HeroData lookup and the server request, so it must be set before
	/// Post_Before_Appear and willAppear run.
	/// </summary>
	public	int						m_CityNumber;
	private string					m_CityNumberList;
	private string					m_RemainCityMoveTime;
	private	string					m_NowCity_Day_Prosperity_Cumulativer;
	private string					m_Total_Prosperity_Cumulative_Parameter;
	private	string					m_NextCity_Need_Prosperity_Cumulative_Parameter;
	private	string					m_Remain_Time_Next_Prosperity_Parameter;
	private string					m_Count_GrolyCrystal_Parameter;
	private	float					m_TimeChecker;
	/// <summary>
	/// Raw summary values for the current city, read by index in willAppear: 0 is the name, 1 a
	/// build-time factor, 2 to 17 levels, and 18, 19 and 21 percentages or totals.
	/// </summary>
	private List<string>			m_CitySummaryInformationList;
	
	private	GameObject				m_Text_CityName;
	private tk2dTextMesh			m_Text_Rise_GoldCollection_Parameter;
	private tk2dTextMesh			m_Text_Rise_ManaCollection_Parameter;
	private	tk2dTextMesh			m_Text_Rise_BuildTime_Parameter;
	private	tk2dTextMesh			m_Text_Remain_Time_Parameter;
	private tk2dTextMesh			m_Text_NowCity_Day_Prosperity_Cumulative_Parameter;
	private tk2dTextMesh			m_Text_AllCity_Prosperity_Cumulative_Parameter;
	private tk2dTextMesh			m_Text_Total_Prosperity_Cumulative_Parameter;
	private tk2dTextMesh			m_Text_NextCity_Need_Prosperity_Cumulative_Parameter;
	private tk2dTextMesh			m_Text_Remain_Time_Next_Prosperity_Parameter;
	private tk2dTextMesh			m_Text_Count_GrolyCrystal_Parameter;
	private tk2dTextMesh			m_Text_CityHall_Level_Parameter;
	private tk2dTextMesh			m_Text_Farm_Level_Parameter;
	private tk2dTextMesh			m_Text_HollyTower_Level_Parameter;
	private tk2dTextMesh			m_Text_MagicianTower_Level_Parameter;
	private tk2dTextMesh			m_Text_Barrack_Level_Parameter;
	private tk2dTextMesh			m_Text_AllianceBarrack_Level_Parameter;
	private tk2dTextMesh			m_Text_CommandCenter_Level_Parameter;
	private tk2dTextMesh			m_Text_IncreseSecurity_Level_Parameter;
	private tk2dTextMesh			m_Text_Build_Traps_Level_Parameter;
	private tk2dTextMesh			m_Text_Walls_Reinforc_Level_Parameter;
	private tk2dTextMesh			m_Text_Rise_FarmEfficiency_Level_Parameter;
	private tk2dTextMesh			m_Text_Increase_HollyTowerResearcher_Level_Parameter;
	private tk2dTextMesh			m_Text_Increase_ArmyBattle_Level_Parameter;
	private tk2dTextMesh			m_Text_Increase_ArmyDEF_Level_Parameter;
	private tk2dTextMesh			m_Text_Extension_Barrack_Level_Parameter;
	private tk2dTextMesh			m_Text_Improvement_AuctionSystem_Level_Parameter;

	private Scroller				mScroller;                //	TextInfo_Area에 해당하는 스크롤러..
	private GameObject				mTouchArea;
	private float					mScrollHeight;            //	TextInfo_Area의 높이?
	
	public CameraControl			Camera_Control;
	// Use this for initialization
	void Awake ()
	{
		// Each reference is looked up by its child object name, so renaming a child in the prefab
		// leaves the matching field null.
		m_Text_CityName = Util.FindComponent<GameObject>(gameObject, "02_Text_CityName");
		m_Text_Rise_GoldCollection_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_Rise_GoldCollection_Parameter");
		m_Text_Rise_ManaCollection_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_Rise_ManaCollection_Parameter");
		m_Text_Rise_BuildTime_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_Rise_BuildTime_Parameter");
		m_Text_Remain_Time_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_Remain_Time_Parameter");
		m_Text_NowCity_Day_Prosperity_Cumulative_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_NowCity_Day_Prosperity_Cumulative_Parameter");
		m_Text_AllCity_Prosperity_Cumulative_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_AllCity_Prosperity_Cumulative_Parameter");
		m_Text_Total_Prosperity_Cumulative_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_Total_Prosperity_Cumulative_Parameter");
		m_Text_NextCity_Need_Prosperity_Cumulative_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_NextCity_Need_Prosperity_Cumulative_Parameter");
		m_Text_Remain_Time_Next_Prosperity_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_Remain_Time_Next_Prosperity_Parameter");
		m_Text_Count_GrolyCrystal_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_Count_GrolyCrystal_Parameter");
		m_Text_CityHall_Level_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_CityHall_Level_Parameter");
		m_Text_Farm_Level_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_Farm_Level_Parameter");
		m_Text_HollyTower_Level_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_HollyTower_Level_Parameter");
		m_Text_MagicianTower_Level_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_MagicianTower_Level_Parameter");
		m_Text_Barrack_Level_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_Barrack_Level_Parameter");
		m_Text_AllianceBarrack_Level_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_AllianceBarrack_Level_Parameter");
		m_Text_CommandCenter_Level_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_CommandCenter_Level_Parameter");
		m_Text_IncreseSecurity_Level_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_IncreseSecurity_Level_Parameter");
		m_Text_Build_Traps_Level_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_Build_Traps_Level_Parameter");
		m_Text_Walls_Reinforc_Level_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_Walls_Reinforc_Level_Parameter");
		m_Text_Rise_FarmEfficiency_Level_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_Rise_FarmEfficiency_Level_Parameter");
		m_Text_Increase_HollyTowerResearcher_Level_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_Increase_HollyTowerResearcher_Level_Parameter");
		m_Text_Increase_ArmyBattle_Level_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_Increase_ArmyBattle_Level_Parameter");
		m_Text_Increase_ArmyDEF_Level_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_Increase_ArmyDEF_Level_Parameter");
		m_Text_Extension_Barrack_Level_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_Extension_Barrack_Level_Parameter");
		m_Text_Improvement_AuctionSystem_Level_Parameter = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_Improvement_AuctionSystem_Level_Parameter");
		
		mScroller = Util.AddComponent<Scroller>(gameObject, "03_TextInfo_Area");
		mTouchArea = Util.FindComponent<GameObject>(gameObject, "03_Scroll_TouchArea");
		// The camera object and the scroller start inactive so the page takes no scroll input
		// until appear turns them on.
		Camera_Control = AddComponent<CameraControl> ("04_Camera_Scroll");
		Camera_Control.gameObject.SetActiveRecursively(false);	
		mScroller.enable = false;
	}

	void Update()
	{
		// Runs every frame for both alarms. A label changes only on frames where its alarm reports
		// a change.
		Display_ReduceBuildTimer(m_CityMoveAlarm, m_Text_Remain_Time_Parameter);
		Display_ReduceBuildTimer(m_ProsperityAlarm, m_Text_Remain_Time_Next_Prosperity_Parameter);
	}
	
	void Display_ReduceBuildTimer (Alarm alarm, tk2dTextMesh display_TextMesh)
	{
		// The label is rewritten only when update() returns true. The alarm's setp value is turned
		// into a string and parsed as an int before it is formatted for display.
		if(alarm.update())
		{
			string remainTime = alarm.setp.ToString();
			EventManager.Change_TextMesh(display_TextMesh, EventManager.Time_Display_All(int.Parse(remainTime)));
		}
	}

	void MoveToCity()
	{
		// Camera scrolling is switched off before the page change so it does not keep moving
		// during the 0.25 second transition.
		Camera_Control.Enable(false);
		SoundManager.SoundPlay_ByName("button_Touch");
		gm.MoveToPage("PageCity", 0.25f);
	}
	
	public override void Post_Before_Appear()
	{
		// The server is asked for this city's summary only when the stored townsummary_time for it
		// reads zero. The key is set to "10" before posting, which makes the next check nonzero
		// until that timer runs out again.
		if (HeroData.select_time("townsummary_time/" + m_CityNumber, true) == 0)
		{
			HeroData.update("townsummary_time/" + m_CityNumber, "10");
			WWWForm form = Util.Post("request", "townsummary-" + m_CityNumber.ToString());
			gm.URL(form);
		}
	}
	
	public override void willAppear()
	{
		// Input is shut off first, and the data is reloaded before any label is written, because
		// every label below reads fields that Create_CitySummaryInformationList fills.
		Init_Camera_Scroll();
		mScroller.enable = false;
		Camera_Control.Enable(false);
		Create_CitySummaryInformationList();
		
		UILabel label = m_Text_CityName.GetComponent<UILabel> ();
		// The name goes to a UILabel on the name object, while every other value goes to a
		// tk2dTextMesh.
		label.text = m_CitySummaryInformationList[0];
		EventManager.Change_TextMesh(m_Text_Rise_GoldCollection_Parameter, m_CitySummaryInformationList[18] + "%");
		EventManager.Change_TextMesh(m_Text_Rise_ManaCollection_Parameter, m_CitySummaryInformationList[19] + "%");
		// The stored factor is scaled into a percentage, so "0.5" is shown as "50%".
		EventManager.Change_TextMesh(m_Text_Rise_BuildTime_Parameter, (float.Parse(m_CitySummaryInformationList[1])*100).ToString() + "%");
		// Both countdown labels get a first value here so they are not blank before the alarms
		// first report a change in Update.
		EventManager.Change_TextMesh(m_Text_Remain_Time_Parameter, EventManager.Time_Display_All(int.Parse(m_RemainCityMoveTime)));
		EventManager.Change_TextMesh(m_Text_NowCity_Day_Prosperity_Cumulative_Parameter, m_NowCity_Day_Prosperity_Cumulativer);
		EventManager.Change_TextMesh(m_Text_AllCity_Prosperity_Cumulative_Parameter, m_CitySummaryInformationList[21]);
		EventManager.Change_TextMesh(m_Text_Total_Prosperity_Cumulative_Parameter, m_Total_Prosperity_Cumulative_Parameter);
		EventManager.Change_TextMesh(m_Text_NextCity_Need_Prosperity_Cumulative_Parameter, m_NextCity_Need_Prosperity_Cumulative_Parameter);
		EventManager.Change_TextMesh(m_Text_Remain_Time_Next_Prosperity_Parameter, EventManager.Time_Display_All(int.Parse(m_Remain_Time_Next_Prosperity_Parameter)));	
		EventManager.Change_TextMesh(m_Text_Count_GrolyCrystal_Parameter, m_Count_GrolyCrystal_Parameter);
		EventManager.Change_TextMesh(m_Text_CityHall_Level_Parameter, m_CitySummaryInformationList[2]);
		EventManager.Change_TextMesh(m_Text_Farm_Level_Parameter, m_CitySummaryInformationList[3]);
		EventManager.Change_TextMesh(m_Text_HollyTower_Level_Parameter, m_CitySummaryInformationList[4]);
		EventManager.Change_TextMesh(m_Text_MagicianTower_Level_Parameter, m_CitySummaryInformationList[5]);
		EventManager.Change_TextMesh(m_Text_Barrack_Level_Parameter, m_CitySummaryInformationList[6]);
		EventManager.Change_TextMesh(m_Text_AllianceBarrack_Level_Parameter, m_CitySummaryInformationList[7]);
		EventManager.Change_TextMesh(m_Text_CommandCenter_Level_Parameter, m_CitySummaryInformationList[8]);
		EventManager.Change_TextMesh(m_Text_IncreseSecurity_Level_Parameter, m_CitySummaryInformationList[9]);
		EventManager.Change_TextMesh(m_Text_Build_Traps_Level_Parameter, m_CitySummaryInformationList[10]);
		EventManager.Change_TextMesh(m_Text_Walls_Reinforc_Level_Parameter, m_CitySummaryInformationList[11]);
		EventManager.Change_TextMesh(m_Text_Rise_FarmEfficiency_Level_Parameter, m_CitySummaryInformationList[12]);	
		EventManager.Change_TextMesh(m_Text_Increase_HollyTowerResearcher_Level_Parameter, m_CitySummaryInformationList[13]);
		EventManager.Change_TextMesh(m_Text_Increase_ArmyBattle_Level_Parameter, m_CitySummaryInformationList[14]);
		EventManager.Change_TextMesh(m_Text_Increase_ArmyDEF_Level_Parameter, m_CitySummaryInformationList[15]);
		EventManager.Change_TextMesh(m_Text_Extension_Barrack_Level_Parameter, m_CitySummaryInformationList[16]);
		EventManager.Change_TextMesh(m_Text_Improvement_AuctionSystem_Level_Parameter, m_CitySummaryInformationList[17]);
		// The summary content has a fixed scroll height of 1200, applied to the scroller right
		// after.
		mScrollHeight = 1200;
		InitScrollHeight();
	}
	
	public override void appear()
	{
		// Scrolling and camera movement come back on only after the page has fully appeared.
		mScroller.enable = true;
		Camera_Control.Enable(true);
	}
	
	public override void disappear()
	{
		StatusData.IsTryPostTrue("PageCitySummary");
	}
	
	/// <summary>
	/// Hands the touch area to the scroller once, then destroys that object and clears the field so
	/// later calls do nothing.
	/// </summary>
	public void InitScrollTouchArea()
	{
		if (mTouchArea != null)
		{
			mScroller.touchArea = mTouchArea;
			Destroy(mTouchArea);
			mTouchArea = null;
		}
	}
	
	public void InitScrollHeight()
	{
		// The height has to be set before Comit and init so the scroller is built with the current
		// content size.
		mScroller.DimensionY   = mScrollHeight;
		mScroller.Comit();
		mScroller.init();
	}
	
	void Create_CitySummaryInformationList ()
	{
		m_RemainCityMoveTime = HeroData.select("city/move_time/" + m_CityNumber.ToString());
		m_NowCity_Day_Prosperity_Cumulativer = HeroData.select("city/prosperity_accrue/" + m_CityNumber.ToString());
		m_Total_Prosperity_Cumulative_Parameter = HeroData.select("prosperity_sum");
		m_NextCity_Need_Prosperity_Cumulative_Parameter = HeroData.select("prosperity_max");
		m_Remain_Time_Next_Prosperity_Parameter = HeroData.select("city/prosperity_time/" + m_CityNumber.ToString());
		m_Count_GrolyCrystal_Parameter = HeroData.select("honor_crystal");
		

		// A missing or empty time becomes "0" so the float.Parse and int.Parse calls do not throw,
		// and that alarm starts at zero.
		if(string.IsNullOrEmpty(m_RemainCityMoveTime))
			m_RemainCityMoveTime = "0";
		if(string.IsNullOrEmpty(m_Remain_Time_Next_Prosperity_Parameter))
			m_Remain_Time_Next_Prosperity_Parameter = "0";
		
		// Resets both alarms from the freshly read times each time the page is about to appear.
		m_ProsperityAlarm.time = float.Parse(m_Remain_Time_Next_Prosperity_Parameter);
		m_CityMoveAlarm.time = float.Parse(m_RemainCityMoveTime);
		m_CitySummaryInformationList = HeroData.select_list("city/summary/" + m_CityNumber.ToString());
	}
	
	/// <summary>
	/// Runs its body once, while the touch area still exists. It sets the same object as the
	/// scroller's touch area and the camera's view area, makes this page the scroller's delegate,
	/// then destroys it. The references are assigned before Destroy so both components get it
	/// first.
	/// </summary>
	private void Init_Camera_Scroll()
	{
		if(mTouchArea != null)
		{	
			mScroller.touchArea = mTouchArea;
			mScroller.Delegate  = this;
			
			
			Camera_Control.viewArea = mTouchArea;
			Destroy(mTouchArea);
			mTouchArea = null;
		}
	}
}
