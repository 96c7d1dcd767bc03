/*
 * Shows one of the player's registered auction listings as a row: icon, grade, name, price, level
 * marker and state label. A caller sets the properties and then calls StartClass. StartClass
 * derives a table key from ItemNumber, looks up the name, grade and file, and fills the row,
 * tinting the icon and labeling the state by AuctionItemSituation. Tapping the row copies its
 * values into PageAuction and opens that page's registered-item popup.
 */
using System;
using UnityEngine;

public class Registered_AuctionItem : MonoBehaviour
{
	private int m_ItemNumber;

	private ulong m_ItemPrice;

	/// <summary>
	/// State code held as a string; StartClass calls Equals on it, so it must be set before
	/// StartClass. Codes "1", "3", "4" and "5" get a label.
	/// </summary>
	private string m_AuctionItemSituation;

	private string m_AuctionNumber;

	private string m_ItemAmount;

	private tk2dSprite m_Img_ItemIcon;

	private tk2dTextMesh m_Text_ItemGrade;

	private tk2dTextMesh m_Text_ItemName;

	private tk2dTextMesh m_Text_ItemCost;

	private tk2dTextMesh m_Text_Situation;

	public tk2dSprite m_Item_Level;

	/// <summary>
	/// Table key derived from ItemNumber by Item_NumberCountDelete. Every table lookup uses this
	/// key, while the raw ItemNumber is what goes to PageAuction on touch.
	/// </summary>
	private string m_InitializationItemNumber;

	public int ItemNumber
	{
		get
		{
			return this.m_ItemNumber;
		}
		set
		{
			this.m_ItemNumber = value;
		}
	}

	public ulong ItemPrice
	{
		get
		{
			return this.m_ItemPrice;
		}
		set
		{
			this.m_ItemPrice = value;
		}
	}

	public string AuctionItemSituation
	{
		get
		{
			return this.m_AuctionItemSituation;
		}
		set
		{
			this.m_AuctionItemSituation = value;
		}
	}

	public string AuctionNumber
	{
		get
		{
			return this.m_AuctionNumber;
		}
		set
		{
			this.m_AuctionNumber = value;
		}
	}

	public string ItemAmount
	{
		get
		{
			return this.m_ItemAmount;
		}
		set
		{
			this.m_ItemAmount = value;
		}
	}

	private void Awake()
	{
		this.m_Img_ItemIcon = Util.FindComponent<tk2dSprite>(base.gameObject, "01_Img_ItemIcon", false);
		this.m_Text_ItemGrade = Util.FindComponent<tk2dTextMesh>(base.gameObject, "02_Text_ItemGrade", false);
		this.m_Text_ItemName = Util.FindComponent<tk2dTextMesh>(base.gameObject, "03_Text_ItemName", false);
		this.m_Text_ItemCost = Util.FindComponent<tk2dTextMesh>(base.gameObject, "04_Text_ItemCost", false);
		this.m_Text_Situation = Util.FindComponent<tk2dTextMesh>(base.gameObject, "05_Text_Situation", false);
		this.m_Item_Level = Util.FindComponent<tk2dSprite>(base.gameObject, "06_Item_Level", false);
	}

	public void StartClass()
	{
		this.m_InitializationItemNumber = EventManager.Item_NumberCountDelete(this.ItemNumber).ToString();
		string itemName = TableData.select("item", this.m_InitializationItemNumber, "name");
		string numberKey = TableData.select("item", this.m_InitializationItemNumber, "grade");
		string gradeText = TableData.select("grade", numberKey, "grade");
		// Names longer than 9 characters are cut to 8 with CutTextAndAddDot.
		itemName = ((itemName.Length <= 9) ? itemName : EventManager.CutTextAndAddDot(itemName, 8));
		// The grade text and the name are both colored through Change_TextMesh_Grade using the
		// item's grade number.
		EventManager.Change_TextMesh_Grade(this.m_Text_ItemGrade, gradeText, int.Parse(numberKey));
		EventManager.Change_TextMesh_Grade(this.m_Text_ItemName, itemName, int.Parse(numberKey));
		EventManager.Change_TextMesh(this.m_Text_ItemCost, this.m_ItemPrice.ToString("###,###"));
		EventManager.Change_Item_Level(this.m_Item_Level, numberKey, TableData.select("item", this.m_InitializationItemNumber, "filename"));
		this.Set_AuctionIconImage();
		this.Set_AuctionSttuationText();
	}

	private void Set_AuctionIconImage()
	{
		string fileName = TableData.select("item", this.m_InitializationItemNumber, "filename");
		// Only state "1" keeps the icon in full white; every other state tints it gray.
		if (this.AuctionItemSituation.Equals("1"))
		{
			this.m_Img_ItemIcon.color = new Color(1f, 1f, 1f, 1f);
		}
		else
		{
			this.m_Img_ItemIcon.color = Color.gray;
		}
		EventManager.Change_2DTKIMG_ByName(this.m_Img_ItemIcon.gameObject, fileName);
	}

	private void Set_AuctionSttuationText()
	{
		// Each handled code sets its own label text. Code "4" uses plain gray, while the others
		// use Change_TextMesh_Grade with 2, 4 or 1. Any other code, such as "2", leaves the label
		// unchanged.
		if (this.AuctionItemSituation.Equals("1"))
		{
			EventManager.Change_TextMesh_Grade(this.m_Text_Situation, "出售中", 2);
		}
		if (this.AuctionItemSituation.Equals("3"))
		{
			EventManager.Change_TextMesh_Grade(this.m_Text_Situation, "出售完成", 4);
		}
		if (this.AuctionItemSituation.Equals("4"))
		{
			EventManager.Change_TextMesh(this.m_Text_Situation, "拍卖取消", Color.gray);
		}
		if (this.AuctionItemSituation.Equals("5"))
		{
			EventManager.Change_TextMesh_Grade(this.m_Text_Situation, "拍卖到期", 1);
		}
	}

	private void Touch_AuctionItem()
	{
		// Copies the raw item number, price, auction number, state and amount as strings into
		// PageAuction, then has it open the registered-item popup.
		PageAuction pageAuction = (PageAuction)GMPage.Get("PageAuction", true);
		pageAuction.SelecteRegisteredItemNumber = this.ItemNumber.ToString();
		pageAuction.SelecteRegisteredItemPrice = this.ItemPrice.ToString();
		pageAuction.SelecteRegisteredItemAuctionNumber = this.AuctionNumber;
		pageAuction.SelecteRegisteredItemSutiation = this.AuctionItemSituation;
		pageAuction.SelecteRegisteredItemAmount = this.ItemAmount;
		pageAuction.Pop_RegisteredAuctionItem();
	}
}
