/*
 * Shows an auction item's details for purchase. The caller sets ItemNum, ItemAmount and
 * ItemPorice, and willAppear fills the labels, pairing the given price with the table's per-unit
 * sell price and a total sell price for the whole amount.
 */
using UnityEngine;
using System.Xml.Serialization;

public class PopItem_Auction_Buy : PopManager {

	private GameObject 	m_Img_Item;

	private GameObject 	m_Text_Item_Name;
	private GameObject 	m_Text_Item_Grade;
	
	private GameObject  m_Text_Item_BuyPrice;
	private GameObject  m_Text_Item_SellPrice;
	
	
	private GameObject  m_Text_Item_Kind;
	private GameObject  m_Text_Item_Total_SellPrice;
	
	private tk2dTextMesh  m_Text_Item_Desc;
	public tk2dSprite  m_Item_Level;
	
	public tk2dButton  m_Button_Sell;
	
	
	/// <summary>
	/// ItemNum is used directly as the TableData key; unlike PopItemNormal, no count part is
	/// stripped.
	/// </summary>
	private	int			m_ItemNum;
	private int			m_ItemAmount;
	/// <summary>
	/// Shown as the buy price in place of the table's price column.
	/// </summary>
	private ulong		m_ItemPorice;
	
	public int ItemNum
	{
		get{	return m_ItemNum;	}
		set{	m_ItemNum = value;	}
	}
	public int ItemAmount
	{
		get{	return m_ItemAmount;	}
		set{	m_ItemAmount = value;	}
	}
	public ulong ItemPorice
	{
		get{	return m_ItemPorice;	}
		set{	m_ItemPorice = value;	}
	}
	
	void Awake() {
		// Every display reference is looked up by child name on wake, so none needs inspector
		// wiring.
		m_Button_Sell = this.FindComponent<tk2dButton>("05_Button_Sell");
		
		m_Img_Item = this.FindComponent<GameObject>("02_Img_Item");
		
		m_Text_Item_Name = this.FindComponent<GameObject>("03_Text_Item_Name");
		m_Text_Item_Grade = this.FindComponent<GameObject>("04_Text_Item_Grade");
		
		m_Text_Item_BuyPrice = this.FindComponent<GameObject>("05_Text_Item_BuyPrice");
		m_Text_Item_SellPrice = this.FindComponent<GameObject>("06_Text_Item_SellPrice");
		
		m_Text_Item_Kind = this.FindComponent<GameObject>("07_Text_Item_Kind");
		m_Text_Item_Total_SellPrice = this.FindComponent<GameObject>("08_Text_Item_Total_SellPrice");
		
		
		m_Text_Item_Desc = this.FindComponent<tk2dTextMesh>("08_Text_Item_Desc");
		
		m_Item_Level = Util.FindComponent<tk2dSprite>(gameObject, "09_Item_Level", false);
	}	
	
	// Use this for initialization
	void Start () {	

	}
		
	// Update is called once per frame
	void Update () {
	
	}
	
	public override void willAppear()
	{

		int o_grade = int.Parse(TableData.select("item", ItemNum.ToString(), "grade"));
		
		string o_filename = TableData.select("item", ItemNum.ToString(), "filename");
		
		string o_name = TableData.select("item", ItemNum.ToString(), "name") + " (" + ItemAmount + "个)";

		ulong m_SellPrice = ulong.Parse(TableData.select("item", ItemNum.ToString(), "sell_price"));
		
		// The total is the table's unit sell price times ItemAmount. For example, 1500 × 3 = 4500
		// shows as "4,500", and an amount of 0 gives 0, which formats as an empty number.
		ulong m_Total_SellPrice = m_SellPrice * (ulong)ItemAmount;
		
		
		string o_total_sell_price = "总出售价格 : " + string.Format("{0:###,###,###,###,###}", m_Total_SellPrice) + " 金币";
		
		string o_desc = TableData.select("item", ItemNum.ToString(), "desc0");
		
		
		string o_grade_j = "等级 : " + TableData.select("grade", o_grade.ToString(), "grade");
		
		// The price comes from ItemPorice, not the table, so a caller that never sets it shows an
		// empty number because the field stays 0.
		string o_price = "价格 : " + string.Format("{0:###,###,###,###,###}", ItemPorice) + " 金币";//매입가격
		
		string o_sell_price = "单个出售价格 : " + string.Format("{0:###,###,###,###,###}", m_SellPrice) + " 金币";//판매가격
		
		string o_kind = "种类 : " + TableData.select("item", ItemNum.ToString(), "kind");//종류
		
				
		EventManager.Change_2DTKIMG_ByName(m_Img_Item, o_filename);
		
		EventManager.Change_TextMesh_Grade(m_Text_Item_Name, o_name, o_grade);
		
		EventManager.Change_TextMesh_Grade(m_Text_Item_Grade, o_grade_j, o_grade);
		
		EventManager.Change_TextMesh(m_Text_Item_BuyPrice, o_price);
		EventManager.Change_TextMesh(m_Text_Item_SellPrice, o_sell_price);

		EventManager.Change_TextMesh(m_Text_Item_Kind, o_kind);
		EventManager.Change_TextMesh(m_Text_Item_Total_SellPrice, o_total_sell_price);
		
		EventManager.Change_TextMesh(m_Text_Item_Desc, o_desc);
	
		// The grade is read again as the raw table string for the level sprite, along with the
		// image file name.
		EventManager.Change_Item_Level(m_Item_Level, TableData.select("item", ItemNum.ToString(), "grade"), o_filename);
	}
}
