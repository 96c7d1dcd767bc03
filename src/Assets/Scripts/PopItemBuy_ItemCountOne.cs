/*
 * Shows a buy popup for one item, read from the item table by m_ItemNum, and compares its 28 stat
 * options with the item of the same kind that the hero has equipped in the selected inventory
 * slot. Awake builds the option labels and caches the 28 info text objects with their start
 * positions. willAppear then fills the header texts and finds the equipped item number. It sorts
 * every option into added, increased, unchanged, decreased or lost lists, sizes the popup
 * background or the scroller by how many lines result, and writes the lines into
 * PopWindowController's text meshes in that group order. The buy button's deactive overlay is
 * shown when gold is below m_ItemPrice, and the scroll camera is enabled only in appear.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PopItemBuy_ItemCountOne : PopManager {

    public GameObject m_Img_Item;	
 	public GameObject m_Text_Item_Name;
 	public GameObject m_Text_Item_Grade;
 	public GameObject m_Text_Item_BuyPrice;
	public GameObject m_Text_Item_NeedStr;
 	public GameObject m_Text_Item_SellPrice;
 	public GameObject m_Text_Item_Kind;
	public GameObject m_Text_Item_Desc;
	public tk2dSprite m_Item_Level;

    public tk2dButton m_Button_ItemBuy;
	public tk2dTextMesh m_Text_BlockDivision_Name;

	private GameObject m_Button_ItemBuy_Deactive;
	private PopWindowController popWindowController;

	/// <summary>
	/// Option values of the equipped item in Create_ItemOptionList's column order, or null when the
	/// equipped item number is 0.
	/// </summary>
	private List<string> m_equip_ItemOption; //착용중 아이템
	private List<string> m_bagSelected_ItemOption; //가방중 선택 아이템
	/// <summary>
	/// Labels that line up index for index with the option value lists, so label i names value i.
	/// </summary>
	private List<string> m_ItemOptionKindList;
	private List<string> m_AddOptionList; //추가 리스트
	/// <summary>
	/// m_IncreaseOptionList_Default and m_IncreaseOptionList_Add are filled in pairs, the equipped
	/// value text and its "(+n)" difference, and Create_AddOption reads them by the same index, so
	/// both must keep the same length.
	/// </summary>
	private List<string> m_IncreaseOptionList_Default; //증가 디폴트 리스트
	private List<string> m_IncreaseOptionList_Add; //증가 더하기 리스트
	private List<string> m_NormalOptionList; //일반 리스트
	/// <summary>
	/// Filled in pairs like the increase lists: the equipped value text here and its "(-n)"
	/// difference in m_DecreaseOptionList_Subtraction, read by one shared index.
	/// </summary>
	private List<string> m_DecreaseOptionList_Default; //감소 디폴트 리스트 
	private List<string> m_DecreaseOptionList_Subtraction; //감소 빼기 리스트 
	private List<string> m_DisapearOptionList; //사라지는 리스트

	public string itemKind;
	public int m_ItemNum; //테이블 number
	public ulong m_ItemPrice;
	public int m_Item_Amount;
	
	private int m_equiped_ItemNumber;
	private string optionGrade;
	/// <summary>
	/// Number of option columns and of info text objects; it must match the 28 entries of both
	/// Create_ItemOptionList and Create_ItemKindList.
	/// </summary>
	private static int optionTextMax = 28;
	private string[] optionText = new string[optionTextMax];
	
	//스크롤링에 추가될 아이템
	private Scroller mScroller;
	private GameObject Dumy_TouchArea;
	public CameraControl Camera_Control;
	/// <summary>
	/// Scroll content height set by Set_PopWindowOption; it stays 0 when fewer than 7 option lines
	/// are shown.
	/// </summary>
	private float mScrollheight;
	private GameObject[] m_Text_InfoList;
	/// <summary>
	/// Start positions captured once in Awake, so each willAppear places the texts from the same
	/// base and the +12 shift never piles up over repeated openings.
	/// </summary>
	private Vector3[] m_OptionListPotion;

	/// <summary>
	/// Runs before willAppear: the label list and all cached objects must exist before the popup
	/// fills them. The scroll camera starts inactive.
	/// </summary>
	void Awake()
	{
		m_Text_InfoList = new GameObject[optionTextMax];
		m_OptionListPotion = new Vector3[optionTextMax];
		Create_ItemKindList();	
		
		//스크롤러
		mScroller= AddComponent<Scroller>("09_Text_InfoList");
		Dumy_TouchArea = FindComponent<GameObject>("97_Dumy_Scroll_TouchArea");

		//카메라 스크롤링
		Camera_Control = AddComponent<CameraControl>("07_Camera_Scroll");
		Camera_Control.gameObject.SetActiveRecursively(false);
		
		m_Button_ItemBuy = FindComponent<tk2dButton>("05_Button_ItemBuy");
		m_Text_BlockDivision_Name = FindComponent<tk2dTextMesh>("Text_BlockDivision_Name");
		m_Button_ItemBuy_Deactive = FindComponent<GameObject>("06_Button_ItemBuy_Deactive");
		m_Item_Level = Util.FindComponent<tk2dSprite>(gameObject,"10_Item_Level"); 
	

        for (int i = 0; i < optionTextMax; i++)
        {
			// (i + 1).ToString("00") pads to two digits, so i = 0 finds the object named with "01"
			// and i = 27 the one with "28"; each of the 28 must exist, since its position is read
			// at once.
			m_Text_InfoList[i] = FindComponent<GameObject>(Util.SB((i + 1).ToString("00"),"_Text_Info")); 
			m_OptionListPotion[i] =m_Text_InfoList[i].transform.localPosition;
		}
	}

	void Start()
	{
    }

	void Update(){
	}
	
	//타이틀을 보여주는 초기화
	public override void willAppear()
    {
		//컴포넌트 가져오기
		popWindowController = GetComponent<PopWindowController>();

		// Every value comes from the item table keyed by m_ItemNum, so m_ItemNum must be set
		// before the popup appears, and grade, req_str and sell_price must parse as numbers.
		int heroStr = Extraction_HeroStr();				 //영웅 STR을 Display하기 위한 변수
		int grade = int.Parse(TableData.select("item",m_ItemNum.ToString(),"grade")); //아이템의 Grade
		int reqStr = int.Parse(TableData.select("item",m_ItemNum.ToString(),"req_str")); 			//아이템의 Req_str
		string itemFileName = TableData.select("item",m_ItemNum.ToString(), "filename");
		string itemName = TableData.select("item",m_ItemNum.ToString(), "name") + " (" + m_Item_Amount + "个)" ;
		string itemDesc = TableData.select("item",m_ItemNum.ToString(), "desc0") ;
		string itemGrade = "等级 : " + TableData.select("grade",grade.ToString(), "grade");
		// The custom format only groups digits: 1234567 shows as 1,234,567, while a price of 0
		// shows no digits at all, since every digit is optional.
		string itemBuyPrice = "价格 : " + string.Format("{0:###,###,###,###,###}",m_ItemPrice) + " 金币";
		string itemSellPrice = "出售价格 : " + string.Format("{0:###,###,###,###,###}",ulong.Parse(TableData.select("item",m_ItemNum.ToString(), "sell_price"))) + " 金币";
		
		// Stored in the field rather than a local because ItemNumber_EquipSlot reads it below.
		itemKind = TableData.select("item",m_ItemNum.ToString(),"kind");

		EventManager.Change_2DTKIMG_ByName(m_Img_Item,itemFileName);						//아이템 썸네일 변경
		EventManager.Change_TextMesh_Grade(m_Text_Item_Name, itemName, grade);			//아이템 이름 변경
		EventManager.Change_TextMesh_Grade(m_Text_Item_Grade,itemGrade,grade);				//아이템 그레이드 변경
		EventManager.Change_TextMesh(m_Text_Item_BuyPrice,itemBuyPrice);				//아이템 구매 가격 변경
		EventManager.Change_TextMesh(m_Text_Item_SellPrice,itemSellPrice);				//아이템 판매 가격 변경
		EventManager.Change_TextMesh(m_Text_Item_Kind,"种类 : "+itemKind);						//아이템 종류 변경
		EventManager.Change_TextMesh(m_Text_Item_Desc,itemDesc,27);					//아이템 중앙부분 변경
		EventManager.Change_Item_Level(m_Item_Level, TableData.select("item",m_ItemNum.ToString(),"grade"), itemFileName);
		Display_NeedStrText(heroStr,reqStr);					//히어로창 Str, 요구 Str 출력

		// Must run after itemKind is set and before Set_PopWindowOption, which compares the shown
		// item against this number; 0 means nothing is equipped for this kind.
		m_equiped_ItemNumber = ItemNumber_EquipSlot();	//선택된 인벤창 번째에 장착되고 있는 아이템 번호

		//팝윈도우 옵션 처리
		Set_PopWindowOption();
		//구입버튼 처리
		Set_BuyButton();

		// Set_PopWindowOption has already set mScrollheight, which the scroller takes as its
		// height before Comit and init. The camera stays disabled until appear.
		Init_Camera_Scroll();
		Camera_Control.Enable(false);
		mScroller.DimensionY = mScrollheight;
		mScroller.Comit();
		mScroller.init();
		mScroller.enable = true;
	}

	public override void appear()
	{
		Camera_Control.Enable(true);
	}
	
	//스크롤링 초기화
	void Init_Camera_Scroll()
	{
		// The body runs only on the first call: the dummy touch area goes to the scroller and the
		// camera view, then it is destroyed and the reference cleared, so later calls skip it.
		if(Dumy_TouchArea != null)
		{
			mScroller.touchArea = Dumy_TouchArea;
			mScroller.Delegate = this;

			Camera_Control.viewArea=Dumy_TouchArea;
			Destroy(Dumy_TouchArea);
			Dumy_TouchArea = null;
		}
	}

	
	//구입버튼 처리
	void Set_BuyButton()
	{	
		// Gold is parsed as ulong and compared with m_ItemPrice; the deactive overlay is shown
		// only when the hero cannot afford the item, e.g. 500 gold against a price of 600.
		ulong m_herogold = ulong.Parse(HeroData.select("gold",false));

		if(m_herogold>=m_ItemPrice){
			
			m_Button_ItemBuy_Deactive.SetActiveRecursively(false);
		}else{
			m_Button_ItemBuy_Deactive.SetActiveRecursively(true);
		}
	}

	void Set_PopWindowOption()
	{
		// Builds value lists for the equipped and the shown item; Creat_TextOptionLists needs both
		// and fills the five display lists counted below.
		m_equip_ItemOption = Create_ItemOptionList(m_equiped_ItemNumber);
		m_bagSelected_ItemOption = Create_ItemOptionList(m_ItemNum);

		Creat_TextOptionLists(); //추가할 옵션리스트 구성
		popWindowController.m_PopPositionY = -35f;
		
		//추가할 옵션수
		float optionCount = m_AddOptionList.Count + m_IncreaseOptionList_Add.Count + m_NormalOptionList.Count + m_DecreaseOptionList_Subtraction.Count + m_DisapearOptionList.Count;
		
		// Fewer than 7 lines fit without scrolling: the background grows by m_Line_Length for each
		// line after the first, and the texts sit 12 above their base. Otherwise the scroll height
		// is count times (m_Line_Length + 9.3), e.g. 10 lines with an m_Line_Length of 20 give
		// 293, and the background length is set to 1000.
		if(optionCount<7){
			mScrollheight =0;
			popWindowController.m_edit_LengthY = (popWindowController.m_Line_Length) * (optionCount-1);
			
			for(int i =0; i < optionTextMax ; i ++)
	        {
				m_Text_InfoList[i].transform.localPosition = new Vector3(m_OptionListPotion[i].x,m_OptionListPotion[i].y + 12f ,m_OptionListPotion[i].z);
			}
		}else{
			mScrollheight = optionCount*(popWindowController.m_Line_Length+9.3f);
			popWindowController.m_edit_LengthY = 1000f;
			
			for(int i =0; i < optionTextMax ; i ++)
	        {
				m_Text_InfoList[i].transform.localPosition = new Vector3(m_OptionListPotion[i].x,m_OptionListPotion[i].y ,m_OptionListPotion[i].z);
			}
		}
		
		// The background is resized before the texts are filled; Create_AddOption then fills rows
		// from index 0 and hides the rest.
		popWindowController.ReSize_BackGround();
		Create_AddOption();
	}

	
	//값 대입
	void Create_AddOption()
	{
		// objNum is the running row index across all five groups, so the rows stack as added,
		// increased, same, decreased, lost. optionCount indexes the paired Default list inside
		// each group that has one.
		int objNum = 0;
		int optionCount =0;

        if (m_AddOptionList.Count > 0)
        {
            foreach (string option in m_AddOptionList)
            {
				popWindowController.Set_OptionText(popWindowController.m_Left_OPtionTextMesh[objNum],popWindowController.m_Right_OPtionTextMesh[objNum],option,string.Empty,"附加能力");
				objNum++;
            }
        }

		if(m_IncreaseOptionList_Add.Count > 0)
		{
			optionCount=0;
			foreach (string option in m_IncreaseOptionList_Add)
            {
				// The left text is the equipped value at the same index, and the right text is its
				// "(+n)" difference.
				popWindowController.Set_OptionText(popWindowController.m_Left_OPtionTextMesh[objNum],popWindowController.m_Right_OPtionTextMesh[objNum],m_IncreaseOptionList_Default[optionCount],option,"提升能力");
				objNum++;
				optionCount++;
            }
		}

        if (m_NormalOptionList.Count > 0)
        {
            foreach (string option in m_NormalOptionList)
            {
				popWindowController.Set_OptionText(popWindowController.m_Left_OPtionTextMesh[objNum],popWindowController.m_Right_OPtionTextMesh[objNum],option,string.Empty,"相同能力");
				objNum++;
            }
        }
		
		if(m_DecreaseOptionList_Subtraction.Count > 0)
		{

			optionCount=0;
			foreach (string option in m_DecreaseOptionList_Subtraction)
            {
				// The left text is the equipped value at the same index, and the right text is its
				// "(-n)" difference.
				popWindowController.Set_OptionText(popWindowController.m_Left_OPtionTextMesh[objNum],popWindowController.m_Right_OPtionTextMesh[objNum],m_DecreaseOptionList_Default[optionCount],option,"减少能力");
				objNum++;
				optionCount++;
            }
		}
		
        if (m_DisapearOptionList.Count > 0)
        {
            foreach (string option in m_DisapearOptionList)
            {
				popWindowController.Set_OptionText(popWindowController.m_Left_OPtionTextMesh[objNum],popWindowController.m_Right_OPtionTextMesh[objNum],option,string.Empty,"丢失能力");
				objNum++;
            }
        }
		
		//나머지 GameObejct는 비활성화
		for(int i=objNum;i<popWindowController.maxObj;i++)
        {
			// Hides every row from objNum up to maxObj, so no line from a previous item stays
			// visible; e.g. 4 filled rows leave rows 4 onward hidden.
			popWindowController.m_Text_Item_OptionInfo[i].SetActiveRecursively(false);
        }
	}

	//착용중인 아이템과 선택된 아이템비교 리스트 구성
	void Creat_TextOptionLists()
	{
		// All lists are recreated on each call, so lines from a previously shown item do not carry
		// over.
		m_AddOptionList = new List<string>();
		m_IncreaseOptionList_Default = new List<string>();
		m_IncreaseOptionList_Add = new List<string>();
		
		m_NormalOptionList = new List<string>();
		
		m_DecreaseOptionList_Default = new List<string>();
		m_DecreaseOptionList_Subtraction = new List<string>();
		
		m_DisapearOptionList = new List<string>();


		int optionCount=0;
		int itemStatData =0;
		string optionText = string.Empty;
		string countText = string.Empty;


		//=======================================
		//case by Event : 현재 착용 슬롯에 장비된 슬롯이 없을 경우
		//=======================================
		if(m_equiped_ItemNumber == 0)
		{

			// With nothing equipped, each nonzero option of the shown item is listed as added.
			// Zero values are skipped, but optionCount still advances so labels stay aligned with
			// their columns.
			foreach (string optionValue in m_bagSelected_ItemOption)
			{
				if(!optionValue.Equals("0"))
				{
					optionText = Util.StringBuild(m_ItemOptionKindList[optionCount],optionValue," ");
					m_AddOptionList.Add(optionText);
				}
				optionCount++;
			}
		}else if(m_ItemNum == 0){
			//=======================================
			//case by Event : 현재 장비 제거시
			//=======================================

			foreach (string optionValue in m_equip_ItemOption)
			{
				// With no shown item, every nonzero equipped option is listed as unchanged.
				if(!optionValue.Equals("0"))
				{
					optionText = Util.StringBuild(m_ItemOptionKindList[optionCount],optionValue," ");
					m_NormalOptionList.Add(optionText);
				}
				optionCount++;
			}
				
		}else{

			//=======================================
			//case by Event : 기존 착용중인 장비와 새로운 아이템과의 옵션 비교(CASE BY 옵션)
			//=======================================

			foreach(string optionValue in m_equip_ItemOption)
			{
				int equipedStat =0;
				int newStat =0;
			
				// Compares column by column; both lists hold 28 entries in the same order, and
				// every value must parse as int.
				newStat=int.Parse(m_bagSelected_ItemOption[optionCount]);
				equipedStat = int.Parse(optionValue);
			
				// A pair where both values are 0, or where a 0 equipped value meets a negative new
				// one, matches no branch and adds no line.
				if(equipedStat == 0 && newStat > 0)//기존 아이템 옵션 0, 비교대상 옵션 +값 : 추가
				{
					itemStatData = newStat;
					optionText = Util.StringBuild(m_ItemOptionKindList[optionCount], itemStatData.ToString()," ");
					m_AddOptionList.Add(optionText);

				}else if(equipedStat != 0 && newStat != 0 && newStat > equipedStat)//기존 아이템 옵션+값과 비교대상 옵션+ 값이 다를 경우 : 차이를 뺀값(증가)
				{
					// Example: equipped 10 and new 15 give the equipped label with 10, paired with
					// "(+5)".
					itemStatData = newStat - equipedStat;
					optionText = Util.StringBuild(m_ItemOptionKindList[optionCount],optionValue," ");
					countText = Util.StringBuild("(+",itemStatData.ToString(),")");
					m_IncreaseOptionList_Default.Add(optionText);
					m_IncreaseOptionList_Add.Add(countText);
				}else if(equipedStat != 0 && newStat != 0 && newStat == equipedStat)//기존 아이템 옵션+값과 비교대상 옵션+ 값이 같을 경우 : 변화없음
				{
					itemStatData = equipedStat;			
					optionText = Util.StringBuild(m_ItemOptionKindList[optionCount],optionValue);
					m_NormalOptionList.Add(optionText);
				}else if(equipedStat != 0 && newStat != 0 && newStat < equipedStat)//기존 아이템 옵션+값과 비교대상 옵션+ 값이 다를 경우 : 차이를 더한값(감소)
				{
					// Example: equipped 15 and new 10 give the equipped label with 15, paired with
					// "(-5)".
					itemStatData = equipedStat -newStat;
					optionText = Util.StringBuild(m_ItemOptionKindList[optionCount],optionValue," ");
					countText = Util.StringBuild("(-",itemStatData.ToString(),")");
					m_DecreaseOptionList_Subtraction.Add(countText);				
					m_DecreaseOptionList_Default.Add(optionText);				
				}else if(newStat ==0 && equipedStat > 0) //기존 아이템 옵션 +값, 비교대상 옵션 0: 사라짐
				{
					// A lost option shows the equipped value, e.g. 8 when the new item has 0.
					itemStatData = equipedStat;
					optionText = Util.StringBuild(m_ItemOptionKindList[optionCount], itemStatData.ToString()," ");
					m_DisapearOptionList.Add(optionText);
				}
				
                optionCount++;
        	}
		}
	}

	//아이템 번호로부터 string 리스트 구성(아이템 옵션값 추출값)
	List<string> Create_ItemOptionList(int itemNumber)
	{
			
		// Item number 0 means no item and yields null instead of a list.
		if(itemNumber==0){
			return null;
		}else{

			// The column order here is the index order of m_ItemOptionKindList; changing a column
			// needs the label list and optionTextMax kept in step.
			List<string> new_itemoptionlist = new List<string>();	
			
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "attack"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "defence"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "hp"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "health"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "strength"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "intellect"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "command"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "charm"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "ice_attack"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "ice_defence"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "fire_attack"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "fire_defence"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "poison_attack"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "poison_defence"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "light_attack"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "light_defence"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "dark_attack"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "dark_defence"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "undead_attack"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "first_strike"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "heal"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "heal_chance"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "sleep_per"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "freeze_per"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "fear_per"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "curse_per"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "splash_chance"));
			new_itemoptionlist.Add(TableData.select("item",itemNumber.ToString(), "resist_per"));
			
			
			return new_itemoptionlist;
		}
	}

	//옵션 종류 리스트 생성
	void Create_ItemKindList()
	{
		// 28 labels, one for each column that Create_ItemOptionList reads, in the same order.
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
			m_ItemOptionKindList.Add("全体攻击 : ");
			m_ItemOptionKindList.Add("状态异常抗性 : ");

	}
	
	//다른 종류의 무기 장착시 반환할 옵션 ( 슬롯의 기존 아이템번호 추출 => 비교분석 )
	int ItemNumber_EquipSlot()
	{
		// The item kind picks the hero data path, and select_inven_slot picks the suffix /0 or /1;
		// the three weapon kinds share one path. An unlisted kind or any other slot value leaves
		// 0, which Creat_TextOptionLists treats as nothing equipped.
		int itemNo = 0;
		
		if(itemKind.Equals("匕首")||itemKind.Equals("长剑")||itemKind.Equals("双手剑"))
		{
			if(HeroData.select("select_inven_slot",false).Equals("0"))
				itemNo = int.Parse(HeroData.select("weapon/0",false));
			else if(HeroData.select("select_inven_slot",false).Equals("1"))
				itemNo = int.Parse(HeroData.select("weapon/1",false));

		}else if(itemKind.Equals("头盔")){

			if(HeroData.select("select_inven_slot",false).Equals("0"))
				itemNo = int.Parse(HeroData.select("helmet/0",false));
			else if(HeroData.select("select_inven_slot",false).Equals("1"))
				itemNo = int.Parse(HeroData.select("helmet/1",false));
			
		}else if(itemKind.Equals("手套")){
			
			if(HeroData.select("select_inven_slot",false).Equals("0"))
				itemNo = int.Parse(HeroData.select("gloves/0",false));
			else if(HeroData.select("select_inven_slot",false).Equals("1"))
				itemNo = int.Parse(HeroData.select("gloves/1",false));

		}else if(itemKind.Equals("铠甲")){
		
			if(HeroData.select("select_inven_slot",false).Equals("0"))
				itemNo = int.Parse(HeroData.select("armor/0",false));
			else if(HeroData.select("select_inven_slot",false).Equals("1"))
				itemNo = int.Parse(HeroData.select("armor/1",false));

		}else if(itemKind.Equals("长靴")){

			if(HeroData.select("select_inven_slot",false).Equals("0"))
				itemNo = int.Parse(HeroData.select("boots/0",false));
			else if(HeroData.select("select_inven_slot",false).Equals("1"))
				itemNo = int.Parse(HeroData.select("boots/1",false));
			
		}else if(itemKind.Equals("披风")){
		
			if(HeroData.select("select_inven_slot",false).Equals("0"))
				itemNo = int.Parse(HeroData.select("cloak/0",false));
			else if(HeroData.select("select_inven_slot",false).Equals("1"))
				itemNo = int.Parse(HeroData.select("cloak/1",false));
			
		}else if(itemKind.Equals("盾牌")){
			
			if(HeroData.select("select_inven_slot",false).Equals("0"))
				itemNo = int.Parse(HeroData.select("shield/0",false));
			else if(HeroData.select("select_inven_slot",false).Equals("1"))
				itemNo = int.Parse(HeroData.select("shield/1",false));
				
		}else if(itemKind.Equals("项链")){
		
			if(HeroData.select("select_inven_slot",false).Equals("0"))
				itemNo = int.Parse(HeroData.select("necklace/0",false));
			else if(HeroData.select("select_inven_slot",false).Equals("1"))
				itemNo = int.Parse(HeroData.select("necklace/1",false));

		}else if(itemKind.Equals("戒指")){

			if(HeroData.select("select_inven_slot",false).Equals("0"))
				itemNo = int.Parse(HeroData.select("ring/0",false));
			else if(HeroData.select("select_inven_slot",false).Equals("1"))
				itemNo = int.Parse(HeroData.select("ring/1",false));

		}

		return itemNo;
	}

	//히어로 STR 추출
	int Extraction_HeroStr()
	{
		// Strength for the selected inventory slot; it stays 0 when the slot value is neither "0"
		// nor "1".
		int heroStr=0;

		if(HeroData.select("select_inven_slot",false).Equals("0"))
			heroStr = int.Parse(HeroData.select("strength/0",false));
		else if(HeroData.select("select_inven_slot",false).Equals("1"))
			heroStr = int.Parse(HeroData.select("strength/1",false));

		return heroStr;
	}

	//구입 영웅 STR과 아이템 STR 비교해서  출력
	void Display_NeedStrText(int heroStr, int itemNeedStr)
	{
		// Equal strength counts as enough: 12 against a requirement of 12 shows the green text.
		if(heroStr >= itemNeedStr)
		{
			EventManager.Change_TextMesh(m_Text_Item_NeedStr,"所需力量 : "+ itemNeedStr.ToString() +" (可穿戴)", Color.green);		
		}
		else
		{
			EventManager.Change_TextMesh(m_Text_Item_NeedStr,"所需力量 : "+ itemNeedStr.ToString() +" (无法穿戴)", Color.red);
		}
	}

	
	//스크롤러 비활성화
	public override void willDisappear()
	{
		// Deactivates the scroll camera's object, as Awake does, when the popup goes away.
		Camera_Control.gameObject.SetActiveRecursively(false);
	}
}
