/*
 * Shows the reinforcement troops stationed in one city as a scrolling list of ReinforcementTab
 * rows, with the troop count against capacity and a summed soldier total. Post_Before_Appear
 * requests the city's aid data, and willAppear then reads it from HeroData, builds one row per
 * troop and sizes the scroller. success_Recv_Data tears the rows down and rebuilds them after any
 * reply. Rows write their hero name, army number or amount into this page's properties before
 * calling a Touch_ method, so those properties hold only the values of the last row tapped.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageVolunteerSummary : PageManager
{
	/// <summary>
	/// Every HeroData key and request built on this page embeds this city, so it must be set before
	/// the page is shown.
	/// </summary>
	private int m_Current_CityNumber;

	private tk2dTextMesh m_Text_Cout_VolunteerArmy;

	/// <summary>
	/// Flat list from HeroData with five entries per troop; Create_ReinforcementTab reads offsets
	/// 0, 2, 3 and 4 as hero name, race, soldier amount and army number.
	/// </summary>
	private List<string> m_SupportArmyList;

	private List<ReinforcementTab> m_ReinforcementTabList;

	private GameObject m_TextInfo_Area;

	private tk2dTextMesh m_Text_Total_Army;

	private tk2dTextMesh m_Text_Total_Soldial;

	/// <summary>
	/// Sum of every row's soldier amount, reset to zero and rebuilt in Create_ReinforcementTab.
	/// </summary>
	private int m_totalArmyAmount;

	private string m_TargtHeroName;

	private string m_ArmyNumber;

	private string m_ArmyAmount;

	/// <summary>
	/// Troop count string from HeroData. It drives both the row loop and the totals text, so
	/// int.Parse on it must succeed.
	/// </summary>
	private string m_TroopCount;

	private Scroller mScroller;

	private GameObject mTouchArea;

	/// <summary>
	/// Grows by 40 units per row and is handed to the scroller by InitScrollHeight.
	/// </summary>
	private float mScrollHeight;

	public int Current_CityNumber
	{
		get
		{
			return this.m_Current_CityNumber;
		}
		set
		{
			this.m_Current_CityNumber = value;
		}
	}

	public string TargtHeroName
	{
		get
		{
			return this.m_TargtHeroName;
		}
		set
		{
			this.m_TargtHeroName = value;
		}
	}

	public string ArmyNumber
	{
		get
		{
			return this.m_ArmyNumber;
		}
		set
		{
			this.m_ArmyNumber = value;
		}
	}

	public string ArmyAmount
	{
		get
		{
			return this.m_ArmyAmount;
		}
		set
		{
			this.m_ArmyAmount = value;
		}
	}

	private void Awake()
	{
		this.m_Text_Cout_VolunteerArmy = this.FindComponent<tk2dTextMesh>("02_Text_Cout_VolunteerArmy");
		this.m_TextInfo_Area = this.FindComponent<GameObject>("04_TextInfo_Area");
		this.m_Text_Total_Army = this.FindComponent<tk2dTextMesh>("02_Text_Total_Army");
		this.m_Text_Total_Soldial = this.FindComponent<tk2dTextMesh>("03_Text_Total_Soldial");
		this.mScroller = Util.AddComponent<Scroller>(base.gameObject, "04_TextInfo_Area");
		this.mTouchArea = Util.FindComponent<GameObject>(base.gameObject, "03_Scroll_TouchArea", false);
	}

	private void MoveToArmy()
	{
		this.gm.MoveToPage("PageArmy", 0.25f);
	}

	/// <summary>
	/// Asks the server for this city's aid data before the page shows; Create_Information and
	/// Update_DisplayTextContents later read the reply from HeroData.
	/// </summary>
	public override void Post_Before_Appear()
	{
		WWWForm wWWForm = Util.Post(new string[]
		{
			"request",
			Util.StringBuild(new string[]
			{
				"caI-",
				this.m_Current_CityNumber.ToString(),
				":",
				"aidinfo-",
				this.m_Current_CityNumber.ToString()
			})
		});
		this.gm.URL(wWWForm);
	}

	public override void willAppear()
	{
		// Order matters here. The army list and troop count must be loaded before rows are built,
		// and row building produces the total and scroll height that Update_TotlaCount and
		// InitScrollHeight consume.
		Create_Information ();
		this.Update_DisplayTextContents();
		this.Create_ReinforcementTab();
		this.Update_TotlaCount();
		InitScrollTouchArea();
		InitScrollHeight();
	}

	public override void appear()
	{
		this.mScroller.enable = true;
	}

	/// <summary>
	/// The body runs once per page lifetime: after the first call mTouchArea is null, so later
	/// willAppear calls skip it.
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
		// The dimension is set and committed before init so that the scroller uses the height of
		// the rows just built.
		mScroller.DimensionY = mScrollHeight;
		mScroller.Comit();
		mScroller.init();
	}

	private void Update_TotlaCount()
	{
		EventManager.Change_TextMesh(this.m_Text_Total_Army, Util.StringBuild(new string[]
		{
			this.m_TroopCount,
			"部队"
		}));
		// Format ###,##0 keeps a zero total visible as "0" and groups thousands, so 12345 shows as
		// 12,345.
		EventManager.Change_TextMesh(this.m_Text_Total_Soldial, Util.StringBuild(new string[]
		{
			this.m_totalArmyAmount.ToString("###,##0"),
			"兵力"
		}));
	}

	/// <summary>
	/// Builds the capacity line as current count slash maximum from the city's aid_troops keys, so
	/// 3 troops of 5 allowed appear as "3/5" inside the label.
	/// </summary>
	private void Update_DisplayTextContents()
	{
		this.m_TroopCount = HeroData.select (Util.StringBuild (new string[] {
			"city/aid_troops_count/",
			this.m_Current_CityNumber.ToString()
		}), false);
		string text = Util.StringBuild(new string[]
		{
			"(最大容纳部队: ",
			this.m_TroopCount,
			"/",
			HeroData.select(Util.StringBuild(new string[]
			{
				"city/aid_troops_max/",
				this.m_Current_CityNumber.ToString()
			}), false),
			"部队)"
		});
		EventManager.Change_TextMesh(this.m_Text_Cout_VolunteerArmy, text);
	}

	private void Create_ReinforcementTab()
	{
		mScrollHeight = 0f;
		UnityEngine.Object @object = Resources.Load("04_PagePrefab/PageVolunteerSummary/ReinforcementTab");
		this.m_ReinforcementTabList = new List<ReinforcementTab>();
		this.m_totalArmyAmount = 0;
		// Precondition: m_SupportArmyList holds at least five entries per troop counted, or the
		// indexing below runs past its end.
		for (int i = 0; i < int.Parse(this.m_TroopCount); i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(@object) as GameObject;
			ReinforcementTab reinforcementTab = gameObject.GetComponent<ReinforcementTab>();
			// Adds the component when the prefab lacks it, so every row has a ReinforcementTab to
			// fill.
			if (reinforcementTab == null)
			{
				reinforcementTab = (gameObject.AddComponent("ReinforcementTab") as ReinforcementTab);
			}
			this.m_ReinforcementTabList.Add(reinforcementTab);
			this.m_ReinforcementTabList[i].transform.parent = this.m_TextInfo_Area.transform;
			this.m_ReinforcementTabList[i].transform.localScale = new Vector3(1f, 1f, 1f);
			// Rows stack downward 40 units apart. With three troops they sit at y 0, -40 and -80,
			// and mScrollHeight ends at 120.
			this.m_ReinforcementTabList[i].transform.localPosition = new Vector3(0f, (float)(i * -40), 0f);
			this.m_ReinforcementTabList[i].HeroName = this.m_SupportArmyList[i * 5];
			this.m_ReinforcementTabList[i].Race = this.m_SupportArmyList[i * 5 + 2];
			this.m_ReinforcementTabList[i].ArmyAmount = this.m_SupportArmyList[i * 5 + 3];
			this.m_ReinforcementTabList[i].ArmyNumber = this.m_SupportArmyList[i * 5 + 4];
			this.m_totalArmyAmount += int.Parse(this.m_SupportArmyList[i * 5 + 3]);
			// Called only after all four properties are set, because it renders them into the
			// row's text.
			this.m_ReinforcementTabList[i].StartClass();
			mScrollHeight += 40f;
		}
	}

	public void Touch_HeroName()
	{
		PageHeroInfo pageHeroInfo = (PageHeroInfo)GMPage.Get("PageHeroInfo", true);
		pageHeroInfo.HeroName = this.TargtHeroName;
		this.gm.MoveToPage("PageHeroInfo", 0.25f);
	}

	public void Touch_ReinInformation()
	{
		PageVolunteer pageVolunteer = (PageVolunteer)GMPage.Get("PageVolunteer", true);
		pageVolunteer.ArmyNumber = this.ArmyNumber;
		pageVolunteer.ArmyAmount = this.ArmyAmount;
		this.gm.MoveToPage("PageVolunteer", 0.25f);
	}

	public void Touch_RetureArmy()
	{
		Request_ReturnArmy ();
	}

	/// <summary>
	/// Sends the back-home command for the army number that a row last copied in. The same post
	/// re-requests the city's aid info, so success_Recv_Data can rebuild the list, and the combat
	/// report page is flagged to refresh.
	/// </summary>
	private void Request_ReturnArmy()
	{
		WWWForm wWWForm = Util.Post(new string[]
		{
			"do",
			"town",
			"cmd",
			Util.StringBuild(new string[]
			{
				"backhome:",
				this.m_Current_CityNumber.ToString(),
				":",
				this.m_ArmyNumber
			}),
			"request",
			Util.StringBuild(new string[]
			{
				"bbI:caI-",
				this.m_Current_CityNumber.ToString(),
				":",
				"aidinfo-",
				this.m_Current_CityNumber.ToString()
			})
		});
		this.gm.URL(wWWForm);
		PageCombatReport.IsForceUpdate = true;
	}

	private void Create_Information()
	{
		this.m_SupportArmyList = HeroData.select_list (Util.StringBuild (new string[] {
			"aid_army_list/",
			this.m_Current_CityNumber.ToString()
		}), false);
	}

	/// <summary>
	/// Destroys every row built by the last willAppear and passes this page's name to
	/// StatusData.IsTryPostTrue.
	/// </summary>
	public override void disappear()
	{
		foreach (ReinforcementTab current in this.m_ReinforcementTabList)
		{
			UnityEngine.Object.Destroy(current.gameObject);
		}
		StatusData.IsTryPostTrue("PageVolunteerSummary");
	}

	/// <summary>
	/// Rebuilds the whole list from fresh HeroData after each server reply, including the reply to
	/// a return-army request.
	/// </summary>
	public override void success_Recv_Data()
	{
		this.disappear ();
		this.willAppear ();
	}
}
