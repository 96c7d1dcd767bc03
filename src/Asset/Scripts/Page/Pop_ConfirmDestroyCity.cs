using UnityEngine;

// 시청(CityHall)의 "성 파괴" 를 누르면 뜨는 확인 창.
// 확인하면 금화가 충분한지 보고 PageCity 에 파괴 명령(do town cmd destroy:도시번호)을 보내게 한다.
// 명령이 성공하면 PageCity 가 close() 로 이 창을 닫고 도시 목록을 새로 고친다.
public class Pop_ConfirmDestroyCity : PopManager
{
	tk2dTextMesh m_Text_Title;
	tk2dTextMesh m_Text_Contents;
	tk2dTextMesh m_Text_DestroyCityGoldCost;

	int m_DestroyCityGoldCost = 0;

	void Awake()
	{
		m_Text_Title				= FindComponent<tk2dTextMesh>("01_Text_Title");
		m_Text_Contents				= FindComponent<tk2dTextMesh>("02_Text_Explanation");
		m_Text_DestroyCityGoldCost	= FindComponent<tk2dTextMesh>("03_Text_DestroyCityGoldCost");
	}

	public override void willAppear()
	{
		// 성 파괴 비용 : 시청의 파괴 바와 같은 값.
		m_DestroyCityGoldCost = TableData.select_int("pr", "101", "value");

		string cityName = string.Empty;
		PageCity pageCity = GMPage.Get("PageCity") as PageCity;
		if(pageCity != null && !string.IsNullOrEmpty(pageCity.m_Current_CityName))
		{
			cityName = Util.SB("[", pageCity.m_Current_CityName, "] ");
		}//if

		EventManager.Change_TextMesh(m_Text_Title, "摧毁城池");
		EventManager.Change_TextMesh(m_Text_Contents, Util.SB("确定要摧毁城池 ", cityName, "吗?\n摧毁后城池将无法恢复."));
		EventManager.Change_TextMesh_Grade(m_Text_DestroyCityGoldCost, m_DestroyCityGoldCost.ToString("#,##0"), isEnoughGold(m_DestroyCityGoldCost) ? 1 : 7);
	}

	public override void ok()
	{
		SoundManager.SoundPlay_ByName("button_Touch");

		PageCity pageCity = GMPage.Get("PageCity") as PageCity;
		if(pageCity == null)
		{
			close();
			return;
		}//if

		if(!isEnoughGold(m_DestroyCityGoldCost))
		{
			// 금화 부족 창으로 바꾼다.
			pageCity.Pop_LackGold();
			return;
		}//if

		if(PageCity.cityHall != null)
		{
			PageCity.cityHall.DestroyCity();
		}//if
		else
		{
			pageCity.Request_DestroyCity();
		}//else
	}

	public override void cancel()
	{
		close();
	}

	public override void close()
	{
		gm.HidePopUp(true);
	}
}//class Pop_ConfirmDestroyCity
