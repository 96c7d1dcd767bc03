using UnityEngine;

/// <summary>
/// Every PayInfo wraps the same Java object, so new PayInfo() starts with whatever values earlier
/// calls left behind until they are set again.
/// </summary>
public class PayInfo {
	/// <summary>
	/// This is read once, on the class's first use, from the static Java field payInfo. It needs
	/// UnionSDK.unionSDKClass to be available.
	/// </summary>
	private static AndroidJavaObject payInfo = UnionSDK.unionSDKClass.GetStatic<AndroidJavaObject>("payInfo");
	public AndroidJavaObject getJavaPayInfo()
	{
		return payInfo;
	}
	/// <summary>
	/// 设置商品ID
	/// </summary>
	/// <param name="itemId">商品ID</param>
	public void setItemId(string itemId)
	{
		payInfo.Call("setItemId", itemId);
	}
	/// <summary>
	/// 设置商品名称
	/// </summary>
	/// <param name="itemName">商品名称</param>
	public void setItemName(string itemName)
	{
		payInfo.Call("setItemName", itemName);
	}
	/// <summary>
	/// 设置商品数量
	/// </summary>
	/// <param name="itemCount">商品数量</param>
	public void setItemCount(int itemCount)
	{
		payInfo.Call("setItemCount", itemCount);
	}
	/// <summary>
	/// 设置商品描述
	/// </summary>
	/// <param name="itemDescription">商品描述 变现计费时为玩家充值的金额</param>
	public void setItemDescription(string itemDescription)
	{
		payInfo.Call("setItemDescription", itemDescription);
	}
	/// <summary>
	/// 设置商品价格
	/// </summary>
    /// <param name="itemPrice">商品价格（单位元）</param>
	public void setItemPrice(int itemPrice)
	{
		payInfo.Call("setItemPrice", itemPrice);
	}
	/// <summary>
	/// 设置透传信息
	/// </summary>
	/// <param name="cpInfo">透传信息</param>
	public void setBackInfo(string cpInfo)
	{
        // The C# name differs from the Java method, which is setCpInfo.
        payInfo.Call("setCpInfo", cpInfo);
	}
	/// <summary>
	/// 设置计费点ID
	/// </summary>
	/// <param name="itemType">计费点ID</param>
	public void setItemType(string itemType)
	{
		payInfo.Call("setItemType", itemType);
	}
	/// <summary>
	/// 设置商品原价
	/// </summary>
    /// <param name="itemOrginalPrice">商品原价 （单位元）</param>
	public void setItemOrginalPrice(int itemOrginalPrice)
	{
		// Call finds the Java method by this exact name and argument type, so this spelling must
		// stay as it is.
		payInfo.Call("setItemOrginalPrice", itemOrginalPrice);
	}
	/// <summary>
	/// 设置支付通知回调URL 
	/// </summary>
	/// <param name="payNoticeUrl">支付通知回调URL</param>
    public void setPayNoticeUrl(string payNoticeUrl)
    {
        payInfo.Call("setPayNoticeUrl", payNoticeUrl);
    }
	/// <summary>
	/// 设置渠道用户信息 
	/// </summary>
	/// <param name="channelUserInfo">渠道用户信息</param>
	public void setChannelUserInfo(AndroidJavaObject channelUserInfo)
	{
		payInfo.Call("setChannelUserInfo", channelUserInfo);
	}
}
