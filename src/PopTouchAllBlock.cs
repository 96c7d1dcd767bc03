using UnityEngine;

// 화면 전체를 덮는 투명한 막. 누르면 m_ThisButton 의 messageName 이 부른 페이지로 간다.
public class PopTouchAllBlock : PopManager
{
	public tk2dButton m_ThisButton;
	public tk2dSprite m_ThisSprite;

	void Awake()
	{
		m_ThisButton = GetComponent<tk2dButton>();
		m_ThisSprite = GetComponent<tk2dSprite>();
	}

	public override void close()
	{
		// Unlike the other pop-ups here, this one hides with false and no argument.
		gm.HidePopUp(false, null);
	}
}
