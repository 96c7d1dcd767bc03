using UnityEngine;

// 비용(금화, 마나, 수정)이 모자랄 때 뜨는 창.
// 창 밖(닫기 영역)과 취소 버튼은 이 창에 messageName 을 보낸다 : 부르는 쪽이 "close" 로 정한다(창을 닫는다).
public class Pop_Lake_Payment : PopManager
{
	public tk2dButton m_Button_CloseWindow_Area;
	public tk2dButton m_Button_Cancle;

	void Awake()
	{
		m_Button_CloseWindow_Area	= FindComponent<tk2dButton>("00_Button_CloseWindow_Area");
		m_Button_Cancle				= FindComponent<tk2dButton>("05_Button_Cancle");

		m_Button_CloseWindow_Area.targetObject = this.gameObject;
		m_Button_CloseWindow_Area.messageName = "close";
		m_Button_Cancle.targetObject = this.gameObject;
		m_Button_Cancle.messageName = "close";
	}
}//class Pop_Lake_Payment
