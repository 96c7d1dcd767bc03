using UnityEngine;

// 마법사의 탑(WizardTower) 목록에서 연구를 누르면 뜨는 연구 정보 창.
// PageCity.Pop_RearchTownInformation() 이 값을 넣고 StartClass() 를 부른 뒤 띄운다.
// 건물 정보 창과 같고, 비용은 마나로 센다.
public class Pop_ResearchInformation : Pop_BuildingInformation
{
	public string ReserchName
	{
		get{ return BuildingName;}
		set{ BuildingName = value;}
	}

	protected override string TitleText { get { return "研究信息"; } }
	protected override string CostText { get { return "研究费用 : "; } }
	protected override string TimeText { get { return "研究时间 : "; } }
	protected override string ImageName { get { return "03_Town_research"; } }
	protected override string Unit { get { return " 魔能"; } }
	protected override bool IsEnough(int cost) { return isEnoughMana(cost); }
}//class Pop_ResearchInformation
