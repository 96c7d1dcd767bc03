using UnityEngine;

// iOS 의 로딩 스플래시 플러그인. 이 빌드(iOS 아님)에서는 기기 호출을 하지 않는다.
public class iOS_Splash
{
	private static iOS_Splash sInstance;

	public static iOS_Splash GetInstance()
	{
		if (sInstance == null) sInstance = new iOS_Splash();
		return sInstance;
	}

	/// <summary>
	/// Both calls do nothing, so callers need no platform check.
	/// </summary>
	public void start_splash() { }
	public void end_splash() { }
}
