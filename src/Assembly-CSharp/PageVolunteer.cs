/*
 * Shows a summary of one reinforcement army, chosen by ArmyNumber. Post_Before_Appear sends an
 * "armysummary2-" request for that number through the page manager. willAppear then reads the list
 * stored under "aid_army/summary/" plus the same number and writes it into the text meshes found
 * in Awake. ArmyAmount supplies the total, which is shown separately. disappear reports the page
 * name to StatusData.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageVolunteer : PageManager
{
	/// <summary>
	/// Both the request string and the data path are built from this value, so it must be set
	/// before Post_Before_Appear and willAppear run.
	/// </summary>
	private string m_ArmyNumber;

	/// <summary>
	/// Parsed with int.Parse in Update_TextContents, so it must hold a whole number or filling the
	/// page throws.
	/// </summary>
	private string m_ArmyAmount;

	/// <summary>
	/// Fields in the summary are read by position: 0 is the city name, 1 to 6 are percentage
	/// bonuses, odd indexes 7 to 17 are army type keys and even indexes 8 to 18 their counts, 19 is
	/// gold and 20 is mana. At least 21 entries are needed.
	/// </summary>
	private List<string> m_ReinforcementInformationList;

	private tk2dTextMesh m_Text_CityName;

	private tk2dTextMesh m_Text_Gold;

	private tk2dTextMesh m_Text_Mana;

	private tk2dTextMesh m_Text_Increase_ArmyHp;

	private tk2dTextMesh m_Text_Increase_ShortRange_ArmyATK;

	private tk2dTextMesh m_Text_Increase_LongRange_ArmyATK;

	private tk2dTextMesh m_Text_Increase_ShortRange_ArmyDEF;

	private tk2dTextMesh m_Text_Increase_LongRange_ArmyDEF;

	private tk2dTextMesh m_Text_Increase_MoveSpeed_Army;

	private tk2dTextMesh m_Text_Count_Army01_Name;

	private tk2dTextMesh m_Text_Count_Army02_Name;

	private tk2dTextMesh m_Text_Count_Army03_Name;

	private tk2dTextMesh m_Text_Count_Army04_Name;

	private tk2dTextMesh m_Text_Count_Army05_Name;

	private tk2dTextMesh m_Text_Count_Army06_Name;

	private tk2dTextMesh m_Text_Count_Army01;

	private tk2dTextMesh m_Text_Count_Army02;

	private tk2dTextMesh m_Text_Count_Army03;

	private tk2dTextMesh m_Text_Count_Army04;

	private tk2dTextMesh m_Text_Count_Army05;

	private tk2dTextMesh m_Text_Count_Army06;

	private tk2dTextMesh m_Text_TotalCount_Army;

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
		this.m_Text_CityName = base.FindComponent<tk2dTextMesh>("02_Text_CityName");
		this.m_Text_Gold = base.FindComponent<tk2dTextMesh>("Text_Gold");
		this.m_Text_Mana = base.FindComponent<tk2dTextMesh>("Text_Mana");
		this.m_Text_Increase_ArmyHp = base.FindComponent<tk2dTextMesh>("Text_Increase_ArmyHp");
		this.m_Text_Increase_ShortRange_ArmyATK = base.FindComponent<tk2dTextMesh>("Text_Increase_ShortRange_ArmyATK");
		this.m_Text_Increase_LongRange_ArmyATK = base.FindComponent<tk2dTextMesh>("Text_Increase_LongRange_ArmyATK");
		this.m_Text_Increase_ShortRange_ArmyDEF = base.FindComponent<tk2dTextMesh>("Text_Increase_ShortRange_ArmyDEF");
		this.m_Text_Increase_LongRange_ArmyDEF = base.FindComponent<tk2dTextMesh>("Text_Increase_LongRange_ArmyDEF");
		this.m_Text_Increase_MoveSpeed_Army = base.FindComponent<tk2dTextMesh>("Text_Increase_MoveSpeed_Army");
		// These name labels use the same object names as the count fields below plus a "03_" to
		// "08_" prefix, so both lists must stay in the same army order.
		this.m_Text_Count_Army01_Name = base.FindComponent<tk2dTextMesh>("03_Text_Count_HollyKnight");
		this.m_Text_Count_Army02_Name = base.FindComponent<tk2dTextMesh>("04_Text_Count_EliteCrossbow");
		this.m_Text_Count_Army03_Name = base.FindComponent<tk2dTextMesh>("05_Text_Count_WhiteLancer");
		this.m_Text_Count_Army04_Name = base.FindComponent<tk2dTextMesh>("06_Text_Count_MondorGriffin");
		this.m_Text_Count_Army05_Name = base.FindComponent<tk2dTextMesh>("07_Text_Count_MelderLnCataPult");
		this.m_Text_Count_Army06_Name = base.FindComponent<tk2dTextMesh>("08_Text_Count_GrolyAngel");
		this.m_Text_Count_Army01 = base.FindComponent<tk2dTextMesh>("Text_Count_HollyKnight");
		this.m_Text_Count_Army02 = base.FindComponent<tk2dTextMesh>("Text_Count_EliteCrossbow");
		this.m_Text_Count_Army03 = base.FindComponent<tk2dTextMesh>("Text_Count_WhiteLancer");
		this.m_Text_Count_Army04 = base.FindComponent<tk2dTextMesh>("Text_Count_MondorGriffin");
		this.m_Text_Count_Army05 = base.FindComponent<tk2dTextMesh>("Text_Count_MelderLnCataPult");
		this.m_Text_Count_Army06 = base.FindComponent<tk2dTextMesh>("Text_Count_GrolyAngel");
		this.m_Text_TotalCount_Army = base.FindComponent<tk2dTextMesh>("Text_TotalCount_Army");
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public override void Post_Before_Appear()
	{
		// The request string is "armysummary2-" followed by the army number; for example, number
		// "12" gives "armysummary2-12".
		WWWForm dataPostNow = Util.Post(new string[]
		{
			"request",
			Util.SB(new string[]
			{
				"armysummary2-",
				this.ArmyNumber
			})
		});
		this.gm.URL(dataPostNow);
	}

	public override void willAppear()
	{
		// The list must be read before the texts are filled, because Update_TextContents indexes
		// it directly.
		this.Update_ReinforcementInformation();
		this.Update_TextContents();
	}

	private void Update_ReinforcementInformation()
	{
		// The list is replaced each time the page appears, so values from an earlier army do not
		// remain.
		this.m_ReinforcementInformationList = HeroData.select_list(Util.SB(new string[]
		{
			"aid_army/summary/",
			this.ArmyNumber
		}), false);
	}

	private void MoveToPageVolunteerSummary()
	{
		this.gm.MoveToPage("PageVolunteerSummary", 0.25f);
	}

	private void Update_TextContents()
	{
		// Each army slot pairs a type key at an odd index with its count at the next even index.
		// The key is looked up in the "army" table to get its display name.
		string armyData01_Kind = TableData.select("army", this.m_ReinforcementInformationList[7], "name");
		string armyData02_Kind = TableData.select("army", this.m_ReinforcementInformationList[9], "name");
		string armyData03_Kind = TableData.select("army", this.m_ReinforcementInformationList[11], "name");
		string armyData04_Kind = TableData.select("army", this.m_ReinforcementInformationList[13], "name");
		string armyData05_Kind = TableData.select("army", this.m_ReinforcementInformationList[15], "name");
		string armyData06_Kind = TableData.select("army", this.m_ReinforcementInformationList[17], "name");
		EventManager.Change_TextMesh(this.m_Text_Count_Army01_Name, armyData01_Kind);
		EventManager.Change_TextMesh(this.m_Text_Count_Army02_Name, armyData02_Kind);
		EventManager.Change_TextMesh(this.m_Text_Count_Army03_Name, armyData03_Kind);
		EventManager.Change_TextMesh(this.m_Text_Count_Army04_Name, armyData04_Kind);
		EventManager.Change_TextMesh(this.m_Text_Count_Army05_Name, armyData05_Kind);
		EventManager.Change_TextMesh(this.m_Text_Count_Army06_Name, armyData06_Kind);
		EventManager.Change_TextMesh(this.m_Text_CityName, this.m_ReinforcementInformationList[0]);
		EventManager.Change_TextMesh(this.m_Text_Gold, this.m_ReinforcementInformationList[19]);
		EventManager.Change_TextMesh(this.m_Text_Mana, this.m_ReinforcementInformationList[20]);
		// Bonuses are shown as raw strings with "%" appended, so "15" displays as "15%".
		EventManager.Change_TextMesh(this.m_Text_Increase_ArmyHp, Util.SB(new string[]
		{
			this.m_ReinforcementInformationList[1],
			"%"
		}));
		EventManager.Change_TextMesh(this.m_Text_Increase_ShortRange_ArmyATK, Util.SB(new string[]
		{
			this.m_ReinforcementInformationList[2],
			"%"
		}));
		EventManager.Change_TextMesh(this.m_Text_Increase_LongRange_ArmyATK, Util.SB(new string[]
		{
			this.m_ReinforcementInformationList[3],
			"%"
		}));
		EventManager.Change_TextMesh(this.m_Text_Increase_ShortRange_ArmyDEF, Util.SB(new string[]
		{
			this.m_ReinforcementInformationList[4],
			"%"
		}));
		EventManager.Change_TextMesh(this.m_Text_Increase_LongRange_ArmyDEF, Util.SB(new string[]
		{
			this.m_ReinforcementInformationList[5],
			"%"
		}));
		EventManager.Change_TextMesh(this.m_Text_Increase_MoveSpeed_Army, Util.SB(new string[]
		{
			this.m_ReinforcementInformationList[6],
			"%"
		}));
		// "###,##0" groups thousands and keeps one digit for zero, so 12345 shows "12,345" and 0
		// shows "0". int.Parse throws on a non-numeric count.
		EventManager.Change_TextMesh(this.m_Text_Count_Army01, int.Parse(this.m_ReinforcementInformationList[8]).ToString("###,##0"));
		EventManager.Change_TextMesh(this.m_Text_Count_Army02, int.Parse(this.m_ReinforcementInformationList[10]).ToString("###,##0"));
		EventManager.Change_TextMesh(this.m_Text_Count_Army03, int.Parse(this.m_ReinforcementInformationList[12]).ToString("###,##0"));
		EventManager.Change_TextMesh(this.m_Text_Count_Army04, int.Parse(this.m_ReinforcementInformationList[14]).ToString("###,##0"));
		EventManager.Change_TextMesh(this.m_Text_Count_Army05, int.Parse(this.m_ReinforcementInformationList[16]).ToString("###,##0"));
		EventManager.Change_TextMesh(this.m_Text_Count_Army06, int.Parse(this.m_ReinforcementInformationList[18]).ToString("###,##0"));
		// The total comes from ArmyAmount rather than from summing the six counts in the list.
		EventManager.Change_TextMesh(this.m_Text_TotalCount_Army, int.Parse(this.ArmyAmount).ToString("###,##0"));
	}

	public override void appear()
	{
	}

	public override void disappear()
	{
		StatusData.IsTryPostTrue("PageVolunteer");
	}

	public override void updatePage()
	{
	}
}
