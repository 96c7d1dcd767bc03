/*
 * Shows the detail page for one sub-hero, whose number is read from PlayerPrefs. Start records the
 * info-text area's resting local position. willAppear then looks up the sub-hero's row in the
 * "subhero" table and fills every label, the portrait and the description. It also puts the info
 * area back at the recorded position and passes the area's measured size and world position to
 * EventManager's scroll state. Display_SubHero_InfoTextList builds the stat block for that
 * scrolling area and lists only the stats that are not "0".
 */
using UnityEngine;

public class PageSubHero : PageManager
{
	public GameObject img_Illustration_Portrate;

	public GameObject m_SubHero_Name;

	public GameObject m_SubHero_Grade;

	public GameObject m_SubHero_Level;

	public GameObject m_SubHero_Exp;

	public GameObject m_SubHero_Type;

	public GameObject m_SubHero_Job;

	public GameObject m_SubHero_Race;

	public GameObject m_SubHero_Sex;

	public GameObject m_SubHero_Price;

	public GameObject m_Text_InfoArea;

	public GameObject m_Text_DesCription;

	/// <summary>
	/// Captured once in Start and restored by willAppear, so the info area opens from the same
	/// place on every visit. Until Start runs, this field is Vector3.zero.
	/// </summary>
	private Vector3 scrollContents_Position;

	private void Start()
	{
		this.scrollContents_Position = this.m_Text_InfoArea.transform.localPosition;
	}

	private void Update()
	{
	}

	private void MoveToBack()
	{
		this.gm.MoveToBack();
	}

	public override void willAppear()
	{
		// PlayerPrefs.GetInt returns 0 when the key was never set, so a missing key looks up
		// sub-hero row "0".
		int subHeroNumer = PlayerPrefs.GetInt("Call_SubHero_ByNum");
		// The current-experience half of the experience label comes from this fixed constant, not
		// from table or player data.
		ulong ex_UpSubHeroExp = 1234567891uL;


		string subHeroNameData = TableData.select("subhero", subHeroNumer.ToString(), "name");
		// The texture path is the portrait folder plus the row's filename with "_info" appended;
		// for example, filename "hero7" gives "03_SubHero_Portrait/hero7_info".
		string subHeroFileNameData = "03_SubHero_Portrait/" + TableData.select("subhero", subHeroNumer.ToString(), "filename") + "_info";
		// grade and level go through int.Parse, so a missing or non-numeric table value throws
		// here, before any widget is filled.
		int gradeData = int.Parse(TableData.select("subhero", subHeroNumer.ToString(), "grade"));
		int levelData = int.Parse(TableData.select("subhero", subHeroNumer.ToString(), "level"));
		string needExp = EventManager.Text_Edit_Digits(ex_UpSubHeroExp, 5);
		// The level read above is the key into the "level_sub" table, so the figure after the
		// slash is the experience listed for that level.
		string upExpRequirementCalculation = EventManager.Text_Edit_Digits(ulong.Parse(TableData.select("level_sub", levelData.ToString(), "needExp")), 5);
		string gradeDataList = "称号 : " + TableData.select("grade", gradeData.ToString(), "grade");
		string talkData = EventManager.Insert_EnterLine(TableData.select("subhero", subHeroNumer.ToString(), "talk"), 29);
		// The custom format inserts group separators, so 1500000 becomes "1,500,000". Every digit
		// placeholder is optional, so a price of 0 formats as an empty string.
		string priceData = string.Format("{0:###,###,###,###,###}", ulong.Parse(TableData.select("subhero", subHeroNumer.ToString(), "price")));
		EventManager.Change_Texture(this.img_Illustration_Portrate, subHeroFileNameData);
		EventManager.Change_TextMesh_Grade(this.m_SubHero_Name, subHeroNameData, gradeData);
		EventManager.Change_TextMesh_Grade(this.m_SubHero_Grade, gradeDataList, gradeData);
		EventManager.Change_TextMesh(this.m_SubHero_Level, "等级 : " + levelData);
		EventManager.Change_TextMesh(this.m_SubHero_Exp, "经验值 : " + needExp + " / " + upExpRequirementCalculation);
		EventManager.Change_TextMesh(this.m_SubHero_Type, "属性 : " + TableData.select("subhero", subHeroNumer.ToString(), "type"));
		EventManager.Change_TextMesh(this.m_SubHero_Job, "职业 : " + TableData.select("subhero", subHeroNumer.ToString(), "job"));
		EventManager.Change_TextMesh(this.m_SubHero_Race, "种族 : " + TableData.select("subhero", subHeroNumer.ToString(), "race"));
		EventManager.Change_TextMesh(this.m_SubHero_Sex, "性别 : " + TableData.select("subhero", subHeroNumer.ToString(), "sex"));
		EventManager.Change_TextMesh(this.m_SubHero_Price, "雇佣费用 : " + priceData);
		EventManager.Change_TextMesh(this.m_Text_InfoArea, this.Display_SubHero_InfoTextList(subHeroNumer));
		EventManager.Change_TextMesh(this.m_Text_DesCription, talkData);
		// The position is reset before it is measured and saved, so the position stored for
		// scrolling is the resting one and not wherever the area was last left.
		this.m_Text_InfoArea.transform.localPosition = this.scrollContents_Position;
		// The stat text is built a second time here for measuring; it matches the text shown above
		// as long as the table does not change between the two calls.
		Vector2 dimension_Result = EventManager.TextMesh_Dimension(this.m_Text_InfoArea, this.Display_SubHero_InfoTextList(subHeroNumer));
		EventManager.Save_ScrollContents_Dimension(dimension_Result);
		EventManager.Save_ScrollContents_Position(this.m_Text_InfoArea.transform.position);
	}

