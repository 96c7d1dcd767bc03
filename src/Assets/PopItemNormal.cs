/*
 * Shows details for one held item. willAppear splits m_ItemNum into the table item number and the
 * stack count, reads name, grade, prices, kind and description from TableData, writes them to the
 * label objects, and then decides which buttons show. Move_ItemUse_Button,
 * SelectActive_Division_Button and SelectActive_UseButton run in that order; they move or toggle
 * buttons by item kind, stack size, the istate flag and whether the inventory page is up.
 * PopItemDivision forwards the number and count to the split popup.
 */
using UnityEngine;
using System.Xml.Serialization;

public class PopItemNormal : PopManager {

	/// <summary>
	/// Any value longer than one character makes the next willAppear put the use button at x=130
	/// and hide the split button. The value is then cleared, so it affects a single showing, unless
	/// the item is the kind SelectActive_Division_Button skips.
	/// </summary>
	public string	istate;	
	public GameObject  m_Img_Item;
	public GameObject  m_Text_Item_Name;
	public GameObject  m_Text_Item_Grade;
	public GameObject  m_Text_Item_BuyPrice;
	public GameObject  m_Text_Item_SellPrice;
	public GameObject  m_Text_Item_Kind;
	public GameObject  m_Text_Item_Desc;
	public tk2dButton  m_Button_Use_Possible;
	public tk2dSprite  m_Item_Level;
	public GameObject  m_Button_UseItem;
	public string 	   itemKind;
	public string      m_Text_UseItemSlotNumber;
	public GameObject  m_Button_Division_Posible;
	public GameObject  m_Button_Block_Division;
	private PageInventory pageInventory;
	public GameObject  m_Button_Confirm;
	

	public int 		m_ItemNum;
	private int		m_Item_Amount;
	private int		m_InitItemNumber;

	GameObject useItemButton;
	GameObject divisionButton;
	
	void Awake() {
		// Found by child name; SelectActive_Division_Button moves and toggles these two.
		useItemButton = this.FindComponent<GameObject>("04_Button_UseItem");
		divisionButton = this.FindComponent<GameObject>("05_Button_Division");
		
		
		// Replaces any inspector value with the child found by name.
		m_Button_Confirm = Util.FindComponent<GameObject>(gameObject, "03_Button_Confirm", false);
		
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
		//++ 아이템의 번호를 삭제하고 순수 번호만 m_InitItemNumber에 대입시킴.
		m_InitItemNumber = EventManager.Item_NumberCountDelete(m_ItemNum);
		//++ 아이템의 갯수를 m_Item_Amount에 대입시킴.
		m_Item_Amount = EventManager.Item_Amount(m_ItemNum);
		
		int o_grade = int.Parse(TableData.select("item", m_InitItemNumber.ToString(), "grade"));
		
		string o_filename = TableData.select("item", m_InitItemNumber.ToString(), "filename");
		
		string o_name = TableData.select("item", m_InitItemNumber.ToString(), "name") + " (" + m_Item_Amount + "个)";
		
		string o_desc = TableData.select("item", m_InitItemNumber.ToString(), "desc0");
		
		string o_grade_j = "等级 : " + TableData.select("grade", o_grade.ToString(), "grade");
		
		string o_price = "价格 : " + string.Format("{0:###,###,###,###,###}", ulong.Parse(TableData.select("item", m_InitItemNumber.ToString(), "price"))) + " 金币";//매입가격
		
		string o_sell_price = "出售价格 : " + string.Format("{0:###,###,###,###,###}", ulong.Parse(TableData.select("item", m_InitItemNumber.ToString(), "sell_price"))) + " 金币";//판매가격
		
		string o_skill_buff = TableData.select("item", m_InitItemNumber.ToString(), "skill_buff");
		
		string o_duration = TableData.select("skill_buff", o_skill_buff.ToString(), "duration");
		
		itemKind = TableData.select("item", m_InitItemNumber.ToString(), "kind");
		
		string m_Text_PotionDuration = string.Empty;
		
		// Only potions get a duration suffix. "0" reads as immediate; any other value is divided
		// by 60 with integer division, so 150 shows as 2 and 45 as 0.
		if(itemKind.Equals("药水"))
		{
			if(o_duration.Equals("0"))
			{
				m_Text_PotionDuration = "   持续时间 : 立即";
			}
			else
			{
				o_duration = (int.Parse(o_duration) / 60).ToString() + " 分";
				m_Text_PotionDuration = "   持续时间 : " + o_duration;
			}
		}
		else
		{
			m_Text_PotionDuration = string.Empty;
		}
		
		string o_kind = "种类 : " + itemKind + m_Text_PotionDuration;//종류
		
		
				
		EventManager.Change_2DTKIMG_ByName(m_Img_Item, o_filename);
		
		EventManager.Change_TextMesh_Grade(m_Text_Item_Name, o_name, o_grade);
		
		EventManager.Change_TextMesh_Grade(m_Text_Item_Grade, o_grade_j, o_grade);
		if(itemKind.Equals("宝箱"))//이벤트상자인경우에는 매입가격을 표시하지 않는다
		{
			EventManager.Change_TextMesh(m_Text_Item_BuyPrice, string.Empty);
		}
		else
		{
			EventManager.Change_TextMesh(m_Text_Item_BuyPrice, o_price);
		}
		EventManager.Change_TextMesh(m_Text_Item_SellPrice, o_sell_price);
		EventManager.Change_TextMesh(m_Text_Item_Kind, o_kind);
		EventManager.Change_TextMesh(m_Text_Item_Desc, o_desc, 25);
	
		EventManager.Change_Item_Level(m_Item_Level, TableData.select("item", m_InitItemNumber.ToString(), "grade"), o_filename);
		
		// The button layout is decided only after the labels, from itemKind and the stack count
		// gathered above.
		Move_ItemUse_Button(m_InitItemNumber, itemKind);
		
		SelectActive_Division_Button(m_Item_Amount);
		
		SelectActive_UseButton();
	}
	
