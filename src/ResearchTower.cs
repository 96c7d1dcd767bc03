/*
 * Drives one research row of the wizard tower list. WizardTower fills its properties and then
 * calls StartClass, which reads the tower's level, total time, duration and remaining time from
 * HeroData using keys built from the English name. StartClass then fills the labels and picks
 * which buttons show: under construction, at max level, affordable, or short of mana. Each frame,
 * while the stored duration is above zero, the row advances reduceBuild_alarm, redraws the
 * countdown and gauge, and tells PageCity once the timer hits zero. Button handlers ignore taps
 * made while the shared scroller has moved and forward the row's data to PageCity.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResearchTower : MonoBehaviour
{
	private int m_ResearchTowerNumber;
	private string m_ResearchTowerName_Kor;
	private string m_ResearchTowerName_Eng;
	private int m_Current_CityNumber;
	private int m_Current_ResearchTowerMaxLevel;
	private string m_ResearchTowerFileName;
	private int m_ResearchTowerIndex;
	private string m_NextResearchTowerCost;
	/// <summary>
	/// Starts as "0" so Update, which parses this every frame, skips the timer before StartClass
	/// has set pageCity.
	/// </summary>
	private string m_ResearchTowerResearchProgressTime = "0";
	/// <summary>
	/// Fraction of the duration still remaining, fed to the gauge; StartClass shows it before
	/// Update has computed it, and the research start command resets it to 1.
	/// </summary>
	private float m_TimeProcessBar;
	private List<string> m_ResearchTowerNameList_Eng;
	private string m_Current_ResearchTowerLevel;
	private string m_ResearchTowerResearchTotalTime;
	private string m_ResearchTowerResearchRemainTime;
	private tk2dTextMesh m_Text_ResearchTowerName;
	private GameObject m_Img_ResearchTowerResearchMana;
	private tk2dTextMesh m_Text_ResearchResearchCost;
	private tk2dTextMesh m_Text_ResearchTowerLevel;
	private GameObject m_Text_CompleateResearchTower;
	private GameObject m_Img_ResearchTower;
	private GameObject m_Button_ExecutionResearch;
	private GameObject m_Button_ExecutionResearch_Compleate;
	private GameObject m_Button_ExecutionResearch_LackMana;
	private GameObject m_Button_ExecutionResearch_Progress;
	private GameObject m_Button_ExecutionResearch_Progress_AnotherCity;
	private GameObject m_Text_WaitResearch;
	private tk2dSlicedSprite m_SlicedSprite_ReduceResearch;
	private tk2dTextMesh m_Text_ResearchSituation;
	private PageCity pageCity;
	public WizardTower wiazrdTower;
	/// <summary>
	/// Both gauge widths are passed straight to Util.GageX together with m_TimeProcessBar.
	/// </summary>
	private float FULL_GAGE_WIDTH = 2f;
	private float EMPTY_GAGE_WIDTH = 630f;
	/// <summary>
	/// Counts down the remaining research time; StartClass seeds its time and Update drives it
	/// through Display_ReduceResearchTimer.
	/// </summary>
	private Alarm reduceBuild_alarm = new Alarm();

	public int ResearchTowerNumber
	{
		get
		{
			return m_ResearchTowerNumber;
		}
		set
		{
			m_ResearchTowerNumber = value;
		}
	}

	public string ResearchTowerName_Kor
	{
		get
		{
			return m_ResearchTowerName_Kor;
		}
		set
		{
			m_ResearchTowerName_Kor = value;
		}
	}

	public string ResearchTowerName_Eng
	{
		get
		{
			return m_ResearchTowerName_Eng;
		}
		set
		{
			m_ResearchTowerName_Eng = value;
		}
	}

	public int Current_CityNumber
	{
		get
		{
			return m_Current_CityNumber;
		}
		set
		{
			m_Current_CityNumber = value;
		}
	}

	public int Current_ResearchTowerMaxLevel
	{
		get
		{
			return m_Current_ResearchTowerMaxLevel;
		}
		set
		{
			m_Current_ResearchTowerMaxLevel = value;
		}
	}

	public string ResearchTowerFileName
	{
		get
		{
			return m_ResearchTowerFileName;
		}
		set
		{
			m_ResearchTowerFileName = value;
		}
	}

	public List<string> ResearchTowerNameList_Eng
	{
		get
		{
			return m_ResearchTowerNameList_Eng;
		}
		set
		{
			m_ResearchTowerNameList_Eng = new List<string>();
			// Whatever is allocated first, the field ends up holding the caller's own list, so
			// every row shares WizardTower's name list.
			m_ResearchTowerNameList_Eng = value;
		}
	}

	private void Awake()
	{
		m_Text_ResearchTowerName = Util.FindComponent<tk2dTextMesh>(base.gameObject, "03_Text_BuildingName");
		m_Img_ResearchTowerResearchMana = Util.FindComponent<GameObject>(base.gameObject, "04_Img_BuildingBuildGold");
		m_Text_ResearchResearchCost = Util.FindComponent<tk2dTextMesh>(base.gameObject, "05_Text_BuildingBuildCost");
		m_Text_ResearchTowerLevel = Util.FindComponent<tk2dTextMesh>(base.gameObject, "01_Text_BuildLevel");
		m_Text_CompleateResearchTower = Util.FindComponent<GameObject>(base.gameObject, "06_Text_CompleateBuild");
		m_Img_ResearchTower = Util.FindComponent<GameObject>(base.gameObject, "09_Img_Building");
		m_Button_ExecutionResearch = Util.FindComponent<GameObject>(base.gameObject, "10_Button_ExecutionBuild");
		m_Button_ExecutionResearch_Compleate = Util.FindComponent<GameObject>(base.gameObject, "10_Button_ExecutionBuild_Compleate");
		m_Button_ExecutionResearch_LackMana = Util.FindComponent<GameObject>(base.gameObject, "10_Button_ExecutionBuild_LackGold");
		m_Button_ExecutionResearch_Progress = Util.FindComponent<GameObject>(base.gameObject, "10_Button_ExecutionBuild_Immadiatly");
		m_Button_ExecutionResearch_Progress_AnotherCity = Util.FindComponent<GameObject>(base.gameObject, "10_Button_ExecutionBuild_Immadiatly_AnotherCity");
		m_SlicedSprite_ReduceResearch = Util.FindComponent<tk2dSlicedSprite>(base.gameObject, "04_SlicedSprite_ReduceBuild");
		m_Text_ResearchSituation = Util.FindComponent<tk2dTextMesh>(base.gameObject, "01_Text_BuildSituation");
		m_Text_WaitResearch = Util.FindComponent<GameObject>(base.gameObject, "02_Text_WaitBuild");
	}

	private void Start()
	{
	}

	private void Update()
	{
		Update_ResearchTimeObject();
	}

	private void Update_ResearchTimeObject()
	{
		// A duration of "0", which StartClass also uses for empty data, turns the timer and gauge
		// off for this row.
		if (int.Parse(m_ResearchTowerResearchProgressTime) > 0)
		{
			Display_ReduceResearchTimer();
			// num is the elapsed share, so the bar becomes remaining over duration; with duration
			// 100 and alarm.time 25, num is 0.75 and the bar is 0.25.
			float num = (float.Parse(m_ResearchTowerResearchProgressTime) - reduceBuild_alarm.time) / float.Parse(m_ResearchTowerResearchProgressTime);
			m_TimeProcessBar = 1f - num;
			Util.GageX(m_SlicedSprite_ReduceResearch, m_TimeProcessBar, FULL_GAGE_WIDTH, EMPTY_GAGE_WIDTH);
			// Once the alarm reaches zero the stored fraction is set back to full, after the gauge
			// has been drawn for this frame.
			if (reduceBuild_alarm.time == 0f)
			{
				m_TimeProcessBar = 1f;
			}
		}
	}

	private void Display_ReduceResearchTimer()
	{
		// Text and completion are handled only on frames where reduceBuild_alarm.update() returns
		// true.
		if (reduceBuild_alarm.update())
		{
			EventManager.Change_TextMesh(m_Text_ResearchSituation, EventManager.Time_Display_All(reduceBuild_alarm.setp));
			if (reduceBuild_alarm.time == 0f)
			{
				// Hands completion to PageCity, which must already have been fetched in
				// StartClass.
				pageCity.Compleate_WizardTowerResearch();
			}
		}
	}

	public void StartClass()
	{
		// All lookups use keys of the form city/<field>/<English name>, so ResearchTowerName_Eng
		// must be set before this call.
		pageCity = (PageCity)GMPage.Get("PageCity");
		m_Current_ResearchTowerLevel = HeroData.select(Util.SB("city/level/", m_ResearchTowerName_Eng));
		m_ResearchTowerResearchTotalTime = HeroData.select(Util.SB("city/requiretime/", m_ResearchTowerName_Eng));
		m_ResearchTowerResearchProgressTime = HeroData.select(Util.SB("city/duration/", m_ResearchTowerName_Eng));
		m_ResearchTowerResearchRemainTime = HeroData.select_time(Util.SB("city/remain_time/", m_ResearchTowerName_Eng)).ToString();
		// Missing values become "0" because Update, Display_BuildingBuildCost and the alarm setup
		// parse or compare these strings.
		if (string.IsNullOrEmpty(m_ResearchTowerResearchProgressTime))
		{
			m_ResearchTowerResearchProgressTime = "0";
		}
		if (string.IsNullOrEmpty(m_ResearchTowerResearchRemainTime))
		{
			m_ResearchTowerResearchRemainTime = "0";
		}
		// Must come after the level is read and the name list is assigned, since the index is
		// built from both.
		Extraction_BuildingIndex();
		EventManager.Change_TextMesh(m_Text_ResearchTowerName, m_ResearchTowerName_Kor);
		EventManager.Change_TextMesh(m_Text_ResearchTowerLevel, m_Current_ResearchTowerLevel);
		EventManager.Change_2DTKIMG_ByName(m_Img_ResearchTower, m_ResearchTowerFileName);
		// The alarm is seeded before the first countdown text, which reads reduceBuild_alarm.setp.
		reduceBuild_alarm.time = float.Parse(m_ResearchTowerResearchRemainTime);
		Display_BuildingBuildCost();
		Display_ReduceBuildTimer_Fist();
	}

	private void Display_ReduceBuildTimer_Fist()
	{
		string text = reduceBuild_alarm.setp.ToString();
		EventManager.Change_TextMesh(m_Text_ResearchSituation, EventManager.Time_Display_All(int.Parse(text)));
	}

	private void Pop_ResearchTowerInformation()
	{
		// A tap that ended a scroll drag does nothing, so dragging the list does not open the
		// popup.
		if (!WizardTower.scroller.isMovedScroll())
		{
			pageCity.ResearchTowerIndex = m_ResearchTowerIndex;
			pageCity.ResearchTowerName = m_ResearchTowerName_Kor;
			pageCity.Current_ResearchTowerMaxLevel = m_Current_ResearchTowerMaxLevel;
			pageCity.NextBuildingBuildCost = m_NextResearchTowerCost;
			// Parses the total time read in StartClass; it has no "0" default, so empty data would
			// make this parse throw.
			pageCity.ResearchTowerResearchTotalTime = int.Parse(m_ResearchTowerResearchTotalTime);
			pageCity.Pop_RearchTownInformation();
		}
	}

	private void Extraction_BuildingIndex()
	{
		// The index is the current level plus 100 times the name's position in the shared list.
		// For "army_attack" at position 2 with level 7 the index is 207. If the name is absent the
		// index keeps its old value; with duplicates the last match wins.
		int num = 0;
		foreach (string researchTowerNameList_Eng in m_ResearchTowerNameList_Eng)
		{
			if (m_ResearchTowerName_Eng.Equals(researchTowerNameList_Eng))
			{
				m_ResearchTowerIndex = int.Parse(m_Current_ResearchTowerLevel) + num * 100;
			}
			num++;
		}
	}

	private void Display_BuildingBuildCost()
	{
		// The player's mana is parsed as ulong so it can be compared with large costs below.
		ulong num = ulong.Parse(HeroData.select("mana"));
		// Cost is the tower's base mana cost times the city's research discount, rounded up; 1000
		// times 0.85 gives 850.
		m_NextResearchTowerCost = Mathf.Ceil(HeroData.select_float(Util.SB("city/cost_mana/", m_ResearchTowerName_Eng)) * HeroData.select_float(Util.SB("city/research_discount/", m_Current_CityNumber.ToString()))).ToString();
		// Any remaining time means research is running: the cost is hidden and either the progress
		// button or the other-city button shows.
		if (!m_ResearchTowerResearchRemainTime.Equals("0"))
		{
			m_Img_ResearchTowerResearchMana.SetActiveRecursively(false);
			m_Text_ResearchResearchCost.transform.gameObject.SetActiveRecursively(false);
			m_Text_CompleateResearchTower.SetActiveRecursively(true);
			EventManager.Change_TextMesh(m_Text_CompleateResearchTower, "建设中");
			int num2 = HeroData.select_int(Util.SB("city/researching/", m_ResearchTowerName_Eng));
			// Compares the city number stored for this research with the city being viewed, to
			// pick between the two progress buttons.
			bool num3 = num2 == m_Current_CityNumber;
			m_Button_ExecutionResearch.SetActiveRecursively(false);
			m_Button_ExecutionResearch_Compleate.SetActiveRecursively(false);
			m_Button_ExecutionResearch_LackMana.SetActiveRecursively(false);
			m_Button_ExecutionResearch_Progress.SetActiveRecursively(num3);
			m_Button_ExecutionResearch_Progress_AnotherCity.SetActiveRecursively(!num3);
			Util.GageX(m_SlicedSprite_ReduceResearch, m_TimeProcessBar, FULL_GAGE_WIDTH, EMPTY_GAGE_WIDTH);
			m_SlicedSprite_ReduceResearch.transform.gameObject.SetActiveRecursively(true);
			m_Text_WaitResearch.SetActiveRecursively(false);
		}
		else if (int.Parse(m_Current_ResearchTowerLevel) == m_Current_ResearchTowerMaxLevel)
		{
			m_Img_ResearchTowerResearchMana.SetActiveRecursively(false);
			m_Text_ResearchResearchCost.transform.gameObject.SetActiveRecursively(false);
			m_Text_CompleateResearchTower.SetActiveRecursively(true);
			EventManager.Change_TextMesh(m_Text_CompleateResearchTower, "MAX");
			m_Button_ExecutionResearch.SetActiveRecursively(false);
			m_Button_ExecutionResearch_Compleate.SetActiveRecursively(true);
			m_Button_ExecutionResearch_LackMana.SetActiveRecursively(false);
			m_Button_ExecutionResearch_Progress.SetActiveRecursively(false);
			m_Button_ExecutionResearch_Progress_AnotherCity.SetActiveRecursively(false);
			m_SlicedSprite_ReduceResearch.transform.gameObject.SetActiveRecursively(false);
			m_Text_WaitResearch.SetActiveRecursively(true);
			EventManager.Change_TextMesh(m_Text_WaitResearch, "MAX");
		}
		else
		{
			m_Img_ResearchTowerResearchMana.SetActiveRecursively(true);
			m_Text_ResearchResearchCost.transform.gameObject.SetActiveRecursively(true);
			m_Text_CompleateResearchTower.SetActiveRecursively(false);
			m_SlicedSprite_ReduceResearch.transform.gameObject.SetActiveRecursively(false);
			m_Text_WaitResearch.SetActiveRecursively(true);
			EventManager.Change_TextMesh(m_Text_WaitResearch, "建设待机");
			// When affordable, the cost shows with grade 1 and the execute button; otherwise it
			// shows with grade 7 and the lack-of-mana button. The ###,### format groups thousands,
			// so 12345 shows as 12,345 and a cost of 0 shows as an empty string.
			if (num >= ulong.Parse(m_NextResearchTowerCost))
			{
				EventManager.Change_TextMesh_Grade(m_Text_ResearchResearchCost, int.Parse(m_NextResearchTowerCost).ToString("###,###,###"), 1);
				m_Button_ExecutionResearch.SetActiveRecursively(true);
				m_Button_ExecutionResearch_Compleate.SetActiveRecursively(false);
				m_Button_ExecutionResearch_LackMana.SetActiveRecursively(false);
				m_Button_ExecutionResearch_Progress.SetActiveRecursively(false);
				m_Button_ExecutionResearch_Progress_AnotherCity.SetActiveRecursively(false);
			}
			else
			{
				EventManager.Change_TextMesh_Grade(m_Text_ResearchResearchCost, int.Parse(m_NextResearchTowerCost).ToString("###,###,###"), 7);
				m_Button_ExecutionResearch.SetActiveRecursively(false);
				m_Button_ExecutionResearch_Compleate.SetActiveRecursively(false);
				m_Button_ExecutionResearch_LackMana.SetActiveRecursively(true);
				m_Button_ExecutionResearch_Progress.SetActiveRecursively(false);
				m_Button_ExecutionResearch_Progress_AnotherCity.SetActiveRecursively(false);
			}
		}
	}

	private void Command_ResearchdStart()
	{
		// The bar is reset and the sound plays even when the scroll check below blocks the
		// command.
		m_TimeProcessBar = 1f;
		SoundManager.SoundPlay_ByName("button_Touch");
		if (!WizardTower.scroller.isMovedScroll())
		{
			// Sends PageCity this row's 1-based tower number, which differs from the 0-based
			// position used in m_ResearchTowerIndex.
			pageCity.ResearchTowerNumber = m_ResearchTowerNumber;
			pageCity.Command_ResearchdStart();
		}
	}

	private void Research_LackMana()
	{
		SoundManager.SoundPlay_ByName("button_Touch");
		if (!WizardTower.scroller.isMovedScroll())
		{
			pageCity.Pop_LackMana();
		}
	}
}
