using UnityEngine;

// 비용(금화, 마나, 수정)이 모자랄 때 뜨는 창.
// 창 밖(닫기 영역)과 취소 버튼은 이 창의 close 를 부른다 : 부르는 쪽은 messageName 만 정하므로 받는 쪽은 언제나 이 창이다.
// 상점 버튼은 창을 닫고 상점(PageLevelGate)으로 간다.
public class Pop_Lake_Payment : PopManager
{
	public tk2dButton m_Button_CloseWindow_Area;
	public tk2dButton m_Button_Cancle;
	public tk2dButton m_Button_MoveToShop;

	tk2dTextMesh m_Text_Title;
	tk2dTextMesh m_Text_Contents;

	void Awake()
	{
		m_Text_Title				= FindComponent<tk2dTextMesh>("01_Text_Title");
		m_Text_Contents				= FindComponent<tk2dTextMesh>("02_Text_Explanation");
		m_Button_CloseWindow_Area	= FindComponent<tk2dButton>("00_Button_CloseWindow_Area");
		m_Button_MoveToShop			= FindComponent<tk2dButton>("04_Button_MoveToShop");
		m_Button_Cancle				= FindComponent<tk2dButton>("05_Button_Cancle");

		Set_ButtonTarget(m_Button_CloseWindow_Area, "close");
		Set_ButtonTarget(m_Button_Cancle, "close");
		Set_ButtonTarget(m_Button_MoveToShop, "MoveToShop");
	}

	void Set_ButtonTarget(tk2dButton button, string message)
	{
		if(button == null)
		{
			return;
		}//if

		button.targetObject = this.gameObject;
		button.messageName = message;
	}

	public override void willAppear()
	{
		// 부르는 쪽이 messageName 을 바꾸어도 받는 쪽은 이 창.
		if(m_Button_CloseWindow_Area != null) m_Button_CloseWindow_Area.targetObject = this.gameObject;
		if(m_Button_Cancle != null) m_Button_Cancle.targetObject = this.gameObject;

		EventManager.Change_TextMesh(m_Text_Title, "费用不足");
		EventManager.Change_TextMesh(m_Text_Contents, "所需的费用不足.\n是否前往商城?");
	}

	public override void close()
	{
		SoundManager.SoundPlay_ByName("button_Touch");
		gm.HidePopUp(true);
	}

	void MoveToShop()
	{
		close();

		if(!gm.NowPageName.Equals("PageLevelGate"))
		{
			gm.MoveToPage("PageLevelGate", 0.25f);
		}//if
	}//MoveToShop()
}//class Pop_Lake_Payment
