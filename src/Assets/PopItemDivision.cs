/*
 * Shows a popup for splitting a stack of items. willAppear fills the labels for the item in
 * m_itemNumber and m_Item_Amount. SummonKeyPad lets the player type a count into m_InputDate, and
 * Division_ItemAmount reads that text back and passes the count to whichever of the inventory,
 * shop or auction page is current. PopItemNormal sets both public fields before showing this
 * popup, so they must hold a plain table item number and the stack size before willAppear runs.
 */
using UnityEngine;
using System.Xml.Serialization;

public class PopItemDivision : PopManager {
	public GameObject  m_Img_Item;
	public GameObject  m_Text_Item_Name;
	public GameObject  m_Text_Item_Grade;
	public GameObject  m_Text_Item_BuyPrice;
	public GameObject  m_Text_Item_SellPrice;
	public GameObject  m_Text_Item_Kind;
	public tk2dTextMesh	m_InputDate;
	/// <summary>
	/// Created in Awake, so SummonKeyPad can use it without a null check.
	/// </summary>
	EpicKeyPadController epicKeyPadController;
	private PageInventory pageInventory;
	private PageShop pageShop;
	private PageAuction pageAuction;

	public int m_Item_Amount;
	public int m_itemNumber;
	
	void Awake() {
		epicKeyPadController = new EpicKeyPadController();
	}

	// Use this for initialization
	void Start () {	

	}
		
	// Update is called once per frame
	void Update () {
	
	}
	
	public override void willAppear()
	{		
		int o_grade = int.Parse(TableData.select("item", m_itemNumber.ToString(), "grade"));
		string o_filename = TableData.select("item", m_itemNumber.ToString(), "filename");
		string o_name = TableData.select("item", m_itemNumber.ToString(), "name") + " (" + m_Item_Amount + "个)";
		string o_desc = TableData.select("item", m_itemNumber.ToString(), "desc0");
		string o_grade_j = "等级 : " + TableData.select("grade", o_grade.ToString(), "grade");
		// The all-# custom format adds group separators, so 1234567 becomes "1,234,567", while a
		// price of 0 formats to an empty string.
		string o_price = "价格 : " + string.Format("{0:###,###,###,###,###}", ulong.Parse(TableData.select("item", m_itemNumber.ToString(), "price"))) + " 金币";//매입가격
		string o_sell_price = "出售价格 : " + string.Format("{0:###,###,###,###,###}", ulong.Parse(TableData.select("item", m_itemNumber.ToString(), "sell_price"))) + " 金币";//판매가격
		string o_kind = "种类 : " + TableData.select("item", m_itemNumber.ToString(), "kind");

		EventManager.Change_2DTKIMG_ByName(m_Img_Item, o_filename);
		EventManager.Change_TextMesh_Grade(m_Text_Item_Name, o_name, o_grade);
		EventManager.Change_TextMesh_Grade(m_Text_Item_Grade, o_grade_j, o_grade);
		EventManager.Change_TextMesh(m_Text_Item_BuyPrice, o_price);
		EventManager.Change_TextMesh(m_Text_Item_SellPrice, o_sell_price);
		EventManager.Change_TextMesh(m_Text_Item_Kind, o_kind);
		// Resets the input to the prompt text, which Division_ItemAmount later treats as no input.
		EventManager.Change_TextMesh(m_InputDate, "输入个数");
	}
	
	void SummonKeyPad() {
		epicKeyPadController.m_editInputData = m_InputDate;
		// The keypad gets the whole stack size as its maximum count.
		epicKeyPadController.m_MaxAmount = (ulong)m_Item_Amount;
		epicKeyPadController.CallKeyPad();
	}
	
	void Division_ItemAmount()
	{
		string m_databuff = m_InputDate.text;
		
		// The prompt text, the whole stack or zero leaves nothing to split off, so the popup just
		// closes. For example, with 5 items, typing 5 closes the popup and typing 2 passes 2 on.
		if(m_InputDate.text.Equals("输入个数") || m_databuff.Equals(m_Item_Amount.ToString()) || m_databuff.Equals("0"))
		{
			close();
		}
		else
		{
			Progress_SelectedPage_Division(int.Parse(m_databuff));
		}
	}
	
	private void Progress_SelectedPage_Division(int division_Amount)
	{
		// Unity appends "(Clone)" to instantiated objects, so both names are checked. If no page
		// matches, nothing is called and the popup stays open.
		if(NowPage.name.Equals("PageInventory") || NowPage.name.Equals("PageInventory(Clone)"))
		{
			pageInventory = (PageInventory)GMPage.Get("PageInventory", true);
			pageInventory.Division_ItemAmount(division_Amount);
		}
		if(NowPage.name.Equals("PageShop") || NowPage.name.Equals("PageShop(Clone)"))
		{
			pageShop = (PageShop)GMPage.Get("PageShop", true);
			pageShop.Division_ItemAmount(division_Amount);
		}
		if(NowPage.name.Equals("PageAuction") || NowPage.name.Equals("PageAuction(Clone)"))
		{
			pageAuction = (PageAuction)GMPage.Get("PageAuction", true);
			pageAuction.Division_ItemAmount(division_Amount);
		}
	}
}
