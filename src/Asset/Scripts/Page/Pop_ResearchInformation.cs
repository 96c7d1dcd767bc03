using UnityEngine;

// 마법사의 탑(WizardTower) 목록에서 연구를 누르면 뜨는 연구 정보 창.
// PageCity.Pop_RearchTownInformation() 이 값을 넣고 StartClass() 를 부른 뒤 띄운다 : 건물 정보 창과 같다.
public class Pop_ResearchInformation : Pop_BuildingInformation
{
	public string ReserchName
	{
		get{ return BuildingName;}
		set{ BuildingName = value;}
	}
}//class Pop_ResearchInformation
