using UnityEngine;


/* 가방 팝업창 매니저 */
public class PopItem_WeaponAmor : PopManager
{
	
	public GameObject m_Img_Item;
	public GameObject m_Text_Item_Name;
	public GameObject m_Text_Item_Grade;
	public GameObject m_Text_Item_BuyPrice;
	public GameObject m_Text_Item_NeedStr;
	public GameObject m_Text_Item_SellPrice;
	public GameObject m_Text_Item_Kind;
	public GameObject m_Text_Item_Desc;
	
	// 아이템 종류
	public string itemKind;
	
	/// <summary>
	/// Set from "Call_Item_ByNum_INIT" on every willAppear.
	/// </summary>
	int itemNum;
		
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	// willAppear() : showAnimStart
	public override void willAppear()
	{
		//현재 용사의 근력
		int heroStr = 1;
		
		// 획득한 아이템 고유번호
		itemNum = PlayerPrefs.GetInt("Call_Item_ByNum_INIT");

		// 생성된 팝업 창의 아이템 정보 세팅
		
		int grade = System.Int32.Parse ( TableData.select("item", itemNum.ToString(), "grade") );
		int needStr = System.Int32.Parse ( TableData.select("item", itemNum.ToString(), "req_str") );
		
		string filename 	= TableData.select("item", itemNum.ToString(), "filename");
		// The count is read under a different key from the item number above.
		int		item_amount = EventManager.Item_Amount( PlayerPrefs.GetInt("Call_Item_ByNum") );		//획득한 아이템 개수 확인
		string item_name   	= TableData.select("item", itemNum.ToString(), "name") + " ("+item_amount+"个)";
		
		string item_desc	= TableData.select("item", itemNum.ToString(), "desc0");
		
		string text_grade	= "品质 : " + TableData.select("grade", grade.ToString(), "grade");
		string itemPrice	= "价格 : " + string.Format("{0:###,###,###,###,###}", System.UInt64.Parse( TableData.select("item", itemNum.ToString(), "price")) ) + " 金币";
		string item_SellPrice	= "出售价格 : " + string.Format("{0:###,###,###,###,###}", System.UInt64.Parse( TableData.select("item", itemNum.ToString(), "sell_price")) ) + " 金币";
		itemKind = TableData.select("item", itemNum.ToString(), "kind");
		
		EventManager.Change_2DTKIMG_ByName( m_Img_Item, filename );
		EventManager.Change_TextMesh_Grade( m_Text_Item_Name, item_name, grade);
		EventManager.Change_TextMesh_Grade( m_Text_Item_Grade, text_grade, grade);
		EventManager.Change_TextMesh( m_Text_Item_BuyPrice, itemPrice );
		EventManager.Change_TextMesh( m_Text_Item_SellPrice, item_SellPrice );
		
		//아이템 종류
		EventManager.Change_TextMesh( m_Text_Item_Kind, "种类 : " + itemKind );
		EventManager.Change_TextMesh( m_Text_Item_Desc, item_desc, 25 );

		// 착용할 수 있는 레벨 안될 때 표시
		Display_NeedExpText(heroStr, needStr);
   }
	
	// 씌울 수 있느냐/없느냐
	// 착용할 수 있는 레벨 안될 때, 선택한 아이템의 착용 밸류보다 낮은 경우
	private void Display_NeedExpText(int heroStr, int itemNeedStr)
	{
		// The wearable text keeps the default color. Only the failing case turns red.
		if(heroStr>=itemNeedStr)
			EventManager.Change_TextMesh(m_Text_Item_NeedStr, "所需力量 : "+itemNeedStr.ToString()+" (可穿戴)");
		else
			EventManager.Change_TextMesh(m_Text_Item_NeedStr, "所需力量 : "+itemNeedStr.ToString()+" (无法穿戴)", Color.red );
	}
	

}
