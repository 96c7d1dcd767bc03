using UnityEngine;

// 건설(CityConstruction) 목록에서 건물을 누르면 뜨는 건물 정보 창.
// PageCity.Pop_BuildingInformation() 이 값을 넣고 StartClass() 를 부른 뒤 띄운다.
// 이름, 현재/최대 레벨, 다음 레벨 건설 비용(금화), 건설 소요 시간을 보여 준다.
public class Pop_BuildingInformation : PopManager
{
	string m_BuildingName;				// 건물 한글(중문) 이름
	int m_Current_CityNumber;			// 도시 번호
	int m_BuildingIndex;				// 건물 표시 번호 : 레벨 + (건물 순서 * 100)
	int m_Current_BuildingMaxLevel;		// 이 건물의 최대 레벨
	string m_NextBuildingBuildCost;		// 다음 레벨 건설 비용
	int m_BuildingBuildTotalTime;		// 건설 소요 시간(초)

	tk2dTextMesh m_Text_Title;
	tk2dTextMesh m_Text_BuildingName;
	tk2dTextMesh m_Text_CityName;
	tk2dTextMesh m_Text_BuildingLevel;
	tk2dTextMesh m_Text_BuildCost;
	tk2dTextMesh m_Text_BuildTime;
	GameObject m_Img_Building;

	public string BuildingName
	{
		get{ return m_BuildingName;}
		set{ m_BuildingName = value;}
	}

	public int Current_CityNumber
	{
		get{ return m_Current_CityNumber;}
		set{ m_Current_CityNumber = value;}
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

	// 건물 순서 (PageCity.m_BuildingNameList_Eng 의 순서)
	int BuildingKind
	{
		get{ return m_BuildingIndex / 100;}
	}

	int BuildingLevel
	{
		get{ return m_BuildingIndex % 100;}
	}

	void Awake()
	{
		m_Text_Title			= FindComponent<tk2dTextMesh>("01_Text_Title");
		m_Text_BuildingName		= FindComponent<tk2dTextMesh>("02_Text_BuildingName");
		m_Text_CityName			= FindComponent<tk2dTextMesh>("03_Text_CityName");
		m_Text_BuildingLevel	= FindComponent<tk2dTextMesh>("04_Text_BuildingLevel");
		m_Text_BuildCost		= FindComponent<tk2dTextMesh>("05_Text_BuildCost");
		m_Text_BuildTime		= FindComponent<tk2dTextMesh>("06_Text_BuildTime");
		m_Img_Building			= FindComponent<GameObject>("07_Img_Building");
	}

	// 창의 문구 : 연구 정보 창(Pop_ResearchInformation)이 바꾼다.
	protected virtual string TitleText { get { return "建筑信息"; } }
	protected virtual string CostText { get { return "建设费用 : "; } }
	protected virtual string TimeText { get { return "建设时间 : "; } }
	protected virtual string ImageName { get { return "03_Town_build"; } }
	protected virtual string Unit { get { return " 金币"; } }
	protected virtual bool IsEnough(int cost) { return isEnoughGold(cost); }

	// 팝 시작 : 받은 값으로 창을 채운다.
	public void StartClass()
	{
		EventManager.Change_TextMesh(m_Text_Title, TitleText);
		EventManager.Change_TextMesh(m_Text_BuildingName, m_BuildingName);

		string cityName = HeroData.select(Util.SB("city/name/", m_Current_CityNumber.ToString()));
		EventManager.Change_TextMesh(m_Text_CityName, string.IsNullOrEmpty(cityName) ? string.Empty : Util.SB("城池 : ", cityName));

		EventManager.Change_TextMesh(m_Text_BuildingLevel, Util.SB("等级 : ", BuildingLevel.ToString(), " / ", m_Current_BuildingMaxLevel.ToString()));

		// 건물 이미지 : 03_Town_build01 ~ 03_Town_build10 (연구 : 03_Town_research01 ~ 06)
		EventManager.Change_2DTKIMG_ByName(m_Img_Building, Util.SB(ImageName, (BuildingKind + 1).ToString("00")));

		Display_BuildCost();
		Display_BuildTime();
	}

	void Display_BuildCost()
	{
		if(BuildingLevel >= m_Current_BuildingMaxLevel)
		{
			EventManager.Change_TextMesh(m_Text_BuildCost, Util.SB(CostText, "MAX"));
			return;
		}//if

		int cost = 0;
		int.TryParse(m_NextBuildingBuildCost, out cost);

		// 돈이 모자라면 붉은 글씨.
		int grade = IsEnough(cost) ? 1 : 7;
		EventManager.Change_TextMesh_Grade(m_Text_BuildCost, Util.SB(CostText, cost.ToString("#,##0"), Unit), grade);
	}

	void Display_BuildTime()
	{
		if(BuildingLevel >= m_Current_BuildingMaxLevel)
		{
			EventManager.Change_TextMesh(m_Text_BuildTime, string.Empty);
			return;
		}//if

		EventManager.Change_TextMesh(m_Text_BuildTime, Util.SB(TimeText, EventManager.Time_Display_All(m_BuildingBuildTotalTime).Trim()));
	}

	public override void ok()
	{
		close();
	}

	public override void cancel()
	{
		close();
	}

	public override void close()
	{
		SoundManager.SoundPlay_ByName("button_Touch");
		gm.HidePopUp(true);
	}
}//class Pop_BuildingInformation
