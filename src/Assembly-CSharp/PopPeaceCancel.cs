using UnityEngine;

// 평화 시간 중인 도시를 공격/점령할 때 : 확인하면 평화를 풀고 진행한다(mState 0 공격, 1 점령).
public class PopPeaceCancel : PopManager
{
	public int mState;
	public PageMapAttackBuff mPageAttackBF;

	public override void ok()
	{
		gm.HidePopUp(true, null);
		mPageAttackBF.PaceCancelAndAttack(mState);
	}
}
