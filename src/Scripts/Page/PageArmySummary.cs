/*
 * Shows a scrollable summary for one city. The caller sets CurretnCityNumber, Post_Before_Appear
 * posts a request keyed by it, and willAppear reads the list stored under army/summary/<city> in
 * HeroData and spreads its fixed positions over the labels. Index 0 is the city name, indexes 1 to
 * 6 and 19 to 20 are shown as percentages, and the even positions 8 to 18 are the six unit counts,
 * which are also summed into a total. The camera control and scroller stay disabled through
 * willAppear and are only switched on in appear.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PageArmySummary : PageManager {

	/// <summary>
	/// A city number, not a button position; PageArmy sets it before switching to this page.
	/// </summary>
	private int m_CurretnCityNumber;
	public int CurretnCityNumber {
		get { return m_CurretnCityNumber; }
		set { m_CurretnCityNumber = value; }
	}

	/// <summary>
	/// Sum of the six unit counts, computed by Create_CityArmyInformation.
	/// </summary>
	private int m_totalArmyAmount;
	private List<string> m_CityArmyInformationList;

	private tk2dTextMesh m_Text_CityName;

	private tk2dTextMesh m_Text_Increase_ArmyPercent;
	private tk2dTextMesh m_Text_Decrease_ArmyCost;
	private tk2dTextMesh m_Text_Increase_ArmyHp;
	private tk2dTextMesh m_Text_Increase_ShortRange_ArmyATK;
	private tk2dTextMesh m_Text_Increase_LongRange_ArmyATK;
	private tk2dTextMesh m_Text_Increase_ShortRange_ArmyDEF;
	private tk2dTextMesh m_Text_Increase_LongRange_ArmyDEF;
	private tk2dTextMesh m_Text_Increase_MoveSpeed_Army;
	
	private tk2dTextMesh m_Text_ArmyName01;
	private tk2dTextMesh m_Text_ArmyName02;
	private tk2dTextMesh m_Text_ArmyName03;
	private tk2dTextMesh m_Text_ArmyName04;
	private tk2dTextMesh m_Text_ArmyName05;
	private tk2dTextMesh m_Text_ArmyName06;
	
	private tk2dTextMesh m_Text_Count01;
	private tk2dTextMesh m_Text_Count02;
	private tk2dTextMesh m_Text_Count03;
	private tk2dTextMesh m_Text_Count04;
	private tk2dTextMesh m_Text_Count05;
	private tk2dTextMesh m_Text_Count06;
	
	private tk2dTextMesh m_Text_TotalCount_Army;

	//Camera Scroll
	private Scroller mScroller;
	private GameObject mTouchArea;
	private float mScrollHeight;
	public CameraControl Camera_Control;

	/// <summary>
	/// Race of the last summary shown; the six army names are rewritten only when it changes.
	/// </summary>
	private string mRace = string.Empty;

	/// <summary>
	/// Binds labels by child name, adds a Scroller and a CameraControl, and leaves both inactive
	/// until appear.
	/// </summary>
	void Awake() {
		m_Text_CityName = FindComponent<tk2dTextMesh>("02_Text_CityName");
		m_Text_Increase_ArmyPercent = FindComponent<tk2dTextMesh>("Text_Increase_ArmyPercent");
		m_Text_Decrease_ArmyCost = FindComponent<tk2dTextMesh>("Text_Decrease_ArmyCost");
		m_Text_Increase_ArmyHp = FindComponent<tk2dTextMesh>("Text_Increase_ArmyHp");
		m_Text_Increase_ShortRange_ArmyATK = FindComponent<tk2dTextMesh>("Text_Increase_ShortRange_ArmyATK");
		m_Text_Increase_LongRange_ArmyATK = FindComponent<tk2dTextMesh>("Text_Increase_LongRange_ArmyATK");
		m_Text_Increase_ShortRange_ArmyDEF = FindComponent<tk2dTextMesh>("Text_Increase_ShortRange_ArmyDEF");
		m_Text_Increase_LongRange_ArmyDEF = FindComponent<tk2dTextMesh>("Text_Increase_LongRange_ArmyDEF");
		m_Text_Increase_MoveSpeed_Army = FindComponent<tk2dTextMesh>("Text_Increase_MoveSpeed_Army");

		m_Text_Count01 = FindComponent<tk2dTextMesh>("Text_Army_Count01");
		m_Text_Count02 = FindComponent<tk2dTextMesh>("Text_Army_Count02");
		m_Text_Count03 = FindComponent<tk2dTextMesh>("Text_Army_Count03");
		m_Text_Count04 = FindComponent<tk2dTextMesh>("Text_Army_Count04");
		m_Text_Count05 = FindComponent<tk2dTextMesh>("Text_Army_Count05");
		m_Text_Count06 = FindComponent<tk2dTextMesh>("Text_Army_Count06");

		m_Text_ArmyName01 = FindComponent<tk2dTextMesh>("Text_Army_Name01");
		m_Text_ArmyName02 = FindComponent<tk2dTextMesh>("Text_Army_Name02");
		m_Text_ArmyName03 = FindComponent<tk2dTextMesh>("Text_Army_Name03");
		m_Text_ArmyName04 = FindComponent<tk2dTextMesh>("Text_Army_Name04");
		m_Text_ArmyName05 = FindComponent<tk2dTextMesh>("Text_Army_Name05");
		m_Text_ArmyName06 = FindComponent<tk2dTextMesh>("Text_Army_Name06");

		m_Text_TotalCount_Army = FindComponent<tk2dTextMesh>("Text_TotalCount_Army");

		mScroller = Util.AddComponent<Scroller>(gameObject, "03_TextInfo_Area");
		mTouchArea = Util.FindComponent<GameObject>(gameObject, "03_Scroll_TouchArea");

		Camera_Control = AddComponent<CameraControl>("04_Camera_Scroll");
		Camera_Control.gameObject.SetActiveRecursively(false);
		mScroller.enable = false;
	}

	private void Start() {
	}

	private void Update() {
	}

	/// <summary>
	/// Turns off camera control before switching back to PageArmy.
	/// </summary>
	private void MoveToArmy() {
		Camera_Control.Enable(false);
		SoundManager.SoundPlay_ByName("button_Touch");

		gm.MoveToPage("PageArmy");
	}

	public override void Post_Before_Appear() {
		// The request string carries the city number; for example, city 7 gives armysummary1-7.
		WWWForm form = Util.Post("request", Util.SB("armysummary1-", m_CurretnCityNumber.ToString()));
		gm.URL(form);
	}

	/// <summary>
	/// Scrolling stays off while the labels are filled; appear enables it.
	/// </summary>
	public override void willAppear() {
		
		Init_Camera_Scroll();
		Camera_Control.Enable(false);
		mScroller.enable = false;
		
		Create_CityArmyInformation();
		// With no stored summary for this city, the labels and the scroll setup below are skipped.
		if (m_CityArmyInformationList == null) return;
		EventManager.Change_TextMesh(m_Text_CityName, m_CityArmyInformationList[0]);

		// Positions 19 and 20 come first in the layout, then 1 to 6, and each value gets a %
		// suffix.
		EventManager.Change_TextMesh(m_Text_Increase_ArmyPercent, Util.SB(m_CityArmyInformationList[19] , "%"));
		EventManager.Change_TextMesh(m_Text_Decrease_ArmyCost, Util.SB(m_CityArmyInformationList[20] , "%"));
		EventManager.Change_TextMesh(m_Text_Increase_ArmyHp, Util.SB(m_CityArmyInformationList[1] , "%"));
		EventManager.Change_TextMesh(m_Text_Increase_ShortRange_ArmyATK, Util.SB(m_CityArmyInformationList[2] , "%"));
		EventManager.Change_TextMesh(m_Text_Increase_LongRange_ArmyATK, Util.SB(m_CityArmyInformationList[3] , "%"));
		EventManager.Change_TextMesh(m_Text_Increase_ShortRange_ArmyDEF, Util.SB(m_CityArmyInformationList[4] , "%"));
		EventManager.Change_TextMesh(m_Text_Increase_LongRange_ArmyDEF, Util.SB(m_CityArmyInformationList[5] , "%"));
		EventManager.Change_TextMesh(m_Text_Increase_MoveSpeed_Army, Util.SB(m_CityArmyInformationList[6] , "%"));

		String race = HeroData.select(Util.SB("city/race/", m_CurretnCityNumber.ToString()));
		if (!mRace.Equals(race)) {
			mRace = race;
			// Race "2" selects the black ids 9 to 14 and any other value the white ids 2 to 7.
			if (race.Equals("2")) {
				//black
				EventManager.Change_TextMesh(m_Text_ArmyName01, TableData.select("army", "9", "name"));
				EventManager.Change_TextMesh(m_Text_ArmyName02, TableData.select("army", "10", "name"));
				EventManager.Change_TextMesh(m_Text_ArmyName03, TableData.select("army", "11", "name"));
				EventManager.Change_TextMesh(m_Text_ArmyName04, TableData.select("army", "12", "name"));
				EventManager.Change_TextMesh(m_Text_ArmyName05, TableData.select("army", "13", "name"));
				EventManager.Change_TextMesh(m_Text_ArmyName06, TableData.select("army", "14", "name"));
			}
			else {
				//white
				EventManager.Change_TextMesh(m_Text_ArmyName01, TableData.select("army", "2", "name"));
				EventManager.Change_TextMesh(m_Text_ArmyName02, TableData.select("army", "3", "name"));
				EventManager.Change_TextMesh(m_Text_ArmyName03, TableData.select("army", "4", "name"));
				EventManager.Change_TextMesh(m_Text_ArmyName04, TableData.select("army", "5", "name"));
				EventManager.Change_TextMesh(m_Text_ArmyName05, TableData.select("army", "6", "name"));
				EventManager.Change_TextMesh(m_Text_ArmyName06, TableData.select("army", "7", "name"));
			}
		}

		// Counts sit at the even positions 8 to 18; the odd positions 7 to 17 are not read by this
		// page.
		EventManager.Change_TextMesh(m_Text_Count01, m_CityArmyInformationList[8]);
		EventManager.Change_TextMesh(m_Text_Count02, m_CityArmyInformationList[10]);
		EventManager.Change_TextMesh(m_Text_Count03, m_CityArmyInformationList[12]);
		EventManager.Change_TextMesh(m_Text_Count04, m_CityArmyInformationList[14]);
		EventManager.Change_TextMesh(m_Text_Count05, m_CityArmyInformationList[16]);
		EventManager.Change_TextMesh(m_Text_Count06, m_CityArmyInformationList[18]);

		EventManager.Change_TextMesh(m_Text_TotalCount_Army, m_totalArmyAmount.ToString());

		//Camera Scroll
		InitScrollTouchArea();
		InitScrollHeight();
	}

	public override void appear() {
		Camera_Control.Enable(true);
		mScroller.enable = true;
	}

	/// <summary>
	/// Hands the touch area to the scroller once, then destroys the scene object and clears the
	/// field so later calls do nothing. Init_Camera_Scroll does the same earlier in willAppear, so
	/// on that path this finds mTouchArea already null.
	/// </summary>
	public void InitScrollTouchArea() {
		if(mTouchArea != null) {
			mScroller.touchArea = mTouchArea;
			Destroy(mTouchArea);
			mTouchArea = null;
		}
	}
	
	/// <summary>
	/// Pushes mScrollHeight into the scroller, then calls Comit and init.
	/// </summary>
	public void InitScrollHeight() {

		mScroller.DimensionY = mScrollHeight;

		mScroller.Comit();
		mScroller.init();
	}

	/// <summary>
	/// The sum needs at least 19 entries, and willAppear reads up to index 20; a null list leaves
	/// m_totalArmyAmount unchanged. Example: counts 10, 0, 5, 0, 0, 3 give a total of 18.
	/// </summary>
	private void Create_CityArmyInformation() {
		m_CityArmyInformationList = HeroData.select_list(Util.SB("army/summary/", m_CurretnCityNumber.ToString()));
		if (m_CityArmyInformationList == null) return;
		m_totalArmyAmount = int.Parse(m_CityArmyInformationList[8])
			+ int.Parse(m_CityArmyInformationList[10])
			+ int.Parse(m_CityArmyInformationList[12])
			+ int.Parse(m_CityArmyInformationList[14])
			+ int.Parse(m_CityArmyInformationList[16])
			+ int.Parse(m_CityArmyInformationList[18]);
	}

	public override void disappear() {
		StatusData.IsTryPostTrue("PageArmySummary");
	}

	public override void updatePage() {
	}

	/// <summary>
	/// Runs once: wires the touch area into both the scroller and the camera control, sets this
	/// page as the scroller's delegate, then destroys the object and clears the field.
	/// </summary>
	private void Init_Camera_Scroll() {
		if(mTouchArea != null) {
			mScroller.touchArea = mTouchArea;
			mScroller.Delegate = this;
			Camera_Control.viewArea = mTouchArea;
			Destroy(mTouchArea);
			mTouchArea = null;
		}
	}
}
