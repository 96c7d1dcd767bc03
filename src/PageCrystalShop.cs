/*
 * Shows six crystal-priced shop slots (three skill buffs, two items and one sub-hero), all read
 * from the "pd_item" record in HeroData, where slot i uses entries i*3 to i*3+2. Awake wires the
 * image buttons to info popups and the price buttons to the purchase flow. A purchase runs from
 * price button to confirmation popup, to Crystal posting the "double:N" command, to
 * success_Recv_Data, which recognises the reply by ci being "BuyBuff" and reports the bought item.
 * The fields comand, itemtype, itemNum, itemName and Purchase_name carry the chosen slot between
 * those steps.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PageCrystalShop : PageManager
{
	private int itemNum;
	
	private const int ShopListCount = 6;

	private tk2dButton ShowList;
	
	private tk2dButton ShopButton;
	
	private string Purchase_name = string.Empty;
	
	private uint Item_Num = 1u;

	private readonly int buffItemCount = 3;
	
	private string comand = string.Empty;

	private string itemtype = string.Empty;

	private string itemName = string.Empty;

	private tk2dSprite[] ItemImage = new tk2dSprite[6];
	
	private tk2dSprite[] RoundImage = new tk2dSprite[6];
	
	private tk2dTextMesh[] ShopPrice = new tk2dTextMesh[6];
	
	private tk2dTextMesh[] SubheroExp = new tk2dTextMesh[2];

	private tk2dTextMesh[] CrystalText = new tk2dTextMesh[6];
	
	
	private void Awake()
	{
		// Image buttons 01 to 03 open the buff popup and 04 to 06 the item or sub-hero popup.
		// ShowList and ShopButton serve as loop temporaries and keep only the last button found.
		for(int i = 0; i < this.buffItemCount; i++)
		{
			this.ShowList = this.FindComponent<tk2dButton>(Util.StringBuild(new string[]{
				(i + 1).ToString("00"),
				"_ShopImage"
			}));
			this.ShowList.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(this.Button_BuffShow);
		}
		this.ShowList = this.FindComponent<tk2dButton>(Util.StringBuild(new string[]{
				"04_ShopImage"
			}));
		this.ShowList.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(this.Button_ItemShow);
		this.ShowList = this.FindComponent<tk2dButton>(Util.StringBuild(new string[]{
				"05_ShopImage"
			}));
		this.ShowList.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(this.Button_ItemShow);
		this.ShowList = this.FindComponent<tk2dButton>(Util.StringBuild(new string[]{
				"06_ShopImage"
			}));
		this.ShowList.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(this.Button_ItemShow);
		
		for(int i=0; i<ShopListCount; i++)
		{
			this.ShopButton = this.FindComponent<tk2dButton>(Util.StringBuild(new string[]{
				(i + 1).ToString("00"),
				"_Crystal_Price"
			}));
			this.ShopButton.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(this.Button_CrystalItem);
			
			this.CrystalText[i] = this.FindComponent<tk2dTextMesh>(Util.StringBuild(new string[]{
				(i + 1).ToString("00"),
				"_Crystal_Text"
			}));
		}	
		this.ShopPrice[0] = this.FindComponent<tk2dTextMesh>("01_Shop_Text_Price");
		this.ShopPrice[1] = this.FindComponent<tk2dTextMesh>("02_Shop_Text_Price");
		this.ShopPrice[2] = this.FindComponent<tk2dTextMesh>("03_Shop_Text_Price");
		this.ShopPrice[3] = this.FindComponent<tk2dTextMesh>("04_Shop_Text_Price");
		this.ShopPrice[4] = this.FindComponent<tk2dTextMesh>("05_Shop_Text_Price");
		this.ShopPrice[5] = this.FindComponent<tk2dTextMesh>("06_Shop_Text_Price");
		
		this.ItemImage[0] = this.FindComponent<tk2dSprite>("01_ShopImage");
		this.ItemImage[1] = this.FindComponent<tk2dSprite>("02_ShopImage");
		this.ItemImage[2] = this.FindComponent<tk2dSprite>("03_ShopImage");
		this.ItemImage[3] = this.FindComponent<tk2dSprite>("04_ShopImage");
		this.ItemImage[4] = this.FindComponent<tk2dSprite>("05_ShopImage");
		this.ItemImage[5] = this.FindComponent<tk2dSprite>("06_ShopImage");		
		
		this.SubheroExp[0] = this.FindComponent<tk2dTextMesh>("06_Level_Text");		
		this.SubheroExp[1] = this.FindComponent<tk2dTextMesh>("06_Subhero_Text");
		this.RoundImage[0] = this.FindComponent<tk2dSprite>("04_Round_Item");
		this.RoundImage[1] = this.FindComponent<tk2dSprite>("05_Round_Item");	
		ci = string.Empty;
	}
	
	/// <summary>
	/// Expects "pd_item" to hold at least 18 entries: slot i reads its id at i*3 and its price
	/// values at i*3+1 and i*3+2, so the sub-hero slot 5 reads entries 15 to 17.
	/// </summary>
	public void Set_CrystalShop()
	{
		List<string> list = HeroData.select_list("pd_item");
		string text = string.Empty;
		string text2 = string.Empty;
		for(int i = 0; i < ShopListCount; i++)
		{
			if(i<3)
			{
				text = TableData.select("skill_buff", list[i * 3], "filename");
				this.ItemImage[i].spriteId = this.ItemImage[i].GetSpriteIdByName(text);
			}
			
			// A non-negative third value is shown in green in place of the second. For slot 2 with
			// entries 7 = "50" and 8 = "30", the label reads "x 30" in green; with 8 = "-1" it
			// shows "x 50" and keeps its current colour.
			if(int.Parse(list[i * 3 + 2]) >= 0)
			{
				this.ShopPrice[i].text = "x " + list[i * 3 + 2];
				this.ShopPrice[i].color = new Color32(65, 255, 0, 255);
			}
			else
			{
				this.ShopPrice[i].text = "x " + list[3 * i + 1];
			}
			
			// Item slots 3 and 4 take their icon, grade label and grade colour from the item
			// table. An id with no filename falls back to a mana icon, empty text and a price of
			// zero.
			if(i == 3 || i == 4)
			{
				text = TableData.select("item", list[i * 3], "filename");
				if(!string.IsNullOrEmpty(text))
				{
					int num = TableData.select_int("item", list[i * 3], "grade");
					text2 = TableData.select("item", list[i * 3], "name");
					
					this.ItemImage[i].spriteId = this.ItemImage[i].GetSpriteIdByName(text);
					this.CrystalText[i].text = TableData.select("grade", num.ToString(), "grade") + "\n" + text2;
					this.CrystalText[i].color = EventManager.Color_Grade(num);
				}
				else
				{
					this.ItemImage[i].spriteId = this.ItemImage[i].GetSpriteIdByName("95_Item_Mana");
					this.CrystalText[i].text = string.Empty;
					this.ShopPrice[i].text = " x 0";
				}
			}
		}
		// The sub-hero slot shows name and level in its grade colour. With no table entry, its
		// image is made fully transparent and the price set to zero.
		text = TableData.select("subhero", list[15], "filename");
		if(!string.IsNullOrEmpty(text))
		{
			this.SubheroExp[0].text = TableData.select("subhero", list[15], "name");
			this.SubheroExp[1].text = "等级 : " + TableData.select("subhero", list[15], "level");
			Color color = EventManager.Color_Grade(TableData.select_int("subhero", list[15], "grade"));
			this.SubheroExp[0].color = color;
			this.SubheroExp[1].color = color;
			this.ItemImage[5].spriteId = this.ItemImage[5].GetSpriteIdByName(text);
		}
		else
		{
			this.SubheroExp[0].text = string.Empty;
			this.SubheroExp[1].text = string.Empty;
			this.ItemImage[5].color = new Color(1f, 1f, 1f, 0f);
			this.ShopPrice[5].text = " x 0";
		}
	}
	
	/// <summary>
	/// Maps the pressed buff image to the id stored at entry 0, 3 or 6, sets the matching command
	/// and opens the skill buff popup for that id.
	/// </summary>
	private void Button_BuffShow(tk2dButton Button)
	{
		SoundManager.Play("button_Touch");
		List<string> list = HeroData.select_list("pd_item");
		if(Button.name == "01_ShopImage")
		{
			this.Item_Num = uint.Parse(list[0]);
			this.comand = "double:1";
		}
		else if(Button.name == "02_ShopImage")
		{
			this.Item_Num = uint.Parse(list[3]);
			this.comand = "double:2";
		}
		else if(Button.name == "03_ShopImage")
		{
			this.Item_Num = uint.Parse(list[6]);
			this.comand = "double:3";
		}
		PopSkillBuff mPopSkill = GMPop.Get("PopSkillBuff") as PopSkillBuff;
		mPopSkill.m_SkillID = (int)Item_Num;
		this.gm.ShowPopUp("PopSkillBuff", false);
	}
	
	/// <summary>
	/// Opens the item popup for the id at entry 9 or 12, or the sub-hero popup for the id at entry
	/// 15, only when that id parses above zero. Every other case falls through to the not-for-sale
	/// alert.
	/// </summary>
	private void Button_ItemShow(tk2dButton Button)
	{
		List<string> list = HeroData.select_list("pd_item");
		SoundManager.Play("button_Touch");
		if(Button.name == "04_ShopImage")
		{
			string text = list[9];
			if(int.Parse(text) > 0)
			{
				PopItem_WeaponAmor_Default mPopItem_WeaponAmor_Default = GMPop.Get("PopItem_WeaponAmor_Default") as PopItem_WeaponAmor_Default;
				mPopItem_WeaponAmor_Default.m_ItemNum = int.Parse(text);
				
				GM.SharedManager.ShowPopUp("PopItem_WeaponAmor_Default", false);
				
				return;
			}
		}
		else if(Button.name == "05_ShopImage")
		{
			string text2 = list[12];
			if(int.Parse(text2) > 0)
			{
				PopItem_WeaponAmor_Default mPopItem_WeaponAmor_Default2 = GMPop.Get("PopItem_WeaponAmor_Default") as PopItem_WeaponAmor_Default;
				mPopItem_WeaponAmor_Default2.m_ItemNum = int.Parse(text2);
				
				GM.SharedManager.ShowPopUp("PopItem_WeaponAmor_Default", false);

				return;
			}
		}
		else if(Button.name == "06_ShopImage")
		{
			string text3 = list[15];
			if(int.Parse(text3) > 0)
			{
				PopNPCInfo mPopNPCInfo = GMPop.Get("PopNPCInfo") as PopNPCInfo;
				PopNPCInfo.SubHeroID = text3;
				
				GM.SharedManager.ShowPopUp("PopNPCInfo", false);
				
				return;
			}
		}
		GM.SharedManager.ShowAlert("抱歉，这不是出售中的商品");

	}
	
	/// <summary>
	/// Each price button sets the command "double:N", the table to look in and the slot index. For
	/// example, "05_Crystal_Price" gives itemNum 4 and looks up entry 12 in the item table. A slot
	/// whose id has no name in that table ends with the not-for-sale alert before any popup.
	/// </summary>
	private void Button_CrystalItem(tk2dButton Crystal)
	{
		this.itemtype = "skill_buff";
		string text = string.Empty;
		if(Crystal.name == "01_Crystal_Price")
		{
			this.comand = "double:1";
			this.itemName = "双Buff-1";
			this.itemNum = 0;
		}
		else if(Crystal.name == "02_Crystal_Price")
		{
			this.comand = "double:2";
			this.itemName = "双Buff-2";
			this.itemNum = 1;
		}
		else if(Crystal.name == "03_Crystal_Price")
		{
			this.comand = "double:3";
			this.itemName = "双Buff-3";
			this.itemNum = 2;
		}
		else if(Crystal.name == "04_Crystal_Price")
		{
			this.itemtype = "item";
			this.comand = "double:4";
			this.itemName = "双Buff-4";
			this.itemNum = 3;
		}
		else if(Crystal.name == "05_Crystal_Price")
		{
			this.comand = "double:5";
			this.itemtype = "item";
			this.itemName = "双Buff-5";
			this.itemNum = 4;
		}
		else if(Crystal.name == "06_Crystal_Price")
		{
			this.comand = "double:6";
			this.itemtype = "subhero";
			this.itemName = "双Buff-6";
			this.itemNum = 5;
		}
		
		SoundManager.Play("button_Touch");
		PopNormal mPopNormal = GMPop.Get("PopNormal") as PopNormal;
		List<string> list = HeroData.select_list("pd_item");
		string text2 = TableData.select(this.itemtype, list[this.itemNum * 3], "name");
		
		if(string.IsNullOrEmpty(text2))
		{
			GM.SharedManager.ShowAlert("抱歉，这不是出售中的商品");
			return; 
		}
		
		string text3 = TableData.select(itemtype, list[this.itemNum * 3], "grade");
		
		// Sub-heroes get a "+level " prefix before the name.
		if(this.itemtype == "subhero")
		{
			text = Util.SB(new string[] { "+", TableData.select(itemtype, list[this.itemNum * 3], "level"), " " });
		}
		string text4;
		// The grade picks the colour tag, and with no grade the default green tag is used; the
		// closing "[-]" ends the coloured span.
		if(!string.IsNullOrEmpty(text3))
		{
			text4 = Util.HexColor(EventManager.Color_Grade(int.Parse(text3)));
		}
		else
		{
			text4 = "[00ff00]";
		}
		this.Purchase_name = Util.SB(new string[]{
			text4,
			text,
			text2,
			"[-]"
		});
		mPopNormal.title = "确认支付";
		mPopNormal.content = Util.StringBuild(new string[]{
			"购买道具 : ",
			this.Purchase_name,
			"\n\n",
			"[-]确定购买?"
		});
		mPopNormal.confirm = "购买";
		// Confirm leads to Crystal_Popup, which sends the purchase; cancel only hides the popup
		// and shows an alert.
		mPopNormal.confirm_delegate = new Confirm_Delegate(this.Crystal_Popup);
		mPopNormal.cancel_delegate = new Cancel_Delegate(this.Crystal_Cancel);
		mPopNormal.SetGreenButton();
		
		this.gm.ShowPopUp("PopNormal", false);
		
	}
	
	/// <summary>
	/// Handles only replies tagged "BuyBuff". It clears the tag, hides the popup, plays the drink
	/// sound for slots 0 to 3 and calls StatusData.IsTryPostTrue for the inventory and party pages.
	/// It then reports the coin change using the second entry of the bought slot and unlocks the
	/// buttons.
	/// </summary>
	public override void success_Recv_Data()
	{
		if(ci.Equals("BuyBuff"))
		{
			ci = string.Empty;
		    gm.HidePopUp(false);
			
			if(itemNum < 4)
			{
				SoundManager.Play("poison_drink");
			}
			gm.ShowAlert(Util.SB(new string[]{"完成购买 : ", this.Purchase_name}));
			StatusData.IsTryPostTrue("PageInventory");
			StatusData.IsTryPostTrue("PagePartyManage");
			if(itemName != null)
			{
				iOS_InAppPurchase.GetInstance().td_Coin_Change(itemName,int.Parse(HeroData.select_list("pd_item")[1 + itemNum*3]));
			}
			itemName = null;
			gm.isLockAllButtons_0 = false;
		}
	}
	
	private void Crystal_Popup()
	{
		this.gm.HidePopUp(false);
		this.Crystal();
		// ci is set right after the request is issued; success_Recv_Data depends on it to
		// recognise the purchase reply.
		this.ci = "BuyBuff";
	}
	
	private void Crystal_Cancel()
	{
		this.gm.HidePopUp(false);
		GMPop.Get("PopAlert").content = "取消.";
		this.gm.ShowAlert();
	}
	
	private void Crystal()
	{
		// Buff purchases ask for the extra "mybfI" part along with "r2"; other slot types ask for
		// "r2" alone.
		string text = "r2";
		if(this.itemtype == "skill_buff")
		{
			text = "r2:mybfI";
		}
		base.gm.URL(Util.Post(new string[]{
			"do","inapp",
			"cmd",this.comand,
			"request",text
		}));
		text = string.Empty;
	}
}
