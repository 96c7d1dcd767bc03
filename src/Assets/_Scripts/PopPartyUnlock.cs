/*
 * Popup for unlocking a party slot: Ok posts an unlock command for the static SlotNum and hides
 * the popup, and on success a coin change is reported using the value in row 2601 of the pr table.
 */
using UnityEngine;
using System;


public class PopPartyUnlock : PopManager
{
	public static int SlotNum;
	
	private UILabel Label_Explain;
	
	private void Awake()
	{
		Label_Explain	 = this.FindComponent<UILabel>("02_Text_Explanation");
	}
	
	public override string content
	{
		set
		{
			if(Label_Explain!=null && !Label_Explain.text.Equals(value))
			{
				Label_Explain.text = value;
			}
		}
	}
	
	public override void close ()
	{
		NowPage.State = "none";
		gm.HidePopUp(true, null);
	}
	
	private void Ok()
	{
		gm.URL(Util.Post("do", "party", "cmd", Util.StringBuild("unlock:",SlotNum.ToString()), "request", "psL:crystal"));
		gm.HidePopUp(true,null);
		
	}
	
	public override void success_Recv_Data ()
	{
		iOS_InAppPurchase.GetInstance().td_Coin_Change("解锁佣兵栏位",int.Parse(TableData.select("pr","2601","value")));
	}
	
}
