/*
 * GetInstance creates the receiving object on first use and calls setUnionSDKListener and doInit
 * just that once; later calls return the same instance. Requests go straight to UnionSDK, and the
 * result handlers store the login state and pass results on to PageLogin or PageCrystal.
 */
using UnityEngine;

// UnionSDK 와 게임 사이 : 로그인/계정 변경/결제를 SDK 에 부탁하고, SDK 가 이 오브젝트로 보내는 결과를 페이지에 알린다.
public class UnionSDKCallBackClz : MonoBehaviour
{
	private static UnionSDKCallBackClz sInstance;

	public bool isLogin;
	public string userId = string.Empty;
	public string number = string.Empty;

	public static UnionSDKCallBackClz GetInstance()
	{
		if (sInstance == null)
		{
			GameObject go = new GameObject("UnionSDKCallBackClz");
			sInstance = go.AddComponent<UnionSDKCallBackClz>();
			UnionSDK.setUnionSDKListener();
			UnionSDK.doInit();
		}
		return sInstance;
	}

	public void login()
	{
		UnionSDK.doLogin();
	}

	public void changeAccount()
	{
		UnionSDK.doSwitchAccount();
	}

	// 게임에 들어감 : 영웅 정보를 SDK 에 알린다.
	public void enterGame()
	{
		RoleInfo roleInfo = new RoleInfo();
		// Role id and role name both take the hero's name.
		roleInfo.setRoleId(HeroData.select("name"));
		roleInfo.setRoleName(HeroData.select("name"));
		roleInfo.setLevel(HeroData.select("level"));
		roleInfo.setZoneId(StatusData.select("select_server_number"));
		roleInfo.setZoneName(StatusData.select("select_server_name"));
		UnionSDK.doReportRoleInfo(roleInfo.getJavaRoleInfo());
	}

	public static void enterPortTestView()
	{
		UnionSDK.doShowUserCenter();
	}

	public void payment(string cost, string num, int price, string pid)
	{
		PayInfo payInfo = new PayInfo();
		payInfo.setItemId(pid);
		// The item name is the count followed by the crystal word; the price is sent as both price
		// and original price, and cost becomes the description.
		payInfo.setItemName(Util.SB(num, "水晶"));
		payInfo.setItemCount(1);
		payInfo.setItemPrice(price);
		payInfo.setItemOrginalPrice(price);
		payInfo.setItemDescription(cost);
		UnionSDK.doPayment(payInfo.getJavaPayInfo());
	}

	// SDK 결과 ==========================================================================================
	void onLoginSuccess(string uid)
	{
		isLogin = true;
		// Both userId and number take the same uid.
		userId = uid;
		number = uid;

		// If no PageLogin is active, the login state is still stored but no page is told.
		PageLogin page = FindObjectOfType<PageLogin>();
		if (page != null) page.login_success();
	}

	void onLogoutSuccess(string uid)
	{
		isLogin = false;

		PageLogin page = FindObjectOfType<PageLogin>();
		if (page != null) page.logout_success();
	}

	// 결제 성공 : 영수증(주문 번호)을 서버에 보낸다.
	void onPaySuccess(string receipt)
	{
		PageCrystal.Summit_Server(receipt);
	}

	// 결제 실패 : 수정 페이지의 구매 취소와 같다.
	void onPayFail(string message)
	{
		Util.Log("[ UnionSDKCallBackClz ] pay fail : ", message);
		// The indicator ends and buttons unlock before the cancel message, so the crystal page is
		// usable again even if no instance exists to receive it.
		ActivityIndicator.end();
		GM.SharedManager.isLockAllButtons = false;
		if (PageCrystal._instance != null) PageCrystal._instance.SendMessage("Crystal_Cancel");
	}
}
