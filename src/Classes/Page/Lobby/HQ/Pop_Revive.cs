using UnityEngine;

// 부활 창 : 로비의 부활 버튼(PageHeroLobby.Touch_ReviveButton)이 연다. 영웅이 부활하기까지 남은 시간을 보여 주고, 확인하면 닫는다.
public class Pop_Revive : PopManager
{
	tk2dTextMesh m_Text_Revive_Time;

	void Awake()
	{
		m_Text_Revive_Time = FindComponent<tk2dTextMesh>("Text_Revive_Time");
	}

	public override void willAppear()
	{
		EventManager.Change_TextMesh(m_Text_Revive_Time, EventManager.Time_Display_All((int)HeroData.select_time("revive_time")));
	}
}
