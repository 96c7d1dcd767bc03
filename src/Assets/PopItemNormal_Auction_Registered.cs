/*
 * Shows an item the player has registered at auction, with the action button that fits its auction
 * state. The caller must set m_ItemNum, AuctionAmount and AuctionSituation before willAppear. Item
 * details come from TableData, the count comes from AuctionAmount, and Set_UnderButton chooses
 * between cancel, gold recovery and item recovery. Each action handler asks PageAuction to send
 * its request and then closes the popup.
 */
using UnityEngine;
using System.Xml.Serialization;

public class PopItemNormal_Auction_Registered : PopManager {

	public GameObject  m_Img_Item;
	public GameObject  m_Text_Item_Name;
	public GameObject  m_Text_Item_Grade;
	public GameObject  m_Text_Item_BuyPrice;
	public GameObject  m_Text_Item_SellPrice;
	public GameObject  m_Text_Item_Kind;
	public GameObject  m_Text_Item_Desc;
	public tk2dSprite  m_Item_Level;
	public GameObject  m_Button_UseItem;
	public string 	   itemKind;
	public string      m_Text_UseItemSlotNumber;
	private PageInventory pageInventory;
	
	public int 		m_ItemNum;
	private int		m_Item_Amount;
	/// <summary>
	/// These four string fields are set only through the properties below by whoever opens the
	/// popup; no code in this class assigns them.
	/// </summary>
	private string 	m_ItemPrice;
	private string 	m_AuctionNumber;
	private string 	m_AuctionSituation;
	private string 	m_AuctionAmount;
	private int		m_InitItemNumber;
	private GameObject m_CancleEntollment;
	private GameObject m_GoldRecover;
	private GameObject m_ItemRecover;

	public string ItemPrice
	{
		get{	return m_ItemPrice;		}
		set{	m_ItemPrice = value;	}
	}
	public string AuctionNumber
	{
		get{	return m_AuctionNumber;		}
		set{	m_AuctionNumber = value;	}
	}
	public string AuctionSituation
	{
		get{	return m_AuctionSituation;		}
		set{	m_AuctionSituation = value;	}
	}
	public string AuctionAmount
	{
		get{	return m_AuctionAmount;		}
		set{	m_AuctionAmount = value;	}
	}

	void Awake() {
		
		// Child objects found by name; Set_UnderButton toggles these three.
		m_CancleEntollment = this.FindComponent<GameObject>("01_CancleEntollment");
		m_GoldRecover = this.FindComponent<GameObject>("03_GoldRecover");
		m_ItemRecover = this.FindComponent<GameObject>("04_ItemRecover");
		
		m_Item_Level = this.FindComponent<tk2dSprite>("09_Item_Level");
		
	}	
	
	public override void willAppear()
	{
		//++ 아이템의 번호를 삭제하고 순수 번호만 m_InitItemNumber에 대입시킴.
		m_InitItemNumber = EventManager.Item_NumberCountDelete(m_ItemNum);
		//++ 아이템의 갯수를 m_Item_Amount에 대입시킴.
		m_Item_Amount = int.Parse(AuctionAmount);
		
		int o_grade = int.Parse(TableData.select("item", m_InitItemNumber.ToString(), "grade"));
		
		string o_filename = TableData.select("item", m_InitItemNumber.ToString(), "filename");
		
		string o_name = TableData.select("item", m_InitItemNumber.ToString(), "name") + " (" + m_Item_Amount + "个)";
		
		string o_desc = TableData.select("item", m_InitItemNumber.ToString(), "desc0");
		
		string o_grade_j = "等级 : " + TableData.select("grade", o_grade.ToString(), "grade");
		
		string o_price = "价格 : " + string.Format("{0:###,###,###,###,###}", ulong.Parse(TableData.select("item", m_InitItemNumber.ToString(), "price"))) + " 金币";//매입가격
		
		string o_sell_price = "出售价格 : " + string.Format("{0:###,###,###,###,###}", ulong.Parse(TableData.select("item", m_InitItemNumber.ToString(), "sell_price"))) + " 金币";//판매가격
		
		itemKind = TableData.select("item", m_InitItemNumber.ToString(), "kind");
		
		string o_kind = "种类 : " + itemKind;//종류
					
		EventManager.Change_2DTKIMG_ByName(m_Img_Item, o_filename);
		
		EventManager.Change_TextMesh_Grade(m_Text_Item_Name, o_name, o_grade);
		
		EventManager.Change_TextMesh_Grade(m_Text_Item_Grade, o_grade_j, o_grade);
		
		EventManager.Change_TextMesh(m_Text_Item_BuyPrice, o_price);
		
		EventManager.Change_TextMesh(m_Text_Item_SellPrice, o_sell_price);
		
		EventManager.Change_TextMesh(m_Text_Item_Kind, o_kind);
		
		EventManager.Change_TextMesh(m_Text_Item_Desc, o_desc, 25);
	
		EventManager.Change_Item_Level(m_Item_Level, TableData.select("item", m_InitItemNumber.ToString(), "grade"), o_filename);

		Set_UnderButton();
	}
	
	void Set_UnderButton()
	{		
		// State "1" shows only cancel, "3" only gold recovery, and "4" or "5" only item recovery.
		// Any other value, such as "2", leaves all three as they were last set, and a null state
		// throws.
		if(AuctionSituation.Equals("1"))
		{
			m_CancleEntollment.SetActiveRecursively(true);
			m_GoldRecover.SetActiveRecursively(false);
			m_ItemRecover.SetActiveRecursively(false);
		}
		if(AuctionSituation.Equals("3"))
		{
			m_CancleEntollment.SetActiveRecursively(false);
			m_GoldRecover.SetActiveRecursively(true);
			m_ItemRecover.SetActiveRecursively(false);
		}
		if(AuctionSituation.Equals("4") || AuctionSituation.Equals("5"))
		{
			m_CancleEntollment.SetActiveRecursively(false);
			m_GoldRecover.SetActiveRecursively(false);
			m_ItemRecover.SetActiveRecursively(true);
		}
	}
	
	private void Recovery_AuctionItem()
	{
		// Recovery_AuctionItem and Recovert_Gold both call Request_Recevery_RegisteredAuctionItem
		// on the same page, then close the popup right after the call.
		PageAuction pageAuction = (PageAuction)GMPage.Get("PageAuction", true);
		pageAuction.Request_Recevery_RegisteredAuctionItem();
		close();
	}	
	
	private void Recovert_Gold()
	{
		PageAuction pageAuction = (PageAuction)GMPage.Get("PageAuction", true);
		pageAuction.Request_Recevery_RegisteredAuctionItem();
		close();
	}
	
	private void Request_CancleEnrollment()
	{
		//++ 유찰처리
		PageAuction pageAuction = (PageAuction)GMPage.Get("PageAuction", true);
		// The popup closes right after the request call, without waiting on any result.
		pageAuction.Request_CancleEnrollment();
		close();
	}
}
