/*
 * Fills a sell popup for a stacked item. willAppear reads the item number and stack reference from
 * PlayerPrefs, looks up the item fields in TableData, and writes the grade, prices, total sale
 * value, kind and any buff duration into the text meshes.
 */
using UnityEngine;


/* 가방 팝업창 매니저 */
public class PopItem_Normal_Sell : PopManager
{
	
	public GameObject m_Img_Item;
	public GameObject m_Text_Item_Name;
	public GameObject m_Text_Item_Grade;
	public GameObject m_Text_Item_BuyPrice;
	public GameObject m_Text_Item_SellPrice;
	public GameObject m_Text_Item_Kind;
	public GameObject m_Text_Item_Total_SellPrice;
	
	public tk2dSprite m_Item_Level;
	
	public string m_Text_SellSlotNumber;
	
	public tk2dButton m_Button_Sell;
	
	void Awake()
	{
		// The sell button and level sprite are found by child name, replacing any Inspector
		// values.
		m_Button_Sell = FindComponent<tk2dButton>("05_Button_Sell");
		m_Item_Level = Util.FindComponent<tk2dSprite>(this.gameObject, "10_Item_Level", false);
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	//* willAppear() : showAnimStart
	public override void willAppear()
	{
		// 획득한 아이템 고유번호
		int ItemNum = PlayerPrefs.GetInt("Call_Item_ByNum_INIT");

		int 	grade		= System.Int32.Parse ( TableData.select("item", ItemNum.ToString(), "grade") );
		string 	filename 	= TableData.select("item", ItemNum.ToString(), "filename");
		// The amount comes from a different PlayerPrefs key than the item number used for the
		// table lookups.
		int		item_amount = EventManager.Item_Amount( PlayerPrefs.GetInt("Call_Item_ByNum") );		//획득한 아이템 개수 확인
		string 	item_name   = TableData.select("item", ItemNum.ToString(), "name") + " ("+item_amount+"个)";
		ulong	item_price	= System.UInt64.Parse ( TableData.select("item", ItemNum.ToString(), "price") );
		ulong	item_sell_price = System.UInt64.Parse ( TableData.select("item", ItemNum.ToString(), "sell_price") );
		// Example: a sell price of 150 and 4 items give 600, shown as "600"; a total of 0 formats
		// as an empty string.
		ulong	Total_sell_price = item_sell_price * (ulong)item_amount;
		string item_TotalSellPrice = "总出售价格 : "+ string.Format("{0:###,###,###,###,###}", Total_sell_price )+ " 金币";
		string 	item_desc	= TableData.select("item", ItemNum.ToString(), "desc0");
		string 	text_grade	= "等级 : " + TableData.select("grade", grade.ToString(), "grade");
		string	item_BuyPrice	= "价格 : " + string.Format("{0:###,###,###,###,###}", item_price) + " 金币";
		string	item_SellPrice	= "每个 出售价格 : " + string.Format("{0:###,###,###,###,###}", item_sell_price) + " 金币";
		string	item_Kind	= "种类 : " + TableData.select("item", ItemNum.ToString(), "kind");
		
		// 버프 정보
		string Buff  = TableData.select("item" , ItemNum.ToString() , "skill_buff");
		string duration = TableData.select("skill_buff" , Buff.ToString() , "duration");
		string durationText = string.Empty;
		// When the buff lookup returns null, no duration text is added. "0" shows as instant;
		// other values are divided by 60 with integer division, so "150" gives "2 分".
		if(duration != null)
		{
			if(duration.Equals("0"))
			{
				durationText = "   持续时间 : 立即";
			}
			else
			{
				duration = (System.Int32.Parse(duration) / 60).ToString() + " 分";
				durationText = "   持续时间 : " + duration;
			}
		}
		
		
		EventManager.Change_2DTKIMG_ByName( m_Img_Item, filename );
		EventManager.Change_TextMesh_Grade( m_Text_Item_Name, item_name, grade);
		EventManager.Change_TextMesh_Grade( m_Text_Item_Grade, text_grade, grade );
		EventManager.Change_TextMesh( m_Text_Item_BuyPrice, item_BuyPrice );
		EventManager.Change_TextMesh( m_Text_Item_SellPrice, item_SellPrice );
		EventManager.Change_TextMesh( m_Text_Item_Kind, item_Kind + durationText );
		EventManager.Change_TextMesh( m_Text_Item_Total_SellPrice, item_TotalSellPrice );
        EventManager.Change_Item_Level(this.m_Item_Level, TableData.select("item", ItemNum.ToString(), "grade"), filename); 		/* 아이탬 레벨 표시 */
   }
}