	public override void appear()
	{
	}

	public override void disappear()
	{
	}

	public override void updatePage()
	{
	}

	/// <summary>
	/// Reads 28 stat columns and returns one "label : value" line per stat, in a fixed order,
	/// skipping any stat whose value is exactly "0".
	/// </summary>
	private string Display_SubHero_InfoTextList(int sub_HeroNumber)
	{
		System.Text.StringBuilder strBuilder = Util.CleanStrBuilder();
		string[] addValueDataList = new string[]
		{
			TableData.select("subhero", sub_HeroNumber.ToString(), "attack"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "defence"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "hp"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "health"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "strength"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "intellect"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "command"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "charm"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "ice_attack"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "ice_defence"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "fire_attack"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "fire_defence"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "poison_attack"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "poison_defence"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "light_attack"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "light_defence"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "dark_attack"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "dark_defence"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "undead_attack"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "heal"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "heal_chance"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "haste_per"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "sleep_per"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "freeze_per"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "fear_per"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "curse_per"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "splash_chance"),
			TableData.select("subhero", sub_HeroNumber.ToString(), "resist_per")
		};
		// Entries are parallel to addValueDataList by index. A new stat must go into both arrays
		// at the same position, or labels and values pair up wrongly.
		string[] addValueTextList = new string[]
		{
			"攻击力 : " + addValueDataList[0],
			"防御力 : " + addValueDataList[1],
			"体力 : " + addValueDataList[2],
			"体魄 : " + addValueDataList[3],
			"力量 : " + addValueDataList[4],
			"智力 : " + addValueDataList[5],
			"统率 : " + addValueDataList[6],
			"魅力 : " + addValueDataList[7],
			"冰属性伤害 : " + addValueDataList[8],
			"冰属性抗性 : " + addValueDataList[9],
			"火属性伤害 : " + addValueDataList[10],
			"火属性抗性 : " + addValueDataList[11],
			"毒属性伤害 : " + addValueDataList[12],
			"毒属性抗性 : " + addValueDataList[13],
			"光属性伤害 : " + addValueDataList[14],
			"光属性抗性 : " + addValueDataList[15],
			"暗属性伤害 : " + addValueDataList[16],
			"暗属性抗性 : " + addValueDataList[17],
			"额外亡灵伤害 : " + addValueDataList[18],
			"治愈能力 : " + addValueDataList[19],
			"治疗发生 : " + addValueDataList[20],
			"急速 : " + addValueDataList[21],
			"沉睡 : " + addValueDataList[22],
			"冻结 : " + addValueDataList[23],
			"恐惧 : " + addValueDataList[24],
			"诅咒 : " + addValueDataList[25],
			"全体攻击 : " + addValueDataList[26],
			"状态异常抗性 : " + addValueDataList[27]
		};
		// count advances on every pass, whether or not the line is shown, so it always equals i
		// and keeps label and value aligned.
		int count = 0;
		string[] array = addValueDataList;
		for (int i = 0; i < array.Length; i++)
		{
			string data = array[i];
			// Only the exact string "0" is skipped; "0.0", "00" or an empty value still prints a
			// line. For example, attack "120" with defence "0" yields only the attack line.
			if (data != "0")
			{
				strBuilder.AppendLine(addValueTextList[count]);
			}
			count++;
		}
		return strBuilder.ToString();
	}
}