	void SelectActive_Division_Button(int item_Amount)
	{		
		// A stack of one can't be split, so the blocked split button replaces the working one.
		if(item_Amount == 1)
		{
			m_Button_Block_Division.SetActiveRecursively(true);
			m_Button_Division_Posible.SetActiveRecursively(false);
		}
		else
		{
			m_Button_Block_Division.SetActiveRecursively(false);
			m_Button_Division_Posible.SetActiveRecursively(true);		
		}
		
		// Items of the kind tested here keep their button layout untouched, whatever istate holds.
		if(!itemKind.Equals("杂货")){
			if(istate.Length>1){
				Vector3 tempLocal = useItemButton.transform.localPosition;
				tempLocal.x=130;
				useItemButton.transform.localPosition=tempLocal;
				
				divisionButton.SetActive(false);
				
				// Clearing istate makes the next opening fall back to x=0 with the split button
				// shown.
				istate="";
			}
			else
			{
				Vector3 tempLocal = useItemButton.transform.localPosition;
				tempLocal.x=0;
				useItemButton.transform.localPosition=tempLocal;
				
				divisionButton.SetActive(true);
			}
		}
	}
	
	
	
	void Move_ItemUse_Button(int itemNum, string itemKinds)
	{
		// Resets the position first, so each showing starts from the origin whichever branch
		// follows.
		m_Button_UseItem.transform.localPosition = Vector3.zero;

		// The listed kinds keep the use button at the origin. Every other kind has it shifted to
		// x=1000, keeping y and z.
		if(itemKinds.Equals("药水")                     ||
			itemKinds.Equals("武器强化咒书")             || 
			itemKinds.Equals("防具强化咒书")             || 
			itemKinds.Equals("진의 주문서")              ||
			itemKinds.Equals("진의 무기 강화주문서")        ||
			itemKinds.Equals("진의 강력한 무기 강화주문서")   ||
			itemKinds.Equals("진의 강력한 무기 주문서")		||
			itemKinds.Equals("곤의 주문서")					||
			itemKinds.Equals("곤의 무기 강화주문서")			||
			itemKinds.Equals("곤의 방어구 강화주문서")		||
			itemKinds.Equals("곤의 강력한 방어구 강화주문서") ||
			itemKinds.Equals("곤의 강력한 방어구 주문서")		||
			itemKinds.Equals("宝箱"))
		{
			m_Button_UseItem.transform.localPosition = Vector3.zero;
		}
		else
		{
			m_Button_UseItem.transform.localPosition = new Vector3(1000, m_Button_UseItem.transform.localPosition.y, m_Button_UseItem.transform.localPosition.z);
		}
	}
	
	private void PopItemDivision()
	{
		PopItemDivision popup = (PopItemDivision)GMPop.Get("PopItemDivision");
		// The fields are set before ShowPopUp because PopItemDivision.willAppear builds its labels
		// and keypad limit from them. The table number is passed, not the encoded m_ItemNum.
		popup.m_itemNumber = m_InitItemNumber;
		popup.m_Item_Amount = m_Item_Amount;		
		
		gm.ShowPopUp("PopItemDivision", false, null);
	}
	
	private void SelectActive_UseButton()
	{
		try
		{
			// If nothing carries the PageInventory tag, GetComponent runs on null and throws. The
			// catch turns that, and any other failure, into a null page.
			pageInventory = GameObject.FindGameObjectWithTag("PageInventory").GetComponent<PageInventory>();
		}
		catch
		{
			pageInventory=null;
		}
		
		// The confirm button is swapped for the use button only when the inventory page exists and
		// is enabled; otherwise both stay as they were.
		if(pageInventory != null && pageInventory.enabled)
		{
			m_Button_Confirm.SetActiveRecursively(false);
			m_Button_Use_Possible.transform.gameObject.SetActiveRecursively(true);
		}

	}
}
