/*
 * Shows a popup for a weapon or armor item registered at auction, filling text meshes from the
 * item table and comparing the item's 28 stat options against whatever item the hero has equipped
 * in the same slot. Awake must run first: it builds the option labels, finds the bottom buttons
 * and caches each option text's base position. willAppear then resolves the item number, fills the
 * header texts, sorts every option into add, increase, same, decrease or lost rows, sizes the
 * window and scroller, and picks the bottom button from AuctionSituation. Camera scrolling is
 * switched off in willAppear, on in appear, and off again on cancel and willDisappear.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopItem_Auction_Registered_WeaponArmor : PopManager
{
	public GameObject m_Img_Item;
	public GameObject m_Text_Item_Name;
	public GameObject m_Text_Item_Grade;
	public GameObject m_Text_Item_BuyPrice;
	public GameObject m_Text_Item_NeedStr;
	public GameObject m_Text_Item_SellPrice;
	public GameObject m_Text_Item_Kind;
	public GameObject m_Text_Item_Desc;
	/// <summary>
	/// Overwritten in Awake by a lookup of the child "10_Item_Level", so an Inspector assignment
	/// does not survive.
	/// </summary>
	public tk2dSprite m_Item_Level;
	
	PopWindowController	popWindowController;

	/// <summary>
	/// Raw option values, 28 per item in Create_ItemOptionList order; null when the item number is
	/// 0.
	/// </summary>
	List<string>		m_equip_ItemOption;
	List<string>		m_bagSelected_ItemOption;
	/// <summary>
	/// Labels aligned index by index with the option value lists, so entry i labels value i.
	/// </summary>
	List<string>		m_ItemOptionKindList;
	/// <summary>
	/// Result lists rebuilt by Creat_TextOptionLists on each appearance; the Default/Add and
	/// Default/Subtraction pairs are appended together, so equal indexes form one row.
	/// </summary>
	List<string>		m_AddOptionList;
	List<string>		m_IncreaseOptionList_Default;
	List<string>		m_IncreaseOptionList_Add;
	List<string>		m_NormalOptionList;
	List<string>		m_DecreaseOptionList_Default;
	List<string>		m_DecreaseOptionList_Subtraction;
	List<string>		m_DisapearOptionList;

	public string		itemKind;					//아이템의 종류
	/// <summary>
	/// Set by the caller before willAppear, then replaced there by the result of
	/// EventManager.Item_NumberCountDelete.
	/// </summary>
	public int			m_ItemNum;					//획득한 아이템 고유 번호
	private string		m_ItemPrice;
	private string		m_AuctionNumber;
	/// <summary>
	/// Auction state codes read by Set_UnderButton: "1", "3", "4" and "5" select a button.
	/// </summary>
	private string		m_AuctionSituation;
	private string		m_AuctionAmount;
	
    public string ItemPrice
    {
        get { return m_ItemPrice; }
		set { m_ItemPrice = value; }
    }
    public string AuctionNumber
    {
        get { return m_AuctionNumber; }
		set { m_AuctionNumber = value; }
    }
    public string AuctionSituation
    {
        get { return m_AuctionSituation; }
		set { m_AuctionSituation = value; }
    }
    public string AuctionAmount
    {
        get { return m_AuctionAmount; }
		set { m_AuctionAmount = value; }
    }
	
	/// <summary>
	/// 0 means no item in the matching slot, which makes every selected option an "add" row.
	/// </summary>
	int					m_equiped_ItemNumber;		//장착 슬롯에 있는 고유 번호
	string				optionGrade;
	
	/// <summary>
	/// An instance initializer may read optionTextMax, declared below, because static fields are
	/// initialized before any instance is built.
	/// </summary>
	string[] 			optionText = new string[optionTextMax];

	GameObject			m_CancleEntollment;
	GameObject			m_GoldRecover;
	GameObject			m_ItemRecover;
	
	Scroller			mScroller;					// 스크롤 컨트롤
	GameObject			Dumy_TouchArea;				// 스크롤 터치 Area. Dummy
	public CameraControl	Camera_Control; 		// 카메라 제어	
	GameObject			m_Dumy_Scroll_TouchArea;	// 스크롤 터치 Area
	float				mScrollheight;				// 스크롤 높이 
	
	GameObject [] 		m_Text_InfoList;			// 각 Button Object 에 대한 Gameobject
	/// <summary>
	/// Matches the 28 option columns, so each option index has one text object.
	/// </summary>
	private static int	optionTextMax = 28;			// 옵션 선택하는 창, 한페이지 에 최대 갯수 (갯수는 텍스트 메쉬의 수다. 최대 14줄, 한줄에 2개식 배치 = 28 개)
	
	/// <summary>
	/// Base positions are captured once in Awake, so the +12 shift in Set_PopWindowOption is always
	/// applied from the original and never adds up over repeated openings.
	/// </summary>
	Vector3 [] 			m_OptionListPotion;			// 옵션텍스트 에 대한 포지션값

	void Awake()
	{
		// 옵션텍스트 에 대한 오브젝트 선언
		m_Text_InfoList = new GameObject[ optionTextMax ];
		// Both arrays must exist before the loop at the end of Awake fills them.
		m_OptionListPotion = new Vector3[ optionTextMax ];
		
		// 하단 버튼 목록 가져오기
		m_CancleEntollment	= FindComponent<GameObject>("01_CancleEntollment");
		m_GoldRecover	= FindComponent<GameObject>("03_GoldRecover");
		m_ItemRecover	= FindComponent<GameObject>("04_ItemRecover");
		
		// 아이템 리스트 설정
		Create_ItemKindList();
		
		// 카메라 스크롤에 관한 변수들
        mScroller   = AddComponent<Scroller>("09_Text_InfoList");
        Dumy_TouchArea = FindComponent<GameObject>("97_Dumy_Scroll_TouchArea");
        m_Dumy_Scroll_TouchArea = AddComponent<GameObject>("97_Dumy_Scroll_TouchArea");
        Camera_Control = AddComponent<CameraControl>("07_Camera_Scroll");
		Camera_Control.gameObject.SetActiveRecursively(false);
		
		// 아이템 레벨 표시
        m_Item_Level = Util.FindComponent<tk2dSprite>(this.gameObject, "10_Item_Level", false);
		
		// 각 버튼에 대한 각각의 설정
		for(int i=0; i<optionTextMax; ++i)
		{
			// ToString("00") pads the index: i=0 gives "01_Text_Info" and i=27 gives
			// "28_Text_Info".
			m_Text_InfoList[i] = FindComponent<GameObject>( (i+1).ToString("00")+"_Text_Info" );
			m_OptionListPotion[i] = m_Text_InfoList[i].transform.localPosition;
		}
	}
	
	public override void willAppear()
	{
        // Every TableData lookup below uses this resolved number, so the conversion must come
        // first.
        m_ItemNum = EventManager.Item_NumberCountDelete( m_ItemNum );

		// 팝업 창에 대한 처리
		popWindowController =  GetComponent<PopWindowController>();

		// 현재 용사의 근력 추출
		int		heroStr			= Extraction_HeroStr();

		// 생성된 팝업 창의 아이템 정보 세팅
        int		grade			= System.Int32.Parse ( TableData.select("item", m_ItemNum.ToString(), "grade") );
        // Int32.Parse throws if the table field is missing or not an integer.
        int     needStr         = System.Int32.Parse ( TableData.select("item", m_ItemNum.ToString(), "req_str") );
        string 	filename 		= TableData.select("item", m_ItemNum.ToString(), "filename");
		// The amount is fixed at 1, so the name always ends in " (1个)".
		int		amount			= 1;
        string 	item_name   	= TableData.select("item", m_ItemNum.ToString(), "name") + " ("+amount+"个)";
        string 	item_desc		= TableData.select("item", m_ItemNum.ToString(), "desc0");
        string 	text_grade		= "等级 : " + TableData.select("grade", grade.ToString(), "grade");
		string	item_BuyPrice	= "价格 : " + ItemPrice + " 金币";
		// With the all-'#' custom format, 1234567 becomes "1,234,567" and a value of 0 becomes an
		// empty string.
		string	item_SellPrice	= "出售价格 : " + string.Format("{0:###,###,###,###,###}", System.UInt64.Parse( TableData.select("item", m_ItemNum.ToString(), "sell_price")) ) + " 金币";
				// itemKind has to be set before ItemNumber_EquipSlot, which chooses the equipment
				// slot from it.
				itemKind 		= TableData.select("item", m_ItemNum.ToString(), "kind");
		
		EventManager.Change_2DTKIMG_ByName( m_Img_Item, filename );
		EventManager.Change_TextMesh_Grade( m_Text_Item_Name, item_name, grade);
		EventManager.Change_TextMesh_Grade( m_Text_Item_Grade, text_grade, grade );
		EventManager.Change_TextMesh( m_Text_Item_BuyPrice, item_BuyPrice );
		EventManager.Change_TextMesh( m_Text_Item_SellPrice, item_SellPrice );
		
		//아이템 종류
		EventManager.Change_TextMesh( m_Text_Item_Kind, "种类 : " + itemKind );
		EventManager.Change_TextMesh( m_Text_Item_Desc, item_desc, 27 );
        EventManager.Change_Item_Level(this.m_Item_Level, TableData.select("item", m_ItemNum.ToString(), "grade"), filename ); 		/* 아이탬 레벨 표시 */
		
		// 착용할 수 있는 레벨 안될 때
		Display_NeedStrText(heroStr, needStr);

		//장착 슬롯에 있는 아이템 번호 추출
		m_equiped_ItemNumber = ItemNumber_EquipSlot();

		//팝업 옵션 선택 창 설정.
		Set_PopWindowOption();

		// 하단 버튼 처리 
		Set_UnderButton();

        // 스크롤에 관한 초기화
		Init_Camera_Scroll();
	
		// Scrolling stays off until appear, when the show animation is done.
		Camera_Control.Enable(false);

		// 스크롤 범위 설정
		mScroller.DimensionY = mScrollheight;
		
		// mScrollheight was set inside Set_PopWindowOption above; it is 0 when fewer than 7 rows
		// are shown.
		mScroller.Comit();
		mScroller.init();
		mScroller.enable = true;
	}
	public override void appear()
	{
		Camera_Control.Enable(true);
	}
	
	//카메라 스크롤에 관한 처리
    private void Init_Camera_Scroll()
    {
        // Runs only on the first appearance, because the field is cleared afterwards; the scroller
        // and camera keep the references assigned here.
        if (Dumy_TouchArea != null)
        {
            mScroller.touchArea = Dumy_TouchArea;
            mScroller.Delegate = this;
            Camera_Control.viewArea = Dumy_TouchArea;
            Destroy(Dumy_TouchArea);
            Dumy_TouchArea = null;
        }
    }
	
	// 장착하고 있는 아이템과 선택한 아이템의 옵션 테이블 적용후, 텍스트 메쉬, 배경 설정
	private void Set_PopWindowOption()
	{
		// 장착하고 있는 아이템 옵션 리스트
		m_equip_ItemOption = Create_ItemOptionList(m_equiped_ItemNumber);
		//가방에서 선택한 아이템 옵션 리스트
		m_bagSelected_ItemOption = Create_ItemOptionList(m_ItemNum);
		//팝업창에 장착할 선택한 아이템의 옵션에 대한 리스트 생성
		Creat_TextOptionLists();
		// Fixed vertical position of the popup window, whatever the row count.
		popWindowController.m_PopPositionY = -35.0f;

		// The two Default lists are not counted, because each of their entries shares a row with
		// an Add or Subtraction entry. Example: 2 add, 1 increase and 3 same rows give a count of
		// 6.
		float m_Option_Count = m_AddOptionList.Count+
							   m_IncreaseOptionList_Add.Count +
							   m_NormalOptionList.Count +
							   m_DecreaseOptionList_Subtraction.Count +
							   m_DisapearOptionList.Count;
		// 옵션 줄 수가 7 미만이면 스크롤 불필요. 배경 프레임 높이만 줄 수에 맞춰 늘린다.
		if(m_Option_Count < 7)
		{
			mScrollheight = 0;
			// Example: 6 rows make the frame 5 line lengths taller; 0 rows give minus one line
			// length.
			popWindowController.m_edit_LengthY = popWindowController.m_Line_Length*(m_Option_Count-1);
			
			// 텍스트 옵션들 프레임으로
			for(int i=0; i<optionTextMax; ++i)
			{
				// Shifts each text up 12 units from its cached base position while there is no
				// scrolling.
				m_Text_InfoList[i].transform.localPosition = new Vector3( m_OptionListPotion[i].x , m_OptionListPotion[i].y+12, m_OptionListPotion[i].z );
			}
		}
		else
		{
			// Example: 10 rows give a scroll height of 10*(m_Line_Length+9.3).
			mScrollheight = m_Option_Count*(popWindowController.m_Line_Length+9.3f);
			popWindowController.m_edit_LengthY = 1000; //텍스트 옵션이 많을 경우 그림 프레임은 고정이다
			
			// 텍스트 옵션들 스크롤링 처리
			for(int i=0; i<optionTextMax; ++i)
			{
				// Puts the texts back at their cached base positions for the scrolling layout.
				m_Text_InfoList[i].transform.localPosition = m_OptionListPotion[i];
			}
		}

		//팝 윈도우 리싸이징
		popWindowController.ReSize_BackGround();
		//텍스트메쉬 에 옵션 추가 적용
		Create_AddOption();
	}
	
	/// <summary>
	/// Writes the rows in a fixed group order (add, increase, same, decrease, lost), with
	/// totalIndex shared across groups as the running row index. Example: 2 add rows take rows 0-1
	/// and 1 increase row takes row 2. Unused rows up to maxObj are then hidden.
	/// </summary>
	private void Create_AddOption()
	{
		int totalIndex = 0;
		int CurrentItemOption = 0;
		
		// "추가" 옵션
		if(m_AddOptionList.Count>0)
		{
			foreach (string item_AddOption in m_AddOptionList) 
			{
				popWindowController.Set_OptionText(popWindowController.m_Left_OPtionTextMesh[totalIndex], popWindowController.m_Right_OPtionTextMesh[totalIndex], item_AddOption, string.Empty, "附加能力");
				totalIndex++;
			}
		}
		
		// "향상" 옵션
		if(m_IncreaseOptionList_Add.Count>0)
		{
			// Restarted so the first Add entry pairs with the first Default entry; the equipped
			// value goes on the left and "(+n)" on the right.
			CurrentItemOption = 0;
			foreach (string item_AddOption in m_IncreaseOptionList_Add) 
			{
				popWindowController.Set_OptionText(popWindowController.m_Left_OPtionTextMesh[totalIndex], popWindowController.m_Right_OPtionTextMesh[totalIndex], m_IncreaseOptionList_Default[CurrentItemOption], item_AddOption, "提升能力");
				totalIndex++;
				CurrentItemOption++;
			}			
		}
		
		// "동일" 옵션
		if(m_NormalOptionList.Count>0)
		{
			foreach (string item_NormalOption in m_NormalOptionList) 
			{
				popWindowController.Set_OptionText(popWindowController.m_Left_OPtionTextMesh[totalIndex], popWindowController.m_Right_OPtionTextMesh[totalIndex], item_NormalOption, string.Empty, "相同能力");
				totalIndex++;
			}			
		}
		
		// "감소" 옵션
		if(m_DecreaseOptionList_Subtraction.Count>0)
		{
			// Same pairing as the increase group: the equipped value goes on the left and "(-n)"
			// on the right.
			CurrentItemOption = 0;
			foreach (string item_SubOption in m_DecreaseOptionList_Subtraction) 
			{
				popWindowController.Set_OptionText(popWindowController.m_Left_OPtionTextMesh[totalIndex], popWindowController.m_Right_OPtionTextMesh[totalIndex], m_DecreaseOptionList_Default[CurrentItemOption], item_SubOption, "减少能力");
				totalIndex++;
				CurrentItemOption++;
			}			
		}
		
		// "사라짐" 옵션
		if(m_DisapearOptionList.Count>0)
		{
			foreach (string item_DisapearOption in m_DisapearOptionList) 
			{
				popWindowController.Set_OptionText(popWindowController.m_Left_OPtionTextMesh[totalIndex], popWindowController.m_Right_OPtionTextMesh[totalIndex], item_DisapearOption, string.Empty, "丢失能力");
				totalIndex++;
			}
		}

		// 최대 줄 갯수 만큼 화면에 뿌리고 난 다음부턴 그림과 텍스트메쉬 날림 꺼준다
		for(int i = totalIndex; i<popWindowController.maxObj; i++)
		{
			popWindowController.m_Text_Item_OptionInfo[i].SetActiveRecursively(false);
		}
	}
	
	// 옵션 텍스트에 표시할 정보 리스트 생성
	private void Creat_TextOptionLists()
	{
		m_AddOptionList = new List<string>(); 				// 아이템이 추가 되는 경우
		m_IncreaseOptionList_Default = new List<string>();	// 아이템이 향상 되는 경우(이전 아이템)
		m_IncreaseOptionList_Add = new List<string>();		// 아이템이 향상 되는 경우(추가된 옵션)
		m_NormalOptionList = new List<string>();			// 아이템의 능력치가 동일한 경우
		m_DecreaseOptionList_Default = new List<string>();	// 아이템의 능력치가 감소한 경우(이전 아이템)
		m_DecreaseOptionList_Subtraction = new List<string>();	// 아이템의 능력치가 감소한 경우(감소한 옵션)
		m_DisapearOptionList = new List<string>();			// 아이템의 능력치가 사라진 경우
		
		int i = 0;
		
		int CurrentOption = 0;
		
		string addOption = string.Empty;
		string subOption	 = string.Empty;
		
		// case 1. 장착하고 있는 아이템이 없는 경우
		if(m_equiped_ItemNumber == 0)
		{
			foreach(string item_option in m_bagSelected_ItemOption)
			{
				if(!item_option.Equals("0"))
				{
					addOption = m_ItemOptionKindList[i]+item_option+" ";
					m_AddOptionList.Add(addOption);
				}
				i++;
			}
		}
		// case 2 아이템을 사거나 펼치지 않은 경우, 장착하고 있는 아이템의 옵션 정보 표시
		else if(m_ItemNum == 0)
		{
			foreach(string item_option in m_equip_ItemOption)
			{
				if(!item_option.Equals("0"))
				{
					addOption = m_ItemOptionKindList[i]+item_option+" ";
					m_NormalOptionList.Add(addOption);
				}
				i++;
			}
		}
		else
		{
			// Compares each option pair. Example: equipped 10, selected 15 gives an increase row
			// "label10 " with "(+5)"; equipped 10, selected 4 gives "(-6)"; equipped 0, selected 7
			// gives an add row; equipped 7, selected 0 gives a lost row. Both 0, or a negative
			// value paired with 0, gives no row.
			foreach(string item_option in m_equip_ItemOption)
			{
				int equiped_Option = 0;
				int bagSelectedOption = 0;
				
				// 가방에서 선택한 아이템의 현재 옵션을 추출
				bagSelectedOption = System.Int32.Parse(m_bagSelected_ItemOption[i]);
				equiped_Option = System.Int32.Parse(item_option);

				// case : 상승한 옵션 표시
				if(equiped_Option == 0 && bagSelectedOption > 0)
				{
					CurrentOption = bagSelectedOption;
					addOption = m_ItemOptionKindList[i]+CurrentOption.ToString()+" ";
					m_AddOptionList.Add(addOption);
				}
				
				// case : 현재 아이템의 옵션을 표시
				else if(equiped_Option != 0 && bagSelectedOption != 0 && bagSelectedOption > equiped_Option)
				{
					CurrentOption = bagSelectedOption-equiped_Option;
					addOption = m_ItemOptionKindList[i]+item_option+" "+"";
					subOption 	  = "(+"+CurrentOption.ToString()+")";
					
					m_IncreaseOptionList_Default.Add(addOption);
					m_IncreaseOptionList_Add.Add(subOption);
				}
				
				// case : 가방 아이템이 현재 장착한 아이템의 옵션수치와 동일 할 경우
				else if(equiped_Option != 0 && bagSelectedOption != 0 && bagSelectedOption == equiped_Option)
				{
					CurrentOption = equiped_Option;
					// Unlike the other cases, the same-value row text has no trailing space.
					addOption = m_ItemOptionKindList[i]+item_option;
					m_NormalOptionList.Add(addOption);
				}
				
				// case : 표시하고 있는 옵션이 감소되었을 때.
				else if(equiped_Option != 0 && bagSelectedOption != 0 && bagSelectedOption < equiped_Option)
				{
					CurrentOption = equiped_Option-bagSelectedOption;
					addOption = m_ItemOptionKindList[i]+item_option+" ";
					subOption = "(-"+CurrentOption.ToString()+")";
					
					m_DecreaseOptionList_Subtraction.Add(subOption);
					m_DecreaseOptionList_Default.Add(addOption);
					
				}
				
				// case : 표시하고 있는 옵션이 사라졌을 때 (현재의 가방 아이템이 효과가 존재하지 아니 할 경우)
				else if(bagSelectedOption == 0 && equiped_Option>0)
				{
					CurrentOption = equiped_Option;
					addOption = m_ItemOptionKindList[i]+CurrentOption.ToString()+" ";
					m_DisapearOptionList.Add(addOption);
				}			
				
				i++;
			}
		}
	}
	
	// 아이템 고유번호로 옵션 정보 가져오기
	private List<string> Create_ItemOptionList(int itemNumber)
	{
		if(itemNumber == 0) return null;
		
		List<string> itemOption = new List<string>();

		// 잠재 옵션은 무시하고 표시!
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "attack"));
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "defence"));
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "hp"));
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "health"));
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "strength"));
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "intellect"));
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "command"));
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "charm"));
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "ice_attack"));
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "ice_defence"));
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "fire_attack"));
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "fire_defence"));
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "poison_attack"));
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "poison_defence"));
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "light_attack"));
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "light_defence"));
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "dark_attack"));
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "dark_defence"));
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "undead_attack"));		/* 不死系额外伤害 */
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "first_strike"));		/* 先攻 */
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "heal"));
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "heal_chance"));
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "sleep_per"));
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "freeze_per"));			/* 冻结 */
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "fear_per"));
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "curse_per"));
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "splash_chance"));
		itemOption.Add(TableData.select("item", itemNumber.ToString(), "resist_per"));
		
		return itemOption;
	}
	
	
	// 아이템의 옵션 찾기.
	private void Create_ItemKindList()
	{
		m_ItemOptionKindList = new List<string>();
		
		m_ItemOptionKindList.Add("攻击力 : ");
		m_ItemOptionKindList.Add("防御力 : ");
		m_ItemOptionKindList.Add("体力 : ");
		m_ItemOptionKindList.Add("体魄 : ");
		m_ItemOptionKindList.Add("力量 : ");
		m_ItemOptionKindList.Add("智力 : ");
		m_ItemOptionKindList.Add("统率 : ");
		m_ItemOptionKindList.Add("魅力 : ");
		m_ItemOptionKindList.Add("冰属性伤害 : ");
		m_ItemOptionKindList.Add("冰属性抗性 : ");
		m_ItemOptionKindList.Add("火属性伤害 : ");
		m_ItemOptionKindList.Add("火属性抗性 : ");
		m_ItemOptionKindList.Add("毒属性伤害 : ");
		m_ItemOptionKindList.Add("毒属性抗性 : ");
		m_ItemOptionKindList.Add("光属性伤害 : ");
		m_ItemOptionKindList.Add("光属性抗性 : ");
		m_ItemOptionKindList.Add("暗属性伤害 : ");
		m_ItemOptionKindList.Add("暗属性抗性 : ");
		m_ItemOptionKindList.Add("额外亡灵伤害 : ");
		m_ItemOptionKindList.Add("퍼스트 스트라이크 : ");
		m_ItemOptionKindList.Add("治愈能力 : ");
		m_ItemOptionKindList.Add("治疗发生 : ");
		m_ItemOptionKindList.Add("沉睡 : ");
		m_ItemOptionKindList.Add("冻结 : ");
		m_ItemOptionKindList.Add("恐惧 : ");
		m_ItemOptionKindList.Add("诅咒 : ");
		m_ItemOptionKindList.Add("全体攻击力 : ");
		m_ItemOptionKindList.Add("状态异常抗性 : ");
	}
	
	//장착슬롯의 인덱스 번호의 아이템 고유 번호 반환
	private int ItemNumber_EquipSlot()
	{
		int equipedNumber = 0;
		
		if(itemKind.Equals("匕首") || itemKind.Equals("长剑") || itemKind.Equals("双手剑")) 
		{
			if(HeroData.select("select_inven_slot", false).Equals("0")) 		
				equipedNumber = System.Int32.Parse( HeroData.select("weapon/0", false) ) ;
			else if(HeroData.select("select_inven_slot", false).Equals("1")) 	
				equipedNumber = System.Int32.Parse( HeroData.select("weapon/1", false) ) ;
		}
		else if(itemKind.Equals("头盔"))
		{
			if(HeroData.select("select_inven_slot", false).Equals("0")) 		
				equipedNumber = System.Int32.Parse( HeroData.select("helmet/0", false) ) ;
			else if(HeroData.select("select_inven_slot", false).Equals("1")) 	
				equipedNumber = System.Int32.Parse( HeroData.select("helmet/1", false) ) ;
		}
		else if(itemKind.Equals("手套"))
		{
			if(HeroData.select("select_inven_slot", false).Equals("0")) 		
				equipedNumber = System.Int32.Parse( HeroData.select("gloves/0", false) ) ;
			else if(HeroData.select("select_inven_slot", false).Equals("1")) 	
				equipedNumber = System.Int32.Parse( HeroData.select("gloves/1", false) ) ;
		}
		else if(itemKind.Equals("铠甲"))
		{
			if(HeroData.select("select_inven_slot", false).Equals("0")) 		
				equipedNumber = System.Int32.Parse( HeroData.select("armor/0", false) ) ;
			else if(HeroData.select("select_inven_slot", false).Equals("1")) 	
				equipedNumber = System.Int32.Parse( HeroData.select("armor/1", false) ) ;
		}
		else if(itemKind.Equals("长靴"))
		{
			if(HeroData.select("select_inven_slot", false).Equals("0")) 		
				equipedNumber = System.Int32.Parse( HeroData.select("boots/0", false) ) ;
			else if(HeroData.select("select_inven_slot", false).Equals("1")) 	
				equipedNumber = System.Int32.Parse( HeroData.select("boots/1", false) ) ;
		}
		else if(itemKind.Equals("披风"))
		{
			if(HeroData.select("select_inven_slot", false).Equals("0")) 		
				equipedNumber = System.Int32.Parse( HeroData.select("cloak/0", false) ) ;
			else if(HeroData.select("select_inven_slot", false).Equals("1")) 	
				equipedNumber = System.Int32.Parse( HeroData.select("cloak/1", false) ) ;
		}
		else if(itemKind.Equals("盾牌"))
		{
			if(HeroData.select("select_inven_slot", false).Equals("0")) 		
				equipedNumber = System.Int32.Parse( HeroData.select("shield/0", false) ) ;
			else if(HeroData.select("select_inven_slot", false).Equals("1")) 	
				equipedNumber = System.Int32.Parse( HeroData.select("shield/1", false) ) ;
		}
		else if(itemKind.Equals("项链"))
		{
			if(HeroData.select("select_inven_slot", false).Equals("0")) 		
				equipedNumber = System.Int32.Parse( HeroData.select("necklace/0", false) ) ; 
			else if(HeroData.select("select_inven_slot", false).Equals("1")) 	
				equipedNumber = System.Int32.Parse( HeroData.select("necklace/1", false) ) ; 
		}
		else if(itemKind.Equals("戒指"))
		{
			if(HeroData.select("select_inven_slot", false).Equals("0")) 		
				equipedNumber = System.Int32.Parse( HeroData.select("ring/0", false) ) ;
			else if(HeroData.select("select_inven_slot", false).Equals("1")) 	
				equipedNumber = System.Int32.Parse( HeroData.select("ring/1", false) ) ; 
		}
		
		return equipedNumber;
	}
	
	// 현재 용사의 근력 추출.
	private int Extraction_HeroStr()
	{
        int     heroStr  = 0;
        if (HeroData.select("select_inven_slot", false).Equals("0"))
            heroStr = System.Int32.Parse(HeroData.select("strength/0", false));
        else if (HeroData.select("select_inven_slot", false).Equals("1"))
            heroStr = System.Int32.Parse(HeroData.select("strength/1", false));

		return heroStr;
	}
	
	// 씌울 수 있느냐/없느냐. 착용할 수 있는 레벨 안될 때, 선택한 아이템의 착용 밸류보다 낮은 경우
    private void Display_NeedStrText(int heroStr, int itemNeedStr)
    {
        if (heroStr >= itemNeedStr)
            EventManager.Change_TextMesh(m_Text_Item_NeedStr, "所需力量 : "+itemNeedStr.ToString()+" (可穿戴)", Color.green );
        else
            EventManager.Change_TextMesh(m_Text_Item_NeedStr, "所需力量 : "+itemNeedStr.ToString()+" (无法穿戴)", Color.red );
    }
	
	//하단 버튼 처리
	private void Set_UnderButton()
	{
		//취소
		if(AuctionSituation.Equals("1"))
		{
			m_CancleEntollment.SetActiveRecursively(true);
			m_GoldRecover.SetActiveRecursively(false);
			m_ItemRecover.SetActiveRecursively(false);
		}
		//낙찰
		if(AuctionSituation.Equals("3"))
		{
			m_CancleEntollment.SetActiveRecursively(false);
			m_GoldRecover.SetActiveRecursively(true);
			m_ItemRecover.SetActiveRecursively(false);
		}
		//유찰, 경매장에서 입찰자 없이 정해놓은 경매만료 시간이 되어 경매가 강제종료됨
		if(AuctionSituation.Equals("4") || AuctionSituation.Equals("5"))
		{
			m_CancleEntollment.SetActiveRecursively(false);
			m_GoldRecover.SetActiveRecursively(false);
			m_ItemRecover.SetActiveRecursively(true);
		}
		
	}
	
	// 아이템 회수
	private void Recovery_AuctionItem()
	{
		// Each of these handlers fetches the auction page, sends its request and then closes this
		// popup.
		PageAuction pageAuction = (PageAuction)GMPage.Get("PageAuction", true);
		pageAuction.Request_Recevery_RegisteredAuctionItem();
		close();
	}
	// 골드 회수
	private void Recovert_Gold()
	{
			PageAuction pageAuction = (PageAuction)GMPage.Get("PageAuction", true);
			pageAuction.Request_Recevery_RegisteredAuctionItem();
			close();
	}
	//물품 등록 취소
	private void Request_CancleEnrollment()
	{
		PageAuction pageAuction = (PageAuction)GMPage.Get("PageAuction", true);
		pageAuction.Request_CancleEnrollment();
		close();
	}
	
	public override void cancel()
	{
		// Scrolling is stopped before the base cancel runs.
		Camera_Control.Enable(false);
		base.cancel();
	}
	
	public override void willDisappear()
	{
		// The camera object is deactivated, as in Awake, until the popup is shown again.
		Camera_Control.gameObject.SetActiveRecursively(false);
	}
	

}
