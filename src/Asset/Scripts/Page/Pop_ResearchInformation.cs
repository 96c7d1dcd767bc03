using UnityEngine;

// 마법사의 탑(WizardTower) 목록에서 연구를 누르면 뜨는 연구 정보 창.
// PageCity.Pop_RearchTownInformation() 이 값을 넣고 StartClass() 를 부른 뒤 띄운다.
// 이름, 현재/최대 레벨, 다음 레벨 연구 비용(마나), 연구 소요 시간을 보여 준다.
public class Pop_ResearchInformation : PopManager
{
	string m_ReserchName;				// 연구 한글(중문) 이름
	int m_Current_CityNumber;			// 도시 번호
	int m_BuildingIndex;				// 연구 표시 번호 : 레벨 + (연구 순서 * 100)
	int m_Current_BuildingMaxLevel;		// 이 연구의 최대 레벨
	string m_NextBuildingBuildCost;		// 다음 레벨 연구 비용
	int m_BuildingBuildTotalTime;		// 연구 소요 시간(초)

	tk2dTextMesh m_Text_Title;
	tk2dTextMesh m_Text_ResearchName;
	tk2dTextMesh m_Text_CityName;
	tk2dTextMesh m_Text_ResearchLevel;
	tk2dTextMesh m_Text_ResearchCost;
	tk2dTextMesh m_Text_ResearchTime;
	GameObject m_Img_Research;

	public string ReserchName
	{
		get{ return m_ReserchName;}
		set{ m_ReserchName = value;}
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

	// 연구 순서 (WizardTower 의 연구 목록 순서)
	int ResearchKind
	{
		get{ return m_BuildingIndex / 100;}
	}

	int ResearchLevel
	{
		get{ return m_BuildingIndex % 100;}
	}

	void Awake()
	{
		m_Text_Title			= FindComponent<tk2dTextMesh>("01_Text_Title");
		m_Text_ResearchName		= FindComponent<tk2dTextMesh>("02_Text_ResearchName");
		m_Text_CityName			= FindComponent<tk2dTextMesh>("03_Text_CityName");
		m_Text_ResearchLevel	= FindComponent<tk2dTextMesh>("04_Text_ResearchLevel");
		m_Text_ResearchCost		= FindComponent<tk2dTextMesh>("05_Text_ResearchCost");
		m_Text_ResearchTime		= FindComponent<tk2dTextMesh>("06_Text_ResearchTime");
		m_Img_Research			= FindComponent<GameObject>("07_Img_Research");
	}

	// 팝 시작 : 받은 값으로 창을 채운다.
	public void StartClass()
	{
		// 연구 탑(ResearchTower)은 최대 레벨을 PageCity.Current_BuildingMaxLevel 에 넣는다.
		if(m_Current_BuildingMaxLevel <= 0)
		{
			PageCity pageCity = GMPage.Get("PageCity") as PageCity;
			if(pageCity != null)
			{
				m_Current_BuildingMaxLevel = pageCity.Current_BuildingMaxLevel;
			}//if
		}//if

		EventManager.Change_TextMesh(m_Text_Title, "研究信息");
		EventManager.Change_TextMesh(m_Text_ResearchName, m_ReserchName);

		string cityName = HeroData.select(Util.SB("city/name/", m_Current_CityNumber.ToString()));
		EventManager.Change_TextMesh(m_Text_CityName, string.IsNullOrEmpty(cityName) ? string.Empty : Util.SB("城池 : ", cityName));

		EventManager.Change_TextMesh(m_Text_ResearchLevel, Util.SB("等级 : ", ResearchLevel.ToString(), " / ", m_Current_BuildingMaxLevel.ToString()));

		// 연구 이미지 : 03_Town_research01 ~ 03_Town_research06
		EventManager.Change_2DTKIMG_ByName(m_Img_Research, Util.SB("03_Town_research", (ResearchKind + 1).ToString("00")));

		Display_ResearchCost();
		Display_ResearchTime();
	}

	void Display_ResearchCost()
	{
		if(ResearchLevel >= m_Current_BuildingMaxLevel)
		{
			EventManager.Change_TextMesh(m_Text_ResearchCost, "研究费用 : MAX");
			return;
		}//if

		int cost = 0;
		int.TryParse(m_NextBuildingBuildCost, out cost);

		// 마나가 모자라면 붉은 글씨.
		int grade = isEnoughMana(cost) ? 1 : 7;
		EventManager.Change_TextMesh_Grade(m_Text_ResearchCost, Util.SB("研究费用 : ", cost.ToString("#,##0"), " 魔能"), grade);
	}

	void Display_ResearchTime()
	{
		if(ResearchLevel >= m_Current_BuildingMaxLevel)
		{
			EventManager.Change_TextMesh(m_Text_ResearchTime, string.Empty);
			return;
		}//if

		EventManager.Change_TextMesh(m_Text_ResearchTime, Util.SB("研究时间 : ", EventManager.Time_Display_All(m_BuildingBuildTotalTime).Trim()));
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
}//class Pop_ResearchInformation
