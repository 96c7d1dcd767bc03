using UnityEngine;

// iOS 스토어 결제와 통계(td_) 플러그인. 이 빌드(IS___Internal false, iOS 아님)에서는 기기 호출을 하지 않는다.
public class iOS_InAppPurchase
{
	private static iOS_InAppPurchase sInstance;

	public string AID = string.Empty;

	public static iOS_InAppPurchase GetInstance()
	{
		if (sInstance == null) sInstance = new iOS_InAppPurchase();
		return sInstance;
	}

	public string get_App_Version()
	{
		return StatusData.CLIENT_VER;
	}

	public string get_UpdateURL()
	{
		return string.Empty;
	}

	public void check_Version() { }
	public void pay_Request() { }
	public void purchase(string pid, string cost) { }
	// 수정 개수의 상품 ID.
	public string pid(string num)
	{
		return Util.SB("crystal_", num);
	}

	public void creat_Role(string name) { }
	public void td_Account_Info() { }
	public void td_Get_Gold(string reason, int amount) { }
	public void td_Coin_Change(string reason, int amount) { }
}
