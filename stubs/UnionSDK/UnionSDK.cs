// Stand-in for the UnionSDK sign-in and payment SDK (an Android plug-in reached through
// AndroidJavaClass). There is no SDK here: a sign-in succeeds at once with a stand-in account,
// a payment is refused (only a test's own PayNext call makes one pay), and the rest does nothing.
// Results go back the way the plug-in sends them, as a message to the GameObject "UnionSDKCallBackClz".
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

	static string sPaidOrder;

	// A test's own call (nothing in the game or the player makes it): the next payment is made,
	// answered with this order number.
	public static void PayNext(string orderId) { sPaidOrder = orderId; }

	// The store answers unpaid, unless a test has asked for one payment to be made.
	public static void doPayment(AndroidJavaObject payInfo)
	{
		string order = sPaidOrder;
		sPaidOrder = null;
		if (order == null) CallBack("onPayFail", "payment refused");
		else CallBack("onPaySuccess", order);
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
