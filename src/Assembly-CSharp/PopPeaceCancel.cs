using UnityEngine;

// 평화 시간 중인 도시를 공격/점령할 때 : 확인하면 평화를 풀고 진행한다(mState 0 공격, 1 점령).
// 도시 화면(PageCity)의 평화 시간을 누를 때도 뜬다 : 확인하면 평화만 푼다(성공하면 PageCity 가 창을 닫는다).
public class PopPeaceCancel : PopManager
{
	public int mState;
	public PageMapAttackBuff mPageAttackBF;

	public override void ok()
	{
		PageCity pageCity = NowPage as PageCity;
		if (pageCity != null) { pageCity.Request_PeaceTime_Cancle(); return; }

		gm.HidePopUp(true, null);
		mPageAttackBF.PaceCancelAndAttack(mState);
	}
}
