using UnityEngine;

// 건설 한도(3개)가 찼을 때 PageCity.Command_BuildStart() 가 띄우는 창.
// 확인하면 PageCity 가 수정이 충분한지 보고 건설 한도를 늘리는 명령(do town cmd bCap)을 보낸다.
public class PopRiseMaxBuildCount : PopManager
{
	public override void ok()
	{
		((PageCity)NowPage).CheckPayment_IncreaseCrystalAmount();
	}
}//class PopRiseMaxBuildCount
