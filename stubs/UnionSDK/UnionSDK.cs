// Stand-in for the UnionSDK sign-in and payment SDK (an Android plug-in reached through
// AndroidJavaClass). There is no SDK here: a sign-in succeeds at once with a stand-in account,
// a payment is always refused, and the rest does nothing. Results go back the way the plug-in
// sends them, as a message to the GameObject "UnionSDKCallBackClz".
using UnityEngine;

public static class UnionSDK
{
	public const string CALLBACK_OBJECT = "UnionSDKCallBackClz";
	public const string ACCOUNT_ID = "standin-account";

	public static AndroidJavaClass unionSDKClass = new AndroidJavaClass("com.union.sdk.UnionSDK");

	static bool sLoggedIn;

	static void CallBack(string method, string message)
	{
		GameObject target = GameObject.Find(CALLBACK_OBJECT);
		if (target != null) target.SendMessage(method, message, SendMessageOptions.DontRequireReceiver);
	}

	public static void setUnionSDKListener() { }
	public static void doInit() { }

	public static void doLogin()
	{
		sLoggedIn = true;
		CallBack("onLoginSuccess", ACCOUNT_ID);
	}

	public static void doSwitchAccount()
	{
		if (sLoggedIn) CallBack("onLogoutSuccess", ACCOUNT_ID);
		sLoggedIn = false;
	}

	// The store answers unpaid.
	public static void doPayment(AndroidJavaObject payInfo)
	{
		CallBack("onPayFail", "payment refused");
	}

	public static void doReportRoleInfo(AndroidJavaObject roleInfo) { }
	public static void doPause() { }
	public static void doResume() { }
	public static void doStop() { }
	public static void doDestory() { }
	public static void doBuyFlow() { }
	public static bool hasExit() { return false; }
	public static void doExit() { }
	public static void doShowUserCenter() { }
	public static void doShowAppBBS() { }
	public static void doRealNameRegister() { }
	public static void doAntiAddiction() { }
}
