using UnityEngine;

// 레벨 업 창 : 영웅의 지금 레벨을 보여 주고, 확인하면 닫는다.
// 로비의 버튼(PageHeroLobby.PopLevelUp)과 퀘스트의 레벨 업 연출 끝(PageQuest.Delegate_LevelUp_Action_End)이 연다.
public class PopLevelUp : PopManager
{
	tk2dTextMesh m_Text_Level;

	void Awake()
	{
		m_Text_Level = FindComponent<tk2dTextMesh>("01_Text_Level");
	}

	public override void willAppear()
	{
		EventManager.Change_TextMesh(m_Text_Level, Util.SB("Lv. ", HeroData.select("level")));
	}
}
