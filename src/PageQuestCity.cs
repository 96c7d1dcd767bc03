using UnityEngine;

/// <summary>
/// 城市
/// </summary>
public class PageQuestCity : PageQuest
{
	public static readonly string First_Complete = "first_complete";

	public override void Post_Before_Appear ()
	{
		// Cleared before the request is posted, so the city page never opens on the zone picked
		// last time.
		selectQuestZoneNumber = 0;
		gm.URL(Util.Post("do", "quests", "cmd", "lsc"));
	}

	public override void appear ()
	{
		// 모든 버튼을 활성화 한다.
		EnableAllButtons(true);
		StatusData.IsTryPostTrue("PageQuestCity");

		if (m_LockAll != null) m_LockAll.SetActiveRecursively(false);
		// 처음 전투 이벤트 핸들러를 Attack 버튼 이벤트 핸들러로 설정한다.
		gm.Delegate_QuestAttackButton_Up = Delegate_QuestAttackButton_Up;
		// 미니 챗을 보이게 한다.
		MiniChat.Instance.ShowStart();
	}
}
