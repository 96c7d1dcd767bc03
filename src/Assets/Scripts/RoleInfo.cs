/*
 * Wraps one Java role-info object read from the union SDK class, and forwards each setter to the
 * Java method of the same name, so the SDK gets every role field as a string.
 */
using UnityEngine;

public class RoleInfo {

	/// <summary>
	/// This is static, so it is read once and shared: each new RoleInfo() edits the same Java
	/// object, and fields set earlier stay until overwritten.
	/// </summary>
	private static AndroidJavaObject roleInfo = UnionSDK.unionSDKClass.GetStatic<AndroidJavaObject>("roleInfo");
	public AndroidJavaObject getJavaRoleInfo()
	{
		return roleInfo;
	}

    /// <summary>
    /// 设置角色ID
    /// </summary>
    public void setRoleId(string roleId)
    {
        roleInfo.Call("setRoleId", roleId);
    }

    /// <summary>
    /// 设置角色名称
    /// </summary>
    public void setRoleName(string roleName)
    {
        roleInfo.Call("setRoleName", roleName);
    }

    /// <summary>
    /// 设置区服ID
    /// </summary>
    public void setZoneId(string zoneId)
    {
        roleInfo.Call("setZoneId", zoneId);
    }

    /// <summary>
    /// 设置区服名称
    /// </summary>
    public void setZoneName(string zoneName)
    {
        roleInfo.Call("setZoneName", zoneName);
    }

    /// <summary>
    /// 设置角色等级
    /// </summary>
    public void setLevel(string level)
    {
        // The level is passed as a string, such as "22", not as a number.
        roleInfo.Call("setLevel", level);
    }

    /// <summary>
    /// 设置玩家余额
    /// </summary>
    public void setBalance(string balance)
    {
        roleInfo.Call("setBalance", balance);
    }

    /// <summary>
    /// 设置VIP等级
    /// </summary>
    public void setUserVip(string userVip)
    {
        roleInfo.Call("setUserVip", userVip);
    }

    /// <summary>
    /// 设置帮会
    /// </summary>
    public void setUserPartyName(string userPartyName)
    {
        roleInfo.Call("setUserPartyName", userPartyName);
    }
}
