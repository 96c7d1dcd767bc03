using UnityEngine;

/// <summary>
/// All instances share one Java user object. Fields not set here keep what an earlier caller wrote.
/// </summary>
public class UserInfo {
	/// <summary>
	/// This is fetched once, on the class's first use, from the static Java field userInfo.
	/// </summary>
	private static AndroidJavaObject userInfo = UnionSDK.unionSDKClass.GetStatic<AndroidJavaObject>("userInfo");
	public AndroidJavaObject getJavaUserInfo()
	{
		return userInfo;
	}

	/// <summary>
	/// 设置用户ID
	/// </summary>
	public void setUserId(string userId)
	{
		userInfo.Call("setUserId", userId);
	}
	/// <summary>
	/// 设置用户名
	/// </summary>
	public void setUsername(string username)
	{
		userInfo.Call("setUsername", username);
	}
    /// <summary>
    /// 设置用户昵称
    /// </summary>
    public void setNickName(string nickName)
    {
        userInfo.Call("setNickName", nickName);
    }
	/// <summary>
	/// 设置性别
	/// </summary>
	public void setSex(string sex)
	{
		userInfo.Call("setSex", sex);
	}
	/// <summary>
	/// 设置地区
	/// </summary>
	public void setArea(string area)
	{
		userInfo.Call("setArea", area);
	}
	/// <summary>
	/// 设置会话token
	/// </summary>
	public void setToken(string token)
	{
		userInfo.Call("setToken", token);
	}

	/// <summary>
	/// 设置透传角色信息
	/// </summary>
	public void setGameRoleInfo(AndroidJavaObject gameRoleInfo)
	{
		userInfo.Call("setGameRoleInfo", gameRoleInfo);
	}
}
