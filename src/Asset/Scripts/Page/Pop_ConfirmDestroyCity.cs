using UnityEngine;

// 시청(CityHall)의 "성 파괴" 를 누르면 뜨는 확인 창 : 확인하면 시청이 파괴 명령을 보낸다(CityHall.DestroyCity).
// 명령이 성공하면 PageCity 가 close() 로 이 창을 닫고 도시 목록을 새로 고친다.
public class Pop_ConfirmDestroyCity : PopManager
{
	public override void ok()
	{
		PageCity.cityHall.DestroyCity();
	}
}//class Pop_ConfirmDestroyCity
