using UnityEngine;

// 수정을 써서 무언가를 할지 묻는 창.
// 부르는 쪽이 제목, 내용, 수정 수량과 확인 버튼(Button_Confirm)의 targetObject / messageName 을 정한다.
public class Pop_CrystalPayment : PopManager
{
	public string Text_Title = string.Empty;
	public string Text_Contents = string.Empty;
	public string CrystalAmount = string.Empty;

	public tk2dButton Button_Confirm;

	tk2dTextMesh m_Text_Title;
	tk2dTextMesh m_Text_Contents;
	tk2dTextMesh m_Text_CrystalAmount;

	void Awake()
	{
		m_Text_Title			= FindComponent<tk2dTextMesh>("01_Text_Title");
		m_Text_Contents			= FindComponent<tk2dTextMesh>("02_Text_Explanation");
		m_Text_CrystalAmount	= FindComponent<tk2dTextMesh>("03_Text_CrystalAmount");
		Button_Confirm			= FindComponent<tk2dButton>("04_Button_Confirm");
	}

	public override void willAppear()
	{
		EventManager.Change_TextMesh(m_Text_Title, Text_Title);
		EventManager.Change_TextMesh(m_Text_Contents, Text_Contents);
		EventManager.Change_TextMesh(m_Text_CrystalAmount, CrystalAmount);
	}
}//class Pop_CrystalPayment
