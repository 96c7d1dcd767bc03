/*
 * Shows the army screen for one owned city. It scans up to 24 city slots in HeroData to build the
 * owned-city list, drives a CitySelectBar with that list, and fills the portrait, the stats, the
 * per-unit counts and the draft counts for the selected city. The selected button number is a
 * 1-based position in the owned-city list, and it is turned into a real city number before
 * anything city-specific is read. That city's race, cached in mRace, picks the portrait, the six
 * menu icons and names, and the army number handed to PageDraft. The navigation methods pass the
 * current city number to the summary, volunteer and draft pages before switching to them.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageArmy : PageManager {

	/// <summary>
	/// Number of unit slots on each row; Update_ArmyTextContents reads this many entries from both
	/// army lists, so each list must hold at least six.
	/// </summary>
	private const int MAXMANUBUTTONCOUNT = 6;
	/// <summary>
	/// Highest city slot probed in HeroData; slots run from 1 to 24 inclusive.
	/// </summary>
	private const int MAXCITYCOUNT = 24;

	public int m_CityCount;
	private string m_HeroName;

	/// <summary>
	/// Owned city numbers in ascending order, rebuilt on every refresh and shared by reference with
	/// the CitySelectBar.
	/// </summary>
	private List<int> m_CityNumberList;

	/// <summary>
	/// Names parallel to m_CityNumberList, so the same index refers to the same city in both.
	/// </summary>
	private List<string> m_CityNames;

	private CitySelectBar citySelectBar;
	private int m_NowCityNumber;
	/// <summary>
	/// Actual city number (1 to 24) for the selected button, used as the key suffix for every
	/// per-city HeroData read and passed on to other pages.
	/// </summary>
	public int m_Current_CityNumber;	

	/// <summary>
	/// A 1-based position in m_CityNumberList, not a city number: with owned cities [3, 7], a value
	/// of 2 selects city 7.
	/// </summary>
	private int m_SelectedCityButtonNumber;
	public int SelectedCityButtonNumber {
		get { return m_SelectedCityButtonNumber; }
		set { m_SelectedCityButtonNumber = value; }
	}

	private List<string> m_CityArmyList;
	/// <summary>
	/// Draft counts per unit slot, filled by Update_ArmyTextContents and summed by
	/// IsCurrentDraftBeing.
	/// </summary>
	private List<string> m_CityCurrentArmyDraftList;

	//Menu_Army
	private tk2dSprite[] m_Meunicons;
	private tk2dTextMesh[] m_Army_Names;

	//row_01
	private tk2dButton m_CityName_Button;

	private UILabel m_Text_CityName;

	//row_02
	private tk2dSprite Sprite_Portrait;

	private tk2dTextMesh m_Text_Population_Now;
	private tk2dTextMesh m_Text_Population_Max;

	private tk2dTextMesh m_Text_ReinForcements_Now;
	private tk2dTextMesh m_Text_ReinForcements_Max;

	private tk2dTextMesh m_Text_CityATK_Now;
	private tk2dTextMesh m_Text_CityATK_ALLCity;

	private tk2dTextMesh m_Text_CityDEF_Now;
	private tk2dTextMesh m_Text_CityDEF_ALLCity;

	/// <summary>
	/// Race of the last city shown; it starts empty, so the first Update_ArmyImage sees a change
	/// for any non-empty race. "1" selects the white set and any other value the black set.
	/// </summary>
	private string mRace = string.Empty;

	//row_03

	private tk2dTextMesh[] CityCurrentArmysAmounts;
	private tk2dTextMesh[] cityCurrentArmyDrafts;

	/// <summary>
	/// Starts the selection at the first owned city and binds labels and sprites by child name; the
	/// four row arrays are ordered 01 to 06, so index i in each refers to the same unit slot.
	/// </summary>
	void Awake() {

		m_SelectedCityButtonNumber = 1;

		Sprite_Portrait = Util.FindComponent<tk2dSprite>(gameObject, "0101_PortraitPlane");
		m_CityName_Button = Util.FindComponent<tk2dButton>(gameObject, "01_CityName_Button");
		m_Text_CityName = Util.FindComponent<UILabel>(gameObject, "01_Text_CityName");

		m_Text_Population_Now = Util.FindComponent<tk2dTextMesh>(gameObject, "011_Text_Population_Now");
		m_Text_Population_Max = Util.FindComponent<tk2dTextMesh>(gameObject, "012_Text_Population_Max");

		m_Text_ReinForcements_Now = Util.FindComponent<tk2dTextMesh>(gameObject, "021_Text_ReinForcements_Now");
		m_Text_ReinForcements_Max = Util.FindComponent<tk2dTextMesh>(gameObject, "022_Text_ReinForcements_Max");

		m_Text_CityATK_Now = Util.FindComponent<tk2dTextMesh>(gameObject, "031_Text_CityATK_Now");
		m_Text_CityATK_ALLCity = Util.FindComponent<tk2dTextMesh>(gameObject, "032_Text_CityATK_ALLCity");

		m_Text_CityDEF_Now = Util.FindComponent<tk2dTextMesh>(gameObject, "041_Text_CityDEF_Now");
		m_Text_CityDEF_ALLCity = Util.FindComponent<tk2dTextMesh>(gameObject, "042_Text_CityDEF_ALLCity");

		//row_3
		CityCurrentArmysAmounts = new tk2dTextMesh[] {
			FindComponent<tk2dTextMesh>("01_Text_Figure_Now"),
			FindComponent<tk2dTextMesh>("02_Text_Figure_Now"),
			FindComponent<tk2dTextMesh>("03_Text_Figure_Now"),
			FindComponent<tk2dTextMesh>("04_Text_Figure_Now"),
			FindComponent<tk2dTextMesh>("05_Text_Figure_Now"),
			FindComponent<tk2dTextMesh>("06_Text_Figure_Now")
		};

		cityCurrentArmyDrafts = new tk2dTextMesh[] {
			FindComponent<tk2dTextMesh>("01_Text_Figure_Production"),
			FindComponent<tk2dTextMesh>("02_Text_Figure_Production"),
			FindComponent<tk2dTextMesh>("03_Text_Figure_Production"),
			FindComponent<tk2dTextMesh>("04_Text_Figure_Production"),
			FindComponent<tk2dTextMesh>("05_Text_Figure_Production"),
			FindComponent<tk2dTextMesh>("06_Text_Figure_Production")
		};

		m_Meunicons = new tk2dSprite[] {
			FindComponent<tk2dSprite>("01_Meunicon"),
			FindComponent<tk2dSprite>("02_Meunicon"),
			FindComponent<tk2dSprite>("03_Meunicon"),
			FindComponent<tk2dSprite>("04_Meunicon"),
			FindComponent<tk2dSprite>("05_Meunicon"),
			FindComponent<tk2dSprite>("06_Meunicon")
		};

		m_Army_Names = new tk2dTextMesh[] {
			FindComponent<tk2dTextMesh>("01_Army_Name"),
			FindComponent<tk2dTextMesh>("02_Army_Name"),
			FindComponent<tk2dTextMesh>("03_Army_Name"),
			FindComponent<tk2dTextMesh>("04_Army_Name"),
			FindComponent<tk2dTextMesh>("05_Army_Name"),
			FindComponent<tk2dTextMesh>("06_Army_Name"),
		};
	}

	private void MoveToChat() {
		gm.MoveToPage("PageChat");
	}

	private void MoveToArmySummary() {
		PageArmySummary page = (PageArmySummary)GMPage.Get("PageArmySummary");
		page.CurretnCityNumber = m_Current_CityNumber;
		gm.MoveToPage("PageArmySummary");
	}

	private void MoveToVolunteerSummary() {
		PageVolunteerSummary page = (PageVolunteerSummary)GMPage.Get("PageVolunteerSummary");
		page.Current_CityNumber = m_Current_CityNumber;
		gm.MoveToPage("PageVolunteerSummary");
	}

	/// <summary>
	/// True when the summed draft counts exceed zero; an empty list gives false and a non-numeric
	/// entry makes int.Parse throw. Relies on m_CityCurrentArmyDraftList having been filled by
	/// Update_ArmyTextContents.
	/// </summary>
	private bool IsCurrentDraftBeing() {
		int sum = 0;

		foreach (string it in m_CityCurrentArmyDraftList)
			sum += int.Parse(it);

		return sum > 0 ? true : false;
	}

	/// <summary>
	/// Opens PageDraft for menu slot 1: army 2 for race "1", otherwise army 9, matching the ids
	/// Update_ArmyMenu shows in that slot. The other MoveToDraft methods differ only in the id
	/// (slots 2 to 6 map to 3 to 7 or to 10 to 14).
	/// </summary>
	private void MoveToDraft01() {
		PageDraft page = (PageDraft)GMPage.Get("PageDraft");
		page.ArmyNumber = mRace.Equals("1") ? 2 : 9;
		page.CurrentCityNumber = m_Current_CityNumber;

		// When a draft is already running, PageDraft is flagged through StatusData before the
		// switch.
		if (IsCurrentDraftBeing() )
			StatusData.IsTryPostTrue("PageDraft");

		gm.MoveToPage("PageDraft");
        // Remembered so that the next Post_Before_Appear on this page skips one server request.
        NextPageName = "PageDraft";
	}

	private void MoveToDraft02() {
		PageDraft page = (PageDraft)GMPage.Get("PageDraft");
		page.ArmyNumber = mRace.Equals("1") ? 3 : 10;
		page.CurrentCityNumber = m_Current_CityNumber;

		if (IsCurrentDraftBeing() )
			StatusData.IsTryPostTrue("PageDraft");

		gm.MoveToPage("PageDraft");
        NextPageName = "PageDraft";
	}

	private void MoveToDraft03() {
		PageDraft page = (PageDraft)GMPage.Get("PageDraft"); 
		page.ArmyNumber = mRace.Equals("1") ? 4 : 11;
		page.CurrentCityNumber = m_Current_CityNumber;

		if (IsCurrentDraftBeing() )
			StatusData.IsTryPostTrue("PageDraft");

		gm.MoveToPage("PageDraft");
        NextPageName = "PageDraft";
	}

	private void MoveToDraft04() {
		PageDraft page = (PageDraft)GMPage.Get("PageDraft"); 
		page.ArmyNumber = mRace.Equals("1") ? 5 : 12;
		page.CurrentCityNumber = m_Current_CityNumber;

		if (IsCurrentDraftBeing() )
			StatusData.IsTryPostTrue("PageDraft");

		gm.MoveToPage("PageDraft");
        NextPageName = "PageDraft";
	}

	private void MoveToDraft05() {
		PageDraft page = (PageDraft)GMPage.Get("PageDraft"); 
		page.ArmyNumber = mRace.Equals("1") ? 6 : 13;
		page.CurrentCityNumber = m_Current_CityNumber;

		if (IsCurrentDraftBeing() )
			StatusData.IsTryPostTrue("PageDraft");

		gm.MoveToPage("PageDraft");
        NextPageName = "PageDraft";
	}

	private void MoveToDraft06() {
		PageDraft page = (PageDraft)GMPage.Get("PageDraft"); 
		page.ArmyNumber = mRace.Equals("1") ? 7 : 14;
		page.CurrentCityNumber = m_Current_CityNumber;

		if (IsCurrentDraftBeing() )
			StatusData.IsTryPostTrue("PageDraft");

		gm.MoveToPage("PageDraft");
        NextPageName = "PageDraft";
	}

	public override void Post_Before_Appear() {
		// Returning after a MoveToDraft call: clear the marker and skip the request this one time
		// only.
		if (!string.IsNullOrEmpty(NextPageName) && NextPageName.Equals("PageDraft")) {
			NextPageName = string.Empty;
			return;
		}

		// A positive value from select_time skips the request; otherwise "15" is written under the
		// same key before the post is sent.
		if (HeroData.select_time("army_update_time") > 0) return;
		HeroData.update("army_update_time", "15");

		WWWForm form = Util.Post("request", "r1:caI");
		gm.URL(form);
	}

	/// <summary>
	/// Rebuilds the city data and the select bar, then derives the current city, the race-dependent
	/// art, the texts and the menu. Order matters: Extraction_CurrentCityNumber needs the rebuilt
	/// list, Update_ArmyImage needs that city number and sets mRace, and Update_ArmyMenu reads that
	/// mRace.
	/// </summary>
	public override void willAppear() {
		m_HeroName = HeroData.select("name");

		Initialize_CityData();
		Update_CityPage_CityIconBar();

		Util.Log(m_SelectedCityButtonNumber);
		citySelectBar.CityButtonTouch(m_SelectedCityButtonNumber);

		Extraction_CurrentCityNumber();
		Update_ArmyImage();
		Update_ArmyTextContents();
		Update_ArmyMenu();

		SoundManager.SoundPlay_ByName("Army_View");
	}

	/// <summary>
	/// Same refresh as willAppear, without the log, the select-bar touch and the sound.
	/// </summary>
	public void Update_ArmyPage() {
		Initialize_CityData();
		Update_CityPage_CityIconBar();

		Extraction_CurrentCityNumber();
		Update_ArmyImage();
		Update_ArmyTextContents();
		Update_ArmyMenu();
	}

	/// <summary>
	/// Count_OwnsCitys and Save_OwnsCityName both read the list built by Save_OwnsCityNumber, so it
	/// must run first.
	/// </summary>
	private void Initialize_CityData() {
		Save_OwnsCityNumber();
		Count_OwnsCitys();
		Save_OwnsCityName();
	}

	/// <summary>
	/// Race "1" gets the white icons and army table ids 2 to 7; any other race gets the black icons
	/// and ids 9 to 14. Slot i here uses the same id that the matching MoveToDraft method sends.
	/// </summary>
	private void Update_ArmyMenu() {
		if (mRace.Equals("1")) {
			m_Meunicons[0].spriteId = m_Meunicons[0].GetSpriteIdByName("96_ArmyNPC_Whiteholyknight");
			m_Meunicons[1].spriteId = m_Meunicons[1].GetSpriteIdByName("96_ArmyNPC_WhiteCrossbow");
			m_Meunicons[2].spriteId = m_Meunicons[2].GetSpriteIdByName("96_ArmyNPC_Whitelance");
			m_Meunicons[3].spriteId = m_Meunicons[3].GetSpriteIdByName("96_ArmyNPC_Whitegriffin");
			m_Meunicons[4].spriteId = m_Meunicons[4].GetSpriteIdByName("96_ArmyNPC_Whitecatapult");
			m_Meunicons[5].spriteId = m_Meunicons[5].GetSpriteIdByName("96_ArmyNPC_Whiteangle");

			EventManager.Change_TextMesh(m_Army_Names[0], TableData.select("army", "2", "name"));
			EventManager.Change_TextMesh(m_Army_Names[1], TableData.select("army", "3", "name"));
			EventManager.Change_TextMesh(m_Army_Names[2], TableData.select("army", "4", "name"));
			EventManager.Change_TextMesh(m_Army_Names[3], TableData.select("army", "5", "name"));
			EventManager.Change_TextMesh(m_Army_Names[4], TableData.select("army", "6", "name"));
			EventManager.Change_TextMesh(m_Army_Names[5], TableData.select("army", "7", "name"));
		} else {
			m_Meunicons[0].spriteId = m_Meunicons[0].GetSpriteIdByName("96_ArmyNPC_Blackknight");
			m_Meunicons[1].spriteId = m_Meunicons[1].GetSpriteIdByName("96_ArmyNPC_Blacklongbow");
			m_Meunicons[2].spriteId = m_Meunicons[2].GetSpriteIdByName("96_ArmyNPC_Blackvampire");
			m_Meunicons[3].spriteId = m_Meunicons[3].GetSpriteIdByName("96_ArmyNPC_Blackwyvern");
			m_Meunicons[4].spriteId = m_Meunicons[4].GetSpriteIdByName("96_ArmyNPC_Blackhatred");
			m_Meunicons[5].spriteId = m_Meunicons[5].GetSpriteIdByName("96_ArmyNPC_Blackmonarch");

			EventManager.Change_TextMesh(m_Army_Names[0], TableData.select("army", "9", "name"));
			EventManager.Change_TextMesh(m_Army_Names[1], TableData.select("army", "10", "name"));
			EventManager.Change_TextMesh(m_Army_Names[2], TableData.select("army", "11", "name"));
			EventManager.Change_TextMesh(m_Army_Names[3], TableData.select("army", "12", "name"));
			EventManager.Change_TextMesh(m_Army_Names[4], TableData.select("army", "13", "name"));
			EventManager.Change_TextMesh(m_Army_Names[5], TableData.select("army", "14", "name"));
		}
	}

	/// <summary>
	/// Probes city/name/1 to city/name/24; a null name means the slot is not owned and is skipped.
	/// Owned cities with an empty name get a default name written back, so Save_OwnsCityName never
	/// lists an empty one. Example: names present for 3 and 7 give [3, 7].
	/// </summary>
	private void Save_OwnsCityNumber() {
		m_CityNumberList = new List<int>();

		for (int i = 1 ; i <= MAXCITYCOUNT ; i++) {
			string key = Util.SB("city/name/", i.ToString());
			string name = HeroData.select(key);
			if (name != null) {
				if (name.Length == 0) {
					name = "无名城池";
					HeroData.update(key, name);
				}
				m_CityNumberList.Add(i);
			} else {
				continue;
			}
		}
		foreach (int it in m_CityNumberList)
			Util.Log(it);
	}

	private void Count_OwnsCitys() {
		m_CityCount = m_CityNumberList.Count;
	}

	/// <summary>
	/// Finds the bar once and caches it, then hands it the count, this page's list and the selected
	/// position before calling Initialize_CitySelectBar.
	/// </summary>
	public void Update_CityPage_CityIconBar() {
		if(citySelectBar == null) {
			citySelectBar = gameObject.GetComponentInChildren<CitySelectBar>();		
		}
		citySelectBar.m_CityCount = m_CityCount;
		citySelectBar.m_CityNumberList.Clear();
		// From here on, the bar and this page hold the same list object.
		citySelectBar.m_CityNumberList = m_CityNumberList;
		citySelectBar.Selected_CityNumber = m_SelectedCityButtonNumber;
		citySelectBar.Initialize_CitySelectBar();
		citySelectBar.NowPageName = gameObject.name;
	}

	/// <summary>
	/// Swaps the portrait only when the current city's race differs from mRace; race "1" gives the
	/// white image and anything else the black one.
	/// </summary>
	private void Update_ArmyImage() {
		string race = HeroData.select(Util.SB("city/race/", m_Current_CityNumber.ToString()));
		if (!mRace.Equals(race)) {
			mRace = race;
			string name = null;
			if (race.Equals("1")) {
				name = "04_Army_WhiteImage";
			} else {
				name = "04_Army_BlackImage";
			}
			Sprite_Portrait.spriteId = Sprite_Portrait.GetSpriteIdByName(name);
		}
	}

	private void Save_OwnsCityName() {
		m_CityNames = new List<string>();

		foreach (int it in m_CityNumberList)
			m_CityNames.Add(HeroData.select(Util.SB("city/name/", it.ToString())));
	}

	private void Extraction_CurrentCityNumber() {
		// Converts the 1-based button position into a city number; a position outside
		// 1..m_CityCount throws.
		m_Current_CityNumber = m_CityNumberList[m_SelectedCityButtonNumber - 1];
	}

	/// <summary>
	/// Reads the per-city values and the two shared totals (attack_sum, defence_sum) from HeroData,
	/// stores both six-slot lists, then pushes everything to the labels.
	/// </summary>
	private void Update_ArmyTextContents() {
		// Uses the same 1-based position as Extraction_CurrentCityNumber, here to index the
		// parallel name list.
		string currentCityName = m_CityNames[m_SelectedCityButtonNumber - 1];

		string cityArmyCountNow = null;
		string cityArmyCountMax = null;
		string cityReinForcementsNow = null;
		string cityReinForcementsMax = null;
		string cityCurrentCityATK = null;
		string cityAllCitysATK = null;
		string cityCurrentCityDEF = null;
		string cityAllCitysDEF = null;


		cityArmyCountNow = HeroData.select(Util.SB("city/army_force/draft_able/", m_Current_CityNumber.ToString()));
		cityArmyCountMax = HeroData.select(Util.SB("city/army_force_sum/", m_Current_CityNumber.ToString()));
		cityReinForcementsNow = HeroData.select(Util.SB("city/aid_troops_count/", m_Current_CityNumber.ToString()));
		cityReinForcementsMax = HeroData.select(Util.SB("city/aid_troops_max/", m_Current_CityNumber.ToString()));
		cityCurrentCityATK = HeroData.select(Util.SB("city/attack/", m_Current_CityNumber.ToString()));
		cityAllCitysATK = HeroData.select(Util.SB("city/attack_sum"));
		cityCurrentCityDEF = HeroData.select(Util.SB("city/defence/", m_Current_CityNumber.ToString()));
		cityAllCitysDEF = HeroData.select(Util.SB("city/defence_sum"));

		m_CityArmyList = HeroData.select_list(Util.SB("city/army_num/", m_Current_CityNumber.ToString()));
		m_CityCurrentArmyDraftList = HeroData.select_list(Util.SB("city/army_drafting/", m_Current_CityNumber.ToString()));

		m_Text_CityName.text = currentCityName;
		m_Text_CityName.Commit();

		EventManager.Change_TextMesh(m_Text_Population_Now, cityArmyCountMax);
		EventManager.Change_TextMesh(m_Text_Population_Max, cityArmyCountNow);
		EventManager.Change_TextMesh(m_Text_ReinForcements_Now, cityReinForcementsNow);
		EventManager.Change_TextMesh(m_Text_ReinForcements_Max, cityReinForcementsMax);
		EventManager.Change_TextMesh(m_Text_CityATK_Now, cityCurrentCityATK);
		EventManager.Change_TextMesh(m_Text_CityATK_ALLCity, cityAllCitysATK);
		EventManager.Change_TextMesh(m_Text_CityDEF_Now, cityCurrentCityDEF);
		EventManager.Change_TextMesh(m_Text_CityDEF_ALLCity, cityAllCitysDEF);

		// Slot i of both rows shows entry i of the matching list.
		for (int i = 0; i < PageArmy.MAXMANUBUTTONCOUNT ; i++) {
			EventManager.Change_TextMesh(CityCurrentArmysAmounts[i], m_CityArmyList[i]);
			EventManager.Change_TextMesh(cityCurrentArmyDrafts[i], m_CityCurrentArmyDraftList[i]);
		}
	}
	
	/// <summary>
	/// Hands the selected position to PageCity so that its bar keeps the same city, then flags this
	/// page through StatusData.
	/// </summary>
	public override void disappear() {
		PageCity page = (PageCity)GMPage.Get("PageCity");
		page.SelectedCityButtonNumber = SelectedCityButtonNumber;

		StatusData.IsTryPostTrue("PageArmy");
	}
}
