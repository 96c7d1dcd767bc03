/*
 * A test screen for the union SDK. Start registers the SDK listener and fills the result label
 * with empty field titles. OnGUI draws a button for each SDK call. The payment and role-report
 * buttons build their Java arguments through the RoleInfo, PayInfo and UserInfo wrappers, and each
 * wrapper edits one shared static Java object.
 */
using UnityEngine;

public class StartView : MonoBehaviour {

	
	public GUIText guiText;

	// Use this for initialization
	void Start () {
        // This runs before any button can be pressed, so callbacks from init, login or payment
        // already have a listener.
        UnionSDK.setUnionSDKListener();
		guiText.text = "回调类型: \r\n" +
					   "回调CODE: \r\n" +
					   "回调信息: \r\n" +
					   "回调数据: \r\n";
	}



	/// <summary>
	/// GUI.Button returns true only on the event where a click completes, so each press makes its
	/// SDK call once even though OnGUI runs many times per frame.
	/// </summary>
	void OnGUI() 
	{
        if (GUI.Button(new Rect(25, 10, 200, 50), "初始化"))
        {
            UnionSDK.doInit();
        }

        if (GUI.Button(new Rect(245, 10, 200, 50), "登录"))
        {
            UnionSDK.doLogin();
        }

        if (GUI.Button(new Rect(25, 90, 200, 50), "支付"))
        {
            UnionSDK.doPayment(getPayInfo());
        }

        if (GUI.Button(new Rect(245, 90, 200, 50), "暂停"))
        {
            UnionSDK.doPause();
        }

        if (GUI.Button(new Rect(25, 250, 200, 50), "流量购买"))
        {
            UnionSDK.doBuyFlow();
        }

        if (GUI.Button(new Rect(245, 250, 200, 50), "游戏退出"))
        {
            UnionSDK.doExit();
        }

        if (GUI.Button(new Rect(25, 330, 200, 50), "切换账号"))
        {
            UnionSDK.doSwitchAccount();
        }

        if (GUI.Button(new Rect(25, 440, 200, 50), "打开用户中心"))
        {
            UnionSDK.doShowUserCenter();
        }

        if (GUI.Button(new Rect(245, 440, 200, 50), "继续"))
        {
            UnionSDK.doResume();
        }

        if (GUI.Button(new Rect(25, 520, 200, 50), "打开渠道论坛"))
        {
            UnionSDK.doShowAppBBS();
        }

        if (GUI.Button(new Rect(245, 520, 200, 50), "实名注册"))
        {
            UnionSDK.doRealNameRegister();
        }

        if (GUI.Button(new Rect(25, 600, 200, 50), "防沉迷查询"))
        {
            UnionSDK.doAntiAddiction();
        }
        if (GUI.Button(new Rect(245, 600, 200, 50), "上报角色信息"))
        {
            UnionSDK.doReportRoleInfo(getRoleInfo());
        }
    }

    /// <summary>
    /// This fills the same shared Java role object that getPayInfo fills, so a report sent after a
    /// payment carries id 20111, name and level 22.
    /// </summary>
    private AndroidJavaObject getRoleInfo()
    {
        RoleInfo roleInfo = new RoleInfo();
        roleInfo.setRoleId("20111");
        roleInfo.setRoleName("莫名");
        roleInfo.setLevel("22");
        return roleInfo.getJavaRoleInfo();
    }

    /// <summary>
    /// Prices are whole yuan per PayInfo's docs; here the price is 100 and the original price is
    /// 20. The role object goes inside the user info, and the user info goes inside the pay info,
    /// before the Java pay object is returned.
    /// </summary>
    private AndroidJavaObject getPayInfo()
    {
        PayInfo payInfo = new PayInfo();
        payInfo.setItemId("11122");
        payInfo.setItemName("青锋剑");
        payInfo.setItemCount(1);
        payInfo.setItemPrice(100);
        payInfo.setItemOrginalPrice(20);
        payInfo.setItemType("111");
        payInfo.setItemDescription("11111");
        payInfo.setBackInfo("{'test':123}");

        UserInfo userInfo = new UserInfo();
        RoleInfo roleInfo = new RoleInfo();
        roleInfo.setRoleId("20111");
        roleInfo.setRoleName("莫名");
        roleInfo.setLevel("22");
        userInfo.setGameRoleInfo(roleInfo.getJavaRoleInfo());
        payInfo.setChannelUserInfo(userInfo.getJavaUserInfo());

        return payInfo.getJavaPayInfo();
    }
}
