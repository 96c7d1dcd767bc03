using UnityEngine;

// 통신 중 표시(기기의 로딩 표시). 이 빌드(IS___Internal false)에서는 기기 호출을 하지 않는다.
public class ActivityIndicator
{
	// 다음 요청 한 번은 표시하지 않는다.
	public static bool IsOnceHide;

	public static void end() { }
}
