using UnityEngine;

// 건설(CityConstruction) 목록에서 건물을 누르면 뜨는 건물 정보 창.
// PageCity.Pop_BuildingInformation() 이 값을 넣고 StartClass() 를 부른 뒤 띄운다.
// 이름, 레벨 / 최대 레벨, 다음 레벨 비용, 소요 시간을 보여 준다.
public class Pop_BuildingInformation : PopManager
{
	string m_BuildingName;				// 건물 이름
	int m_Current_CityNumber;			// 도시 번호
	int m_BuildingIndex;				// 건물 표시 번호 : 레벨 + (건물 순서 * 100)
	int m_Current_BuildingMaxLevel;		// 이 건물의 최대 레벨
	string m_NextBuildingBuildCost;		// 다음 레벨 비용
	int m_BuildingBuildTotalTime;		// 소요 시간(초)

	tk2dTextMesh m_Text_BuildingName;
	tk2dTextMesh m_Text_BuildingLevel;
	tk2dTextMesh m_Text_BuildCost;
	tk2dTextMesh m_Text_BuildTime;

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

	void Awake()
	{
		m_Text_BuildingName		= FindComponent<tk2dTextMesh>("02_Text_BuildingName");
		m_Text_BuildingLevel	= FindComponent<tk2dTextMesh>("04_Text_BuildingLevel");
		m_Text_BuildCost		= FindComponent<tk2dTextMesh>("05_Text_BuildCost");
		m_Text_BuildTime		= FindComponent<tk2dTextMesh>("06_Text_BuildTime");
	}

	// 팝 시작 : 받은 값으로 창을 채운다.
	public void StartClass()
	{
		EventManager.Change_TextMesh(m_Text_BuildingName, m_BuildingName);
		EventManager.Change_TextMesh(m_Text_BuildingLevel, Util.SB((m_BuildingIndex % 100).ToString(), " / ", m_Current_BuildingMaxLevel.ToString()));
		EventManager.Change_TextMesh(m_Text_BuildCost, m_NextBuildingBuildCost);
		EventManager.Change_TextMesh(m_Text_BuildTime, EventManager.Time_Display_All(m_BuildingBuildTotalTime));
	}
}//class Pop_BuildingInformation
