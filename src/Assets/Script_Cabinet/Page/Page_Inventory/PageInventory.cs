/*
 * Runs an inventory page that shows one of two equipment sets, chosen by HeroData
 * "select_inven_slot" ("0" quest set, "1" lord set), beside three bags of item slots. Touches
 * arrive through tk2dButton down and up events on m_Select_Image. TouchDown_Icon raycasts to the
 * slot, loads that item's info and arms the drag, double-touch and long-press flags, which Update
 * polls every frame. Moving, using, equipping, enchanting, selling, splitting, buying a bag and
 * swapping tabs each post a request through gm.URL and first store the pending command in
 * severComunicationList. success_Recv_Data and err_Recv_Data then switch on that value to rebuild
 * the slot lists from HeroData and redraw. Slots are addressed to the server as strings such as
 * "s-1-3", built from the touched area and the zero-based slot index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Overrides the PageManager hooks willAppear, updatePage, Post_Before_Appear, success_Recv_Data,
/// err_Recv_Data and the two popup hooks. Most state lives in fields that a touch handler writes
/// and a later frame, coroutine or server callback reads, so the order in which those fields are
/// set matters throughout.
/// </summary>
public class PageInventory : PageManager
{
	// Public variables.
	// 빠른 더블터치 체크에 사용됨. 조절 가능. 
	private const float DOUBLETOUCH_TIME = 0.2f;

	// 인스펙터 필수 항목
	public GameObject[] m_Enchant_Associate_Object;

	// <Slot 이름>
	public GameObject m_Control_QuestSlot;
	/// <summary>
	/// Label objects for the quest and lord tab titles. Set_QuestOnly_Button and
	/// Set_LordOnly_Button colour the active tab's label yellow and the other grey.
	/// </summary>
	public GameObject m_Text_QustSlot;
	public GameObject m_Control_LordSlot;
	public GameObject m_Text_LordSlot;
	public GameObject m_Control_BagSlot_01;
	public GameObject m_Control_BagSlot_02;
	public GameObject m_Control_BagSlot_03;
	/// <summary>
	/// Two objects switched on together by ActiveBlcokWindow when sell mode starts, and off by
	/// InactiveBlcokWindow. Only indices 0 and 1 are used.
	/// </summary>
	public GameObject[] m_Control_SideBagButton_BlockWindow;

	/// <summary>
	/// Slot objects for the quest set, lord set and three bags. Awake copies their names into the
	/// matching name lists. TouchDown_Icon parses the first two characters of a slot name as a
	/// one-based slot number, so every slot name must begin with two digits, for example "05..."
	/// for index 4.
	/// </summary>
	public GameObject[] m_QusetSlot;
	public GameObject[] m_LordSlot;
	public GameObject[] m_BagSlot_01;
	public GameObject[] m_BagSlot_02;
	public GameObject[] m_BagSlot_03;
	/// <summary>
	/// One "plus" marker per bag, indices 0 to 2. Active_BagPlusImage shows them while a scroll is
	/// being applied and forces the markers of locked bags 2 and 3 off.
	/// </summary>
	public GameObject[] m_BagPlusImage;
	/// <summary>
	/// Every entry gets TouchDown_Icon and TouchUp_Icon attached in Start. Entries 18, 19 and 20
	/// are the bag tab highlights used by the Init_BagSelectSlot_Img methods. Objects named
	/// "BagIcon_Selected" are left on by Inactive_ItemSlot.
	/// </summary>
	public GameObject[] m_Select_Image;
	/// <summary>
	/// Overlay sprites laid out as one block per bag, then the quest set, then the lord set. With B
	/// slots per bag, bag 1 slot i uses index i, bag 2 uses B+i, bag 3 uses 2B+i, quest slot i uses
	/// 3B+i and lord slot i uses 3B+9+i. For example, with B = 6, lord slot 0 is overlay 27.
	/// </summary>
	public GameObject[] m_GoldCoin_Image;
	/// <summary>
	/// Parallel to m_GoldCoin_Image, one FadeSprite per overlay at the same index. It is created in
	/// Start by AttachScript_FadeSprite.
	/// </summary>
	private FadeSprite[] fadeSprite;

	// 하단 배낭 버튼 이미지
	public GameObject[] m_Image_Bag;

	// 하단 배낭 수량
	public GameObject[] m_Text_BagCount;

	// 하단 배낭 Rateted Object
	public GameObject[] m_Related_SellButton;

	// 드래그할 때 복사할 오브젝트
	public GameObject m_Item_CopyObject;

	// 현재 무기와 방어구의 종륲입니다.
	public string m_WeaponArmorOption;

	// 영웅 정보 함수 부분
	public GameObject[] m_HeroState_Viewer_TextList = new GameObject[10];
	/// <summary>
	/// Maps a slot object's name to the item number string in that slot, where "0" means empty.
	/// Update_InventoryData rebuilds each map from the slot name list and the item list of the same
	/// area. TouchDown_Icon and TouchEnd_ItemMove test ContainsKey to tell which area a touched
	/// slot belongs to.
	/// </summary>
	private Dictionary<string,string> questSlot_Dic = new Dictionary<string,string>();
	private Dictionary<string,string> lordSlot_Dic = new Dictionary<string, string>();
	private Dictionary<string,string> bag01Slot_Dic = new Dictionary<string, string>();
	private Dictionary<string,string> bag02Slot_Dic = new Dictionary<string, string>();
	private Dictionary<string,string> bag03Slot_Dic = new Dictionary<string, string>();

	// 사용아이템 
	private string m_Compare_TouchedSlot = string.Empty;
	/// <summary>
	/// The slot index of the last release seen by DoubleTouchCheck. Starting at -1 means the first
	/// release on any slot is only recorded and never counted as a double touch.
	/// </summary>
	private int m_TouchedSlotNumber = -1;
	
	/// <summary>
	/// Sized 20, 10 and 10, but Awake fills only the first 18, 9 and 9 entries, looked up by name.
	/// Init_Item_Level and CheckItemStrState index only those filled entries.
	/// </summary>
	public tk2dSprite[] m_Item_Level = new tk2dSprite[20];
	public tk2dSprite[] m_Wear_Item_Level = new tk2dSprite[10];
	public tk2dSprite[] m_Wear_Item_Str = new tk2dSprite[10];

	public int m_Division_ItemAmount;

	// Private variables.
	// 퀘스트 아이템 리스트
	private List<string> m_List_QuestItem;
	// 로드 중인 상태, 퀘스트 중인 상태에 따라 바뀜. 퀘스트 아이템 리스트와 로드 아이템 리스트는 서로 바뀜.
	private List<string> m_List_LordItem;
	// 인벤 아이템 1,2,3
	private List<string> m_List_Bag_01;
	private List<string> m_List_Bag_02;
	private List<string> m_List_Bag_03;
	// 인벤 아이템 슬롯이 개방 or 잠김으로 구분. 1이면 개방 0이면 잠김.
	private List<string> m_List_IsSlotOpen;
	// 무기 아이템 기본 무기 종류, 업데이트된 정보가 없다면 기본 값대로.
	private List<string> m_List_WeaponKind;
	// 방어구 아이템 기본 방어구 종류, 업데이트된 정보가 없다면 기본 값대로.
	private List<string> m_List_ArmorKind;
	// 슬롯 이름 Gameobject 리스트에서 List<string> 으로 변환
	private List<string> m_List_QuestSlot_NameList;
	private List<string> m_List_LordSlot_NameList;
	private List<string> m_List_BagSlot01_NameList;
	private List<string> m_List_BagSlot02_NameList;
	private List<string> m_List_BagSlot03_NameList;
	// 전과 후의 오브젝트 크기 비교
	private Vector3 button_IconScale;
	// 터치 시작 슬롯과 마지막 터치 슬롯 이름 비교.
	private string touchStart_SlotName;
	private string touchEnd_SlotName;
	// Botton GameObect
	private GameObject parentObject;
	// Touch Event - Sell 
	private bool isActiveSell;
	// 로드 혹은 퀘스트 탭
	private bool isLordTab;
	// 정보창을 계속 바꿀 것인가
	private bool isEdit_InfoView;
	// 터치 이동이 실행 가능?
	private bool isItemDrag_Possable;
	// 터치 이동이 실행 중?
	private bool isTouchMove;
	// 처음에만 이동을 체크하여 잘못된 이동을 방지함.
	private bool isFirstMove;
	// 답변을 받았다
	private bool isEndSeverCommunication;
	// 스몰창에서 정보가 변하지 않게 함
	private bool isIgnore_SetInfoViwer;
	// 사용아이템 체크
	private bool isPosibleDoubleTouch;
	private bool isPosiblePushTimeCheck;
	private bool isTouchUpBlock;
	// 터치 처음 위치와 마지막 위치 체크
	private Vector3 startPos;
	private Vector3 endPos;
	// 터치할 때 이동하게 하기
	private Vector3 targetPos;
	// 복사 오브젝트의 Z 축 위치 체크
	private float copyObject_PositionZ;
	// 객체 색깔 체크
	private GameObject m_hitGameObject;
	// 업로드 애니메이션 관련 ( 스프라이트 동작)
	private MeshRenderer tmpMR;
	/// <summary>
	/// Created in Start with one element per bag 1 slot. Only its Length is read, as the per-bag
	/// slot count B that offsets the overlay indices.
	/// </summary>
	private GameObject[] tmpGameObject;
	// 보유 슬롯의 갯수체크
	private List<string> tmpList;
	private MeshRenderer tmp_SlotMeshRender;
	// 원래 오브젝트 위치 체크
	private List<Vector3> m_SaveObject_LocalPosition;
	// 더블터치
	private float m_DoubleClickStart;
	// 텀 
	private float m_PushedItem_Time;
	// 강화 아이템
	private int m_EnchantNumber;
	// 레벨 업 창 이미지
	private string m_BuyBagCrystal;
	private string m_BuyBag;
	private UseItem_Kind useItem_Kind;
	/// <summary>
	/// touch_SlotLocation is the area used when building a server address, so it must be set before
	/// SeverLanguage_TouchSlotAndItem is called. The start and end values record where a touch or
	/// drag began and ended, and Init_Bag_ItemSlot uses them to pick the bag to show.
	/// </summary>
	private Touch_SlotLocation touch_SlotLocation;
	public Touch_SlotLocation start_Touch_SlotLocation;
	private Touch_SlotLocation end_Touch_SlotLocation;

	/// <summary>
	/// The command whose reply is awaited. Each request method sets it, and success_Recv_Data and
	/// err_Recv_Data branch on it.
	/// </summary>
	private SeverComunicationList severComunicationList;
	private Swap_QuestAndLordTab swap_QuestAndLordTab;
	private Pop_PurchaseWindow pop_PurchaseWindow;
	private PopAnnouncement_Small popAnnouncement_Small;
	private PopItem_Normal_Sell popItem_Normal_Sell;
	private PopItemNormal popItemNormal;
	private PopAnnouncement_noButton popAnnouncement_noButton;
	private PopTouchAllBlock popTouchAllBlock;
	private PopItemDivision popItemDivision;
	private int m_ItemGrade;
	private string m_ItemName;
	private string m_ItemKind;
	private string m_ItemFileName;
	private int m_ItemAmount;
	/// <summary>
	/// m_ItemNum_Init comes from PlayerPrefs "Call_Item_ByNum_INIT" and is the key for TableData
	/// lookups and the "demon" stat keys. m_ItemNum is the number handed to Save_ItemInfo and is
	/// used for the amount and for the popups.
	/// </summary>
	public int m_ItemNum_Init;
	private int m_ItemNum;
	private int m_SlotNumber;
	/// <summary>
	/// Server addresses of the touched item and of the move destination, in the form
	/// "&lt;e|s&gt;-&lt;area&gt;-&lt;slot&gt;". The start address is set at touch down. The end
	/// address is set at release or by the methods that pick an empty bag slot.
	/// </summary>
	private string m_SeverLanguage_StartItemInfo;
	private string m_SeverLanguage_EndtItemInfo;
	private string m_ItemName_Edit;
	private string m_ItemInventoryKind;
	/// <summary>
	/// Reset to false in willAppear and set to true when a move command touches an equipment
	/// address.
	/// </summary>
	private bool m_IsChangeEpuipItem;
	// =============================================================
	// Enum type variables.  - 명사로 표기합니다.ex) ThisIsExampl
	// Swap_QuestAndLordTab 
	private enum Swap_QuestAndLordTab
	{
		QuestTab = 0,
		LordTab,
	}

	// UseItem_Kind Skill 
	private enum UseItem_Kind
	{
		None = 0,
		Weapon_Scroll,
		Armor_Scroll,
		Portion,		
	}

	// SeverComunicationList 
	private enum SeverComunicationList
	{
		None = 0,
		// 1번째줄
		// 1. 1번칸 기본 장구류 아이템 정보 불러오기
		// 2. 2번칸 인벤토리 정보 불러오기  
		// 3. 퀘스트 아이템의 정보 불러오기 res.HEROQUEST()		
		TouchItem_WeaponAndAmor_QuestTab,		
		
		// 1. 2번칸 기본 장구류 아이템 정보 불러오기
		// 2. 2번칸 인벤토리 정보 불러오기  
		// 3. 로드 아이템의 정보 불러오기 res.HEROLORD()
		TouchItem_WeaponAndAmor_LordTab,

		// 1.Gloves_00 퀘스트탭이랑 로드탭이랑 전환하면 기본 인벤 정보 해당 슬롯이 활성화 함.
		// 2.Button_01 어떤 슬롯을 선택하면 기본 인벤 정보 해당 슬롯이 활성화 함.
		// 3.Plus_Button 슬롯 퀘스트탭에서 로드탭이랑 로드탭에서 퀘스트탭으로 전환하면 기본 정보 해당 슬롯이 활성화 함.
		// 4.1번 창고 방 바꾸면 기본 정보 1번 창고 보임.
		// 5.2번 창고 방 바꾸면 기본 정보 2번 창고 보임.
		// 6.3번 창고 방 바꾸면 기본 정보 3번 창고 보임.
		Command_Swap_QuestAndLordTab,

		// 아이템 옮기기 
		Command_Item_MovePosition,

		// 아이템 강화 
		Command_EnchantItem,
		// 아이템 강화 취소
		Command_EnchantCancle,
		// 아이템 사용
		Command_UseItem,
		// 아이템 장착
		Command_EquipItem,
		Command_DivisionItem,
		Command_BuyBag,
		Command_SellItem,
	}

	/// <summary>
	/// Slot01 to Slot06 are item slot areas: quest set, lord set and bags 1 to 3. Slot07 to Slot09
	/// are the three bag tab buttons. SeverLanguage_TouchLocation maps both groups to an address
	/// prefix.
	/// </summary>
	public enum Touch_SlotLocation
	{
		Slot01_Quest_Location = 0,
		Slot02_Lord_Location,
		Slot03_Item_Location,
		Slot04_Bag01_Location,
		Slot05_Bag02_Location,
		Slot06_Bag03_Location,
		Slot07_Bag01,
		Slot08_Bag02,
		Slot09_Bag03,
		Slot99_None, // 못 찾았을 때
	}
	
	/// <summary>
	/// Builds the lookup lists and finds the level and strength sprites before Start and willAppear
	/// run. All of those later index into what is created here.
	/// </summary>
	private void Awake() 
	{
		// 무기와 방어구의 종륲를 리스트로 저장함. 기본이 되는 무기와 방어구의 종륲를 보관함.
		m_List_WeaponKind = new List<string>();
		m_List_WeaponKind.Add("匕首");
		m_List_WeaponKind.Add("长剑");
		m_List_WeaponKind.Add("双手剑");
		
		m_List_ArmorKind = new List<string>();
		m_List_ArmorKind.Add("头盔");
		m_List_ArmorKind.Add("手套");
		m_List_ArmorKind.Add("铠甲");
		m_List_ArmorKind.Add("靴子");
		m_List_ArmorKind.Add("披风");
		m_List_ArmorKind.Add("盾牌");

		// 슬롯을 리스트로 변환하여 저장함.
		m_List_QuestSlot_NameList = new List<string>();
		m_List_LordSlot_NameList = new List<string>();
		m_List_BagSlot01_NameList = new List<string>();
		m_List_BagSlot02_NameList = new List<string>();
		m_List_BagSlot03_NameList = new List<string>();
		
		// Copies the inspector slot names into lists, in array order, which become the dictionary
		// keys each time Update_InventoryData runs.
		Convert_SlotName_FromGameObjectToList(m_QusetSlot, m_List_QuestSlot_NameList);
		Convert_SlotName_FromGameObjectToList(m_LordSlot, m_List_LordSlot_NameList);
		Convert_SlotName_FromGameObjectToList(m_BagSlot_01, m_List_BagSlot01_NameList);
		Convert_SlotName_FromGameObjectToList(m_BagSlot_02, m_List_BagSlot02_NameList);
		Convert_SlotName_FromGameObjectToList(m_BagSlot_03, m_List_BagSlot03_NameList);

		// Only the first two enchant-related objects are saved and moved, so the inspector array
		// needs at least those two.
		m_SaveObject_LocalPosition = new List<Vector3>();
		m_SaveObject_LocalPosition.Add(m_Enchant_Associate_Object[0].transform.localPosition);
		m_SaveObject_LocalPosition.Add(m_Enchant_Associate_Object[1].transform.localPosition);
		
		// Finds "01_Item_Level" through "18_Item_Level": ToString("00") pads the one-based index,
		// so loop index 0 gives "01". All of them are hidden until slots are drawn.
		for (int loop_Count = 0; loop_Count < 18; loop_Count++)
		{
			m_Item_Level[loop_Count] = FindComponent<tk2dSprite>((loop_Count + 1).ToString("00") + "_Item_Level");
			m_Item_Level[loop_Count].gameObject.SetActiveRecursively(false);
		}

		// The same naming scheme gives nine equipment level sprites and nine strength-lock
		// sprites, one per equipment slot.
		for (int loop_Count = 0; loop_Count < 9; loop_Count++)
		{
			m_Wear_Item_Level[loop_Count] = FindComponent<tk2dSprite>((loop_Count+1).ToString("00") + "_Wear_Item_Level");
			m_Wear_Item_Level[loop_Count].gameObject.SetActiveRecursively(false);
		}

		for (int loop_Count = 0; loop_Count < 9; loop_Count++)
		{
			m_Wear_Item_Str[loop_Count] = FindComponent<tk2dSprite>((loop_Count+1).ToString("00") + "_Wear_Item_Str");
			m_Wear_Item_Str[loop_Count].gameObject.SetActiveRecursively(false);
		}
	}

	// 처음 시작시 한번 실행
	private void Start()
	{
		// Fetches shared popups from GMPop by name and hides them, so later code can fill in their
		// text before showing them.
		popAnnouncement_Small = (PopAnnouncement_Small)GMPop.Get("PopAnnouncement_Small");
		popItemNormal = (PopItemNormal)GMPop.Get("PopItemNormal");
		popAnnouncement_noButton = (PopAnnouncement_noButton)GMPop.Get("PopAnnouncement_noButton");
		popTouchAllBlock = (PopTouchAllBlock)GMPop.Get("PopTouchAllBlock");
		
		// 활성 or 비활성 설정함.
		popAnnouncement_Small.transform.gameObject.SetActiveRecursively(false);
		popItemNormal.transform.gameObject.SetActiveRecursively(false);
		popAnnouncement_noButton.transform.gameObject.SetActiveRecursively(false);
		popTouchAllBlock.transform.gameObject.SetActiveRecursively(false);

		button_IconScale = new Vector3(1.2f, 1.2f, 0);
		// Sizes the array only to expose the per-bag slot count through Length. This assumes the
		// three bags have as many slots as bag 1.
		tmpGameObject = new GameObject[m_BagSlot_01.Length];
		// Subscribing touch handlers here means touches are handled only after Start.
		// AttachScript_FadeSprite must run before any overlay fade or sell-mode call uses
		// fadeSprite.
		Add_ButtonDownEvent();
		Add_ButtonUpEvent();
		AttachScript_FadeSprite();
	}

	/// <summary>
	/// Each frame runs drag tracking, then double-touch detection, then the long-press timer. All
	/// three read the mouse-button-up state of the same frame.
	/// </summary>
	private void Update()
	{
		// 드래그
		DragObject();
		// 더블터치
		DoubleTouchCheck();
		// 아이템 더블터치
		PushedItem();
	}

	/// <summary>
	/// Long press: armed by TouchDown_Icon on a filled slot, cancelled by any release or by the
	/// start of a drag. While armed it adds deltaTime each frame, and after more than 0.8 seconds
	/// it opens the detail popup once and disarms.
	/// </summary>
	private void PushedItem()
	{
		if (Input.GetMouseButtonUp(0))
		{
			isPosiblePushTimeCheck = false;
		}
		
		if (isPosiblePushTimeCheck == false)
		{
			m_PushedItem_Time = 0;
			return;
		}

		// At 60 frames per second the sum first exceeds 0.8 after about 49 frames held, which
		// opens the popup.
		if (m_PushedItem_Time > 0.8f)
		{
			Touch_DetailInfoButton();
			m_PushedItem_Time = 0;
			isPosiblePushTimeCheck = false;
		}
		else
		{
			m_PushedItem_Time += Time.deltaTime;
		}
	}

	// 더블터치 시 아이템 전환할 때 쓰이는 코드
	private void DoubleTouchCheck()
	{
		if (isPosibleDoubleTouch == false)
		{
			return;
		}

		if (Input.GetMouseButtonUp(0)) 
		{ 
			if (m_TouchedSlotNumber != m_SlotNumber) 
			{ 
				m_TouchedSlotNumber = m_SlotNumber; 
				return;
			} 
			
			if (Time.time - m_DoubleClickStart < DOUBLETOUCH_TIME)
			{ 
				// Blocks the ToucUpSequence that started on this same release, which waits
				// DOUBLETOUCH_TIME, so the info view does not change after the item is used.
				isTouchUpBlock = true;
				OnDoubleTouch(); 
				m_DoubleClickStart = 0.0f; 
				isPosibleDoubleTouch = false;
				
			} else { 
				// No double touch yet, so this release becomes the reference time and
				// isTouchUpBlock is cleared so ToucUpSequence may update the info view.
				m_DoubleClickStart = Time.time; 
				isPosibleDoubleTouch = true;
				isTouchUpBlock = false;
			} 
		}
	}
	
	// 팝업이 나타나기 전
	public override void PopUp_willAppear()
	{
		// While a popup is on screen, releases must not count as double touches on the slot
		// underneath.
		isPosibleDoubleTouch = false;
	}

	// 팝업이 없어진 후
	public override void PopUp_disappear()
	{
		isPosibleDoubleTouch = true;
	}

	// 아이템 더블터치
	private void OnDoubleTouch()
	{
		isPosibleDoubleTouch = false;
		UseItem();
	}

	// 아이템 사용
	private void UseItem()
	{
		// 전체 블럭
		string tmp_InventoryKind = EventManager.Item_InventoryKind(m_ItemKind);
		gm.isLockAllButtons = true;
		iOS_Splash.GetInstance().start_splash();
		HeroData.boxItem = string.Empty;
		HeroData.boxIdx = string.Empty;
		
		// General items go straight to the use request. Potion, box and misc kinds also mark
		// Portion, so updatePage plays the drink handling after the reply.
		if (tmp_InventoryKind.Equals("일반아이템"))
		{
			if (m_ItemKind.Equals("药水") || m_ItemKind.Equals("宝箱") || m_ItemKind.Equals("杂货"))
			{
				useItem_Kind = UseItem_Kind.Portion;
			}

			Request_ItemUse_ToSever();
		}
		// 사용할 수 있는 아이템 
		else if (tmp_InventoryKind.Equals("무기및방어구아이템"))
		{
			// 내 장비창 아이템 
			if (touch_SlotLocation == Touch_SlotLocation.Slot01_Quest_Location || 
				touch_SlotLocation == Touch_SlotLocation.Slot02_Lord_Location)
			{
				DivestEquipment();
			}
			// 내 가방 아이템
			else if (touch_SlotLocation == Touch_SlotLocation.Slot04_Bag01_Location || 
				     touch_SlotLocation == Touch_SlotLocation.Slot05_Bag02_Location ||
					 touch_SlotLocation == Touch_SlotLocation.Slot06_Bag03_Location)
			{
				EquipItem();
			}
		}
		gm.HidePopUp(true);
	}

	/// <summary>
	/// Reads the item's required strength from the table and compares it with the strength of the
	/// active set. For example, requirement 30 with strength 25 shows the lack-of-strength alert,
	/// which also unlocks the buttons locked by UseItem, and no request is sent.
	/// </summary>
	private void EquipItem()
	{
		int tmpStrenghNum = int.Parse(TableData.select("item", m_ItemNum_Init.ToString(), "req_str"));

		if (HeroData.select("select_inven_slot") == "0")
		{
			if (HeroData.select_int("strength/0") < tmpStrenghNum)
			{
				PopAnnouncement_Samll_LackStrengce();
				return;
			}
		}
		else if (HeroData.select("select_inven_slot") == "1")
		{
			if (HeroData.select_int("strength/1") < tmpStrenghNum)
			{
				PopAnnouncement_Samll_LackStrengce();
				return;
			}
		}
		
		Request_EquipUse_ToSever();
	}

	/// <summary>
	/// Return_Number_EmptySlot returns the bag's Count when nothing is empty, so "&lt; Count" means
	/// the bag has room. Bags are tried in order 1, 2, 3. Setting the location to the chosen bag
	/// before building the end address makes it "s-&lt;bag&gt;-&lt;slot&gt;". The start address is
	/// still the equipped slot recorded at touch down.
	/// </summary>
	private void DivestEquipment()
	{
		int tmp1 = Return_Number_EmptySlot(m_List_Bag_01);
		int tmp2 = Return_Number_EmptySlot(m_List_Bag_02);
		int tmp3 = Return_Number_EmptySlot(m_List_Bag_03);

		// For example, bag 1 full and bag 2 ["12","0",...] give tmp2 = 1, so the destination is
		// "s-1-1" and start_Touch_SlotLocation makes bag 2 the one redrawn after the reply.
		if (tmp1 < (m_List_Bag_01.Count))
		{
			touch_SlotLocation = Touch_SlotLocation.Slot04_Bag01_Location;
			start_Touch_SlotLocation = Touch_SlotLocation.Slot04_Bag01_Location;
			m_SlotNumber = tmp1;
			m_SeverLanguage_EndtItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);
			Request_MoveItem_ToSever("inS:inEH");
		}
		else if (tmp2 < (m_List_Bag_02.Count))
		{
			touch_SlotLocation = Touch_SlotLocation.Slot05_Bag02_Location;
			start_Touch_SlotLocation = Touch_SlotLocation.Slot05_Bag02_Location;
			m_SlotNumber = tmp2;
			m_SeverLanguage_EndtItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);
			Request_MoveItem_ToSever("inS:inEH");
		}
		else if (tmp3 < (m_List_Bag_03.Count))
		{
			touch_SlotLocation = Touch_SlotLocation.Slot06_Bag03_Location;
			start_Touch_SlotLocation = Touch_SlotLocation.Slot06_Bag03_Location;
			m_SlotNumber = tmp3;
			m_SeverLanguage_EndtItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);
			Request_MoveItem_ToSever("inS:inEH");
		}
		else 
		{ 
			PopAnnouncement_Small_AllBagFull();
			return;
		}
	}

	/// <summary>
	/// Public entry taking the amount to split off. It closes the division popup found by tag,
	/// picks the first empty slot across the bags in order 1 to 3, and sends a split from the item
	/// selected at touch down to that slot. If every bag is full, only the full-bag popup appears.
	/// </summary>
	public void Division_ItemAmount(int item_DivisionAmount)
	{
		popItemDivision = GameObject.FindGameObjectWithTag("PopItemDivision").GetComponent<PopItemDivision>();
		popItemDivision.close();
		
		int tmp1 = Return_Number_EmptySlot(m_List_Bag_01);
		int tmp2 = Return_Number_EmptySlot(m_List_Bag_02);
		int tmp3 = Return_Number_EmptySlot(m_List_Bag_03);

		if (tmp1 < (m_List_Bag_01.Count))
		{
			touch_SlotLocation = Touch_SlotLocation.Slot04_Bag01_Location;
			start_Touch_SlotLocation = Touch_SlotLocation.Slot04_Bag01_Location;
			m_SlotNumber = tmp1;
			m_SeverLanguage_EndtItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);
			Request_DevisionItem_ToSever("inS",item_DivisionAmount);
		}
		else if (tmp2 < (m_List_Bag_02.Count))
		{
			touch_SlotLocation = Touch_SlotLocation.Slot05_Bag02_Location;
			start_Touch_SlotLocation = Touch_SlotLocation.Slot05_Bag02_Location;
			m_SlotNumber = tmp2;
			m_SeverLanguage_EndtItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);
			Request_DevisionItem_ToSever("inS", item_DivisionAmount);
		}
		else if (tmp3 < (m_List_Bag_03.Count))
		{
			touch_SlotLocation = Touch_SlotLocation.Slot06_Bag03_Location;
			start_Touch_SlotLocation = Touch_SlotLocation.Slot06_Bag03_Location;
			m_SlotNumber = tmp3;
			m_SeverLanguage_EndtItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);
			Request_DevisionItem_ToSever("inS", item_DivisionAmount);
		}
		else 
		{ 
			PopAnnouncement_Small_AllBagFull();
			return;
		}
	}

	// 아이템 움직이기
	private void DragObject()
	{
		if(isItemDrag_Possable == true)
		{
			startPos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
			isItemDrag_Possable = false;
			isTouchMove = true;
			isFirstMove = true;
		}
		
		if(isTouchMove == true)
		{
			if(Input.GetMouseButton(0))
			{
				endPos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
				
				// The copy appears only after movement outside the tolerance box, only once per
				// drag, and only if the pointer actually moved, so a plain tap never shows a
				// dragged copy.
				if(Adjustment_TouchPosition(targetPos) == false &&
				   isFirstMove == true &&
				   startPos != endPos)
				{
					// A drag cancels the long press and keeps the next touch-up from replacing the
					// info view.
					isIgnore_SetInfoViwer = true;
					isPosiblePushTimeCheck = false;
					isFirstMove = false;
					m_Item_CopyObject.SetActiveRecursively(true);
					m_Item_CopyObject.transform.position = new Vector3(endPos.x, endPos.y, copyObject_PositionZ);
					tk2dSprite sprite = parentObject.GetComponent<tk2dSprite>();
					GameObject textObject;
					GameObject itemPositionInfo = m_Item_CopyObject.transform.FindChild("ItemCount").gameObject;
					
					// Greys the original slot's sprite and, for stacks above one, its count text,
					// while the copy shows the same image and count. A single item gets an empty
					// count on the copy.
					sprite.color = Color.gray;
					EventManager.Change_2DTKIMG_ByName(m_Item_CopyObject, m_ItemFileName);
					
					if(m_ItemAmount > 1)
					{
						textObject = parentObject.transform.FindChild("ItemCount").gameObject;
						EventManager.Change_TextMesh(itemPositionInfo, m_ItemAmount.ToString());
						textObject.GetComponent<tk2dTextMesh>().color = Color.gray;
						textObject.GetComponent<tk2dTextMesh>().Commit();
					}
					else
					{
						EventManager.Change_TextMesh(itemPositionInfo, string.Empty);
					}
				}
			}
			
			// The delta is taken even on the release frame. Feeding startPos forward keeps each
			// step relative to the previous frame.
			targetPos = endPos - startPos;
			startPos = endPos;
			targetPos = new Vector3(targetPos.x, targetPos.y, 0);
			m_Item_CopyObject.transform.position += targetPos;
		}
		
		if (Input.GetMouseButtonUp(0) && isTouchMove)
		{
			isTouchMove = false;
			// Colours are restored only when a drag was actually shown, because only then were
			// they greyed.
			if(isFirstMove == false)
			{
				parentObject.GetComponent<tk2dSprite>().color = Color.white;
				if(parentObject.transform.FindChild("ItemCount") != null)
				{
					parentObject.transform.FindChild("ItemCount").GetComponent<tk2dTextMesh>().color = Color.white;
					parentObject.transform.FindChild("ItemCount").GetComponent<tk2dTextMesh>().Commit();
				}
			}
			m_Item_CopyObject.SetActiveRecursively(false);
			TouchEnd_ItemMove();
		}
	}
	
	// 여유 터치를 위한 장치
	private bool Adjustment_TouchPosition(Vector3 targetPosition)
	{
		bool isAdjust = false;
		float sizeCheck = 3.0f;
		
		if((-(sizeCheck) < targetPos.x) && 
   			(sizeCheck > targetPos.x) || 
		   	(-(sizeCheck) < targetPos.y) &&
   		   	(sizeCheck > targetPos.y))
		{
			isAdjust = true;
			if(-(sizeCheck) > targetPos.x ||
				(sizeCheck) < targetPos.x ||
				-(sizeCheck) > targetPos.y ||
				(sizeCheck) < targetPos.y)
			{
				isAdjust = false;
			}	
		}
		
		return isAdjust;
	}

	// 5-1. 인벤토리 전용 정보창 부분
	// -----------------------------------------
	// Function
	// 처음에 실행. 필요한 초기화 정보 실행 ( private로 됨. true, false 으로 실행 바꿈 )
	// 이 곳에서 서버에 정보를 요청.
	public override void willAppear()
	{
		m_IsChangeEpuipItem = false;
		copyObject_PositionZ = m_Item_CopyObject.transform.position.z;
		Update_InventoryData();
		Inactive_ItemSlot();
		Inactive_SellCoinImg();
		Init_Item_Level();
		EventManager.Save_Item_ByNum(0);
		touch_SlotLocation = Touch_SlotLocation.Slot07_Bag01;
		start_Touch_SlotLocation = Touch_SlotLocation.Slot07_Bag01;
		useItem_Kind = UseItem_Kind.None;
		Save_ItemInfo(0);
		Set_HeroState_Viewer_QuestAndLordTab();
		Set_QuestAndLordTab();
		Init_Bag_ItemSlot();
		Init_BagSelectSlot_Img_First();
		InactiveBlcokWindow();
		SetButton_InactiveSellItem();
		Set_Bag();
		Active_BagPlusImage(false);
		isItemDrag_Possable = false;
		isFirstMove = false;
		isActiveSell = false;
		isIgnore_SetInfoViwer = false;
		isEndSeverCommunication = true;
		isPosibleDoubleTouch = false;
		isTouchUpBlock = false;
		m_Item_CopyObject.SetActiveRecursively(false);
		Initialization_Position_Touchabel_Objects();
		
		SoundManager.SoundPlay_ByName("Inventory_View");
	}

	// 메뉴 탭을 활성화할때마다 실행
	// 혹시 모를 정보 불일치를 방지 합니다.
	public override void updatePage()
	{
		Init_InventoryBase();

		if (isActiveSell == true)
		{
			Touch_Cancle_ItemSellButton();
			Touch_SellItemButton();
		}

		Check_UsedItem();

		// 사용 아이템 : 아이템 사용할 때
		// 1. 사용 여부 체크 
		// 2. 사용 종류 파악한다. 
		// 3. 사용하기 진행
		// 4-1. 포션 사용할때는 확인 메시지 확인 누름.
		// 4-2. 함수 실행
		// 4-3. 창 나감.
		if (useItem_Kind == UseItem_Kind.Portion)
		{
			useItem_Kind = UseItem_Kind.None;

			if (popItemNormal.gameObject.active == true)
			{
				gm.HidePopUp(true);
			}
			SoundManager.SoundPlay_ByName("poison_drink");
		}
		else if (useItem_Kind == UseItem_Kind.Weapon_Scroll)
		{
			StartCoroutine("ActiveEvent_WeaponEnchant");
		}
		else if (useItem_Kind == UseItem_Kind.Armor_Scroll)
		{
			StartCoroutine("ActiveEvent_ArmorEnchant");
		}

		CheckItemStrState();
	}
	
	// 실행 함수
	// 슬롯 이름 GameObject[]에서 List<string>으로 변환하는 부분
	private void Convert_SlotName_FromGameObjectToList(GameObject[] gameobjectSlot, List<string> slotNameList)
	{
		int loopCount = 0;
		foreach(GameObject tmp_Slot in gameobjectSlot)
		{
			slotNameList.Add(tmp_Slot.name);
			loopCount++;
		}
	}
	
	/// <summary>
	/// Portion mode is kept as is. Otherwise HeroData "en" 1 selects weapon scroll mode and 2
	/// selects armor scroll mode, and any other value leaves the mode unchanged.
	/// </summary>
	private void Check_UsedItem()
	{
		if (useItem_Kind == UseItem_Kind.Portion)
		{
			return;
		}

		int tmp_enchantLevel = HeroData.select_int("en");
		if (HeroData.select_int("en") == 1)
		{
			useItem_Kind = UseItem_Kind.Weapon_Scroll;
			
		}
		else if (HeroData.select_int("en") == 2)
		{
			useItem_Kind = UseItem_Kind.Armor_Scroll;
		}
	}

	/// <summary>
	/// Starts weapon scroll mode on screen: clears the info view, shows the bag plus markers,
	/// highlights every weapon-kind item in the visible bag and the active equipment set, and
	/// closes the item popup. After 0.3 and then 1.2 more seconds it routes the full-screen block
	/// to cancel the scroll and lifts the enchant-related objects to z -420.
	/// </summary>
	private IEnumerator ActiveEvent_WeaponEnchant()
	{
		Init_SmallInfoWindow();

		Active_BagPlusImage(true);
		Active_ItemEventImage("01_Inven_enchant_W", m_List_WeaponKind);
		
		popItemNormal.close();
		SoundManager.SoundPlay_ByName("scroll_Use");
		
		yield return new WaitForSeconds(0.3f);
		
		popAnnouncement_noButton.m_Text_Contents = "武器强化咒书已使用";
		
		yield return new WaitForSeconds(1.2f);

		Set_Command_EnchantCancleToPopTouchAllBlock();
		SetPosition_Touchabel_Objects();
	}
	
	/// <summary>
	/// The same sequence for armor scrolls, without the first 0.3 second wait.
	/// </summary>
	private IEnumerator ActiveEvent_ArmorEnchant()
	{
		Init_SmallInfoWindow();

		Active_BagPlusImage(true);
		Active_ItemEventImage("01_Inven_enchant_A", m_List_ArmorKind);	
		
		popItemNormal.close();
		SoundManager.SoundPlay_ByName("scroll_Use");
		
		popAnnouncement_noButton.m_Text_Contents = "防具强化咒书已使用";
		
		yield return new WaitForSeconds(1.2f);

		Set_Command_EnchantCancleToPopTouchAllBlock();
		SetPosition_Touchabel_Objects();
	}
	
	/// <summary>
	/// Makes a tap on the full-screen block send Command_EnchantCancle. The 280 z translation is
	/// relative, so it adds to whatever offset the block already has.
	/// </summary>
	private void Set_Command_EnchantCancleToPopTouchAllBlock()
	{
		popTouchAllBlock.m_ThisButton.targetObject = this.gameObject;
		popTouchAllBlock.m_ThisButton.messageName = "Command_EnchantCancle";
		popTouchAllBlock.transform.Translate(0.0f, 0.0f, 280.0f);
	}

	/// <summary>
	/// Makes the block fully transparent and removes its message target, so it only swallows
	/// touches while the enchant animation runs.
	/// </summary>
	private void Set_Initialization_ToPopTouchAllBlock()
	{
		popTouchAllBlock.m_ThisSprite.color = new Color32(0,0,0,0);
		popTouchAllBlock.m_ThisButton.targetObject = null;
		popTouchAllBlock.m_ThisButton.messageName = string.Empty;
	}
	
	private void Active_ItemEventImage(string enchantName, List<string> list_ItemKind)
	{
		// 가방에 대한 이펙트
		Active_ItemEventImage_Bag(enchantName, list_ItemKind);
		
		// 장비아이템에 대한 이펙트 
		Active_ItemEventImage_QuestAndLordTab(enchantName, list_ItemKind);
	}
	// 강화시 가방 아이템 이펙트 보이기
	private void Active_ItemEventImage_Bag(string enchantName, List<string> list_ItemKind)
	{
		int loopCount = 0;
		
		// 선택한 방이 무슨 방인지 체크하고 이펙트 시작을 불러옴.
		int watingCount = 0;
		List<string> whichList = null;
		
		if (m_Control_BagSlot_01.active == true)
		{
			whichList = m_List_Bag_01;
		}
		else if (m_Control_BagSlot_02.active == true)
		{
			whichList = m_List_Bag_02;
			watingCount = tmpGameObject.Length;
		}
		else if (m_Control_BagSlot_03.active == true)
		{
			whichList = m_List_Bag_03;
			watingCount = tmpGameObject.Length * 2;
		}
		
		// For example, with 6-slot bags and bag 2 visible, an item in slot 4 of a matching kind
		// lights overlay 6 + 4 = 10.
		foreach (string slotItemNumber in whichList)
		{
			if (slotItemNumber.Equals("0") == false)
			{
				string item_Kind = TableData.select("item", slotItemNumber, "kind");

				if (item_Kind != null)
				{
					// 동일한 종류의 아이템인가
					if (list_ItemKind.Contains(item_Kind))
					{
						tk2dSprite tmpSprite = m_GoldCoin_Image[watingCount].GetComponent<tk2dSprite>();
						tmpSprite.spriteId = tmpSprite.GetSpriteIdByName(enchantName);
						m_GoldCoin_Image[watingCount].GetComponent<MeshRenderer>().enabled = true;
						fadeSprite[watingCount].StartFadeEvent(true, 1.0f);
					}
				}
			}
			loopCount++;
			watingCount++;
		}		
	}
	
	// 강화당시 퀘스트 장비아이템에 대한 이펙트 보이기
	private void Active_ItemEventImage_QuestAndLordTab(string enchantName, List<string> list_ItemKind)
	{
		int loopCount = 0;
		List<string> whichList = null;

		// 선택한 방이 무슨 방인지 체크하고 이펙트 시작을 불러옴.
		int watingCount = 0;
		
		if (HeroData.select("select_inven_slot") == "0")
		{
			whichList = m_List_QuestItem;
			watingCount = tmpGameObject.Length * 3;
		}
		else if (HeroData.select("select_inven_slot") == "1")
		{
			whichList = m_List_LordItem;
			watingCount = tmpGameObject.Length * 3 + m_List_LordItem.Count;
		}
		
		foreach (string slotItemNumber in whichList)
		{
			if (slotItemNumber.Equals("0") == false)
			{
				string item_Kind = TableData.select("item", slotItemNumber, "kind");

				if (item_Kind != null)
				{
					// 동일한 종류의 아이템인가
					if (list_ItemKind.Contains(item_Kind))
					{
						tk2dSprite tmpSprite = m_GoldCoin_Image[watingCount].GetComponent<tk2dSprite>();
						tmpSprite.spriteId = tmpSprite.GetSpriteIdByName(enchantName);
						m_GoldCoin_Image[watingCount].GetComponent<MeshRenderer>().enabled = true;
						fadeSprite[watingCount].StartFadeEvent(true, 1.0f);
					}
				}
			}
			
			loopCount++;
			watingCount++;
		}	
	}
	
	/// <summary>
	/// Keeps x and y and only pushes z to -420, which is undone by
	/// Initialization_Position_Touchabel_Objects when the scroll ends or the page reopens.
	/// </summary>
	private void SetPosition_Touchabel_Objects()
	{
		m_Enchant_Associate_Object[0].transform.localPosition = new Vector3(m_SaveObject_LocalPosition[0].x, m_SaveObject_LocalPosition[0].y, -420f);
		m_Enchant_Associate_Object[1].transform.localPosition = new Vector3(m_SaveObject_LocalPosition[1].x, m_SaveObject_LocalPosition[1].y, -420f);
	}

	private void Initialization_Position_Touchabel_Objects()
	{
		m_Enchant_Associate_Object[0].transform.localPosition = m_SaveObject_LocalPosition[0];
		m_Enchant_Associate_Object[1].transform.localPosition = m_SaveObject_LocalPosition[1];
	}
	
	
	// 양손검을 장착중일 때 방패 칸에 양손검 아이콘을 표시한다.
	private void ActiveIconImage_IfEquipTwoHandedSword()
	{
		string tmp_ItemNumber = string.Empty;
		
		if (HeroData.select("select_inven_slot").Equals("0"))
		{
			tmp_ItemNumber = HeroData.select("weapon/0");
			
			Add_TwoHandedSordIconToShildIcon(tmp_ItemNumber, m_QusetSlot[6]);
		}
		
		if (HeroData.select("select_inven_slot").Equals("1"))
		{
			tmp_ItemNumber = HeroData.select("weapon/1");
			
			Add_TwoHandedSordIconToShildIcon(tmp_ItemNumber, m_LordSlot[6]);
		}
	}
	
	/// <summary>
	/// Draws the equipped weapon's sprite, tinted, into the shield slot when the weapon's table
	/// kind equals the literal "양손검". Otherwise it only resets the shield sprite colour to opaque
	/// white.
	/// </summary>
	private void Add_TwoHandedSordIconToShildIcon(string weaponNumber, GameObject shildSlot)
	{
		string tmp_ItemKind = string.Empty;
		string tmp_ItemName = string.Empty;
		tk2dSprite tmp_ThisSprite;
		MeshRenderer tmp_TheseMeshRender;
		
		tmp_ItemKind = TableData.select("item", weaponNumber, "kind");
		tmp_ItemName = TableData.select("item", weaponNumber, "filename");
		tmp_ThisSprite = shildSlot.GetComponent<tk2dSprite>();
		tmp_TheseMeshRender = shildSlot.GetComponent<MeshRenderer>();
		
		if (tmp_ItemKind == "양손검")
		{
			tmp_ThisSprite.spriteId = tmp_ThisSprite.GetSpriteIdByName(tmp_ItemName);
			tmp_ThisSprite.color = new Color32(255, 146, 191, 168);
			tmp_TheseMeshRender.enabled = true;
		}
		else
		{
			tmp_ThisSprite.color = new Color32(255, 255, 255, 255);
		}
	}
	
	// Function
	// 스위치 전용
	private void Init_InventoryBase()
	{
		severComunicationList = SeverComunicationList.None;
		Update_InventoryData();
		Init_SmallInfoWindow();
		Init_Bag_ItemSlot();
		Set_Bag();
	}

	// 0. 상태에 따른 칸 총체적 바뀜
	// 기본 방
	// 1. 정보창
	// 2. 풀 인벤토리 
	private void Set_QuestAndLordTab()
	{
		if (HeroData.select("select_inven_slot").Equals("0"))
		{
			swap_QuestAndLordTab = Swap_QuestAndLordTab.QuestTab; 
		}
		else if (HeroData.select("select_inven_slot").Equals("1"))
		{
			swap_QuestAndLordTab = Swap_QuestAndLordTab.LordTab;
		}
		
		if (swap_QuestAndLordTab == Swap_QuestAndLordTab.QuestTab)
		{
			Set_QuestOnly_Button();
		}
		else if(swap_QuestAndLordTab == Swap_QuestAndLordTab.LordTab)
		{
			Set_LordOnly_Button();
		}
	}

	// 5. 저장창 
	// 5-1. 영웅 정보 확인창 
	// 5-2. 퀘스트 버튼, 로드 버튼 , 더보기 버튼 활성화, 비활성화 함
	// 5-3  1. 세부 정보 확인창
	// 5-4. 사장버튼 

	// 5-3. 세부 정보 확인창
	private void Touch_DetailInfoButton()
	{
		// 기본 Small 팝업을 대체
		string tmp_InventoryKind = EventManager.Item_InventoryKind(this.m_ItemKind);
		
		// 1-1. 1~20 : 퀘스트, 로드, 인벤1,2,3
		if (tmp_InventoryKind.Equals("종류없음"))
		{
			return;
		}
		
		if (tmp_InventoryKind.Equals("일반아이템"))
		{			
			if (popItemNormal != null)
			{
				popItemNormal.m_ItemNum = this.m_ItemNum;
				this.popItemNormal.m_Button_Use_Possible.targetObject = this.gameObject;	
				this.popItemNormal.m_Button_Use_Possible.messageName = "UseItem";	
				gm.ShowPopUp("PopItemNormal");	
			}
		}
		// 사용할 수 있는 아이템 
		else if (tmp_InventoryKind.Equals("무기및방어구아이템"))
		{	
			PopItem_WeaponAmor_Default popItemWeaponAmorDefault = (PopItem_WeaponAmor_Default)GMPop.Get("PopItem_WeaponAmor_Default");
			popItemWeaponAmorDefault.m_ItemNum = this.m_ItemNum;			
			
			// 내 장비창 아이템 
			if (touch_SlotLocation == Touch_SlotLocation.Slot01_Quest_Location || 
				touch_SlotLocation == Touch_SlotLocation.Slot02_Lord_Location)
			{
				gm.ShowPopUp("PopItem_WeaponAmor_Default");
			}
			if (touch_SlotLocation == Touch_SlotLocation.Slot04_Bag01_Location || 
				touch_SlotLocation == Touch_SlotLocation.Slot05_Bag02_Location ||
				touch_SlotLocation == Touch_SlotLocation.Slot06_Bag03_Location)
			{
				gm.ShowPopUp("PopItem_WeaponAmor_Default");
			}
		}	
	}

	// 5-4. 사장버튼 
	public void Touch_SellItemButton()
	{
		// 아이템 슬롯 이미지를 비활성화  
		Inactive_ItemSlot();
		
		SoundManager.SoundPlay_ByName("button_Touch");
		isActiveSell = true;
		Init_SmallInfoWindow();
		SetButton_ActiveSellItem();
		ActiveBlcokWindow();
		Active_GoldCoinImage();
	}
	
	/// <summary>
	/// Uses the same offset rule as Active_ItemEventImage_Bag, bag index times the per-bag slot
	/// count plus slot index, but marks every filled slot rather than a matching kind.
	/// </summary>
	private void Active_GoldCoinImage()
	{
		int loopCount = 0;
		
		// 선택한 방이 무슨 방인지 체크하고 이펙트 시작을 불러옴.
		int watingCount = 0;
		List<string> whichList = null;

		if (m_Control_BagSlot_01.active == true)
		{
			whichList = m_List_Bag_01;
		}
		else if (m_Control_BagSlot_02.active == true)
		{
			whichList = m_List_Bag_02;
			watingCount = tmpGameObject.Length;
		}
		else if (m_Control_BagSlot_03.active == true)
		{
			whichList = m_List_Bag_03;
			watingCount = tmpGameObject.Length * 2;
		}
		
		foreach (string slotItemNumber in whichList)
		{
			if (slotItemNumber.Equals("0") == false)
			{
				m_GoldCoin_Image[watingCount].GetComponent<MeshRenderer>().enabled = true;
				m_GoldCoin_Image[watingCount].GetComponent<tk2dSprite>().spriteId = m_GoldCoin_Image[watingCount].GetComponent<tk2dSprite>().GetSpriteIdByName("01_Inven_goldicon");
				fadeSprite[watingCount].StartFadeEvent(true, 1.0f);
			}
			loopCount++;
			watingCount++;
		}
	}
	
	// 5-5. 사장버튼 취소 버튼
	public void Touch_Cancle_ItemSellButton()
	{
		isActiveSell = false;
		InactiveBlcokWindow();
		Inactive_SellCoinImg();
		SetButton_InactiveSellItem();
		Save_ItemInfo(0);

		foreach(FadeSprite tmp_Sprite in fadeSprite)
		{
			tmp_Sprite.EndFadeInOut(true);
		}
		
		SoundManager.SoundPlay_ByName("button_Touch");
	}
		
	private void PopItemDivision()
	{
		gm.ShowPopUp("PopItemDivision");
	}

	// 실행
	// 6. 아이템 슬롯 이미지를 비활성화 정보
	// Select Image 이미지 끄기
	private void Inactive_ItemSlot()
	{
		foreach (GameObject selecObj in m_Select_Image)
		{		
			tmp_SlotMeshRender = selecObj.GetComponent<MeshRenderer>();
			
			if (selecObj.name.Equals("BagIcon_Selected") == false && tmp_SlotMeshRender.enabled == true)
			{
				tmp_SlotMeshRender.enabled = false;
			}
		}
	}
	
	// 6-1. 아이템 슬롯 이미지를 비활성화 정보
	// GoldCoin 이미지 끄기
	private void Inactive_SellCoinImg()
	{
		foreach (GameObject selecObj in m_GoldCoin_Image)
		{
			tmp_SlotMeshRender = selecObj.GetComponent<MeshRenderer>();
			
			if (tmp_SlotMeshRender.enabled == true)
			{
				tmp_SlotMeshRender.enabled = false;
			}
		}
	}
		
	// 레벨 불러오기 초기화
	// 장비 레벨 보이도록 활성화 하고 세팅
	// 가방 레벨 보이도록 활성화 하고 세팅
	private void Init_Item_Level()
	{
		for (int loop_Count = 0; loop_Count < 18; loop_Count++)
		{
			m_Item_Level[loop_Count].gameObject.SetActiveRecursively(false);
		}

		for (int loop_Count = 0; loop_Count < 9; loop_Count++)
		{
			m_Wear_Item_Level[loop_Count].gameObject.SetActiveRecursively(false);
		}

		for (int loop_Count = 0; loop_Count < 9; loop_Count++)
		{
			m_Wear_Item_Str[loop_Count].gameObject.SetActiveRecursively(false);
		}
	}
	
	// 슬롯을 갯수만큼 이벤트 시키고 이름 붙인 변수 별로 분류하여 저장함. (방식) 슬롯 칸의 종류를 문자열 별로 나눠서 넣었다.
	// << 슬롯 칸의 종류 > - 길드 슬롯 12번칸 포함됨
	// 1. 퀘스트 슬롯 칸
	// 2. 로드 슬롯 칸
	// 3. 인벤 슬롯 칸 1번
	// 4. 인벤 슬롯 칸 2번
	// 5. 인벤 슬롯 칸 3번
	// Down 이벤트
	private void TouchDown_Icon(tk2dButton sender)
	{
		if (isTouchMove == true)
		{
			return;
		}
		Inactive_ItemSlot();
		
		// 화면 터치
		Ray tmp_ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit tmp_hit;
				
		// 터치한 위치에서 객체를 감지.
		if(Physics.Raycast(tmp_ray, out tmp_hit, 100000000))
		{			
			touchStart_SlotName = tmp_hit.collider.transform.parent.name;
			parentObject = tmp_hit.collider.transform.parent.gameObject;
			
			// For example "07_..." gives 7 - 1 = 6, and the bag tab "02_Bag" gives 1. int.Parse
			// throws if the first two characters are not digits.
			m_SlotNumber = int.Parse(touchStart_SlotName.Remove(2)) - 1;

			m_hitGameObject = tmp_hit.transform.gameObject;
			tmp_hit.transform.localScale = button_IconScale;
		
			MeshRenderer tmpMR = tmp_hit.collider.GetComponent<MeshRenderer>();
			GameObject tmpGameObject = tmp_hit.collider.gameObject;
			
			// 퀘스트 슬롯
			if(questSlot_Dic.ContainsKey(touchStart_SlotName))
			{
				EventManager.Save_Item_ByNum(int.Parse(questSlot_Dic[touchStart_SlotName]));
				
				touch_SlotLocation = Touch_SlotLocation.Slot01_Quest_Location;
				start_Touch_SlotLocation = Touch_SlotLocation.Slot01_Quest_Location;

				Save_ItemInfo(PlayerPrefs.GetInt("Call_Item_ByNum"));
				
				Set_HeroState_Viewer_QuestAndLordTab();
				
				// A filled slot records its server address as the start of any later move. In a
				// scroll mode, touching a matching kind enchants and any other item cancels the
				// scroll. Otherwise the slot is highlighted and drag, double touch and long press
				// are armed.
				if(questSlot_Dic[touchStart_SlotName] != "0")
				{
					// idx : 0.1,234 형태의 DB문 - 서버 전용
					m_SeverLanguage_StartItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);
					
					if (useItem_Kind == UseItem_Kind.Weapon_Scroll)
					{
						if (m_List_WeaponKind.Contains(m_ItemKind))
						{
							Touch_EnchantableItem();
						}
						else
						{
							Command_EnchantCancle();
						}
					}
					else if (useItem_Kind == UseItem_Kind.Armor_Scroll)
					{
						if (m_List_ArmorKind.Contains(m_ItemKind))
						{
							Touch_EnchantableItem();
						}
						else
						{
							Command_EnchantCancle();
						}
					}
					else
					{
						TouchEvent(tmpMR, tmpGameObject);
						isItemDrag_Possable = true;
						isPosibleDoubleTouch = true;
						isPosiblePushTimeCheck = true;
					}
				}
				else
				{
					if (useItem_Kind != UseItem_Kind.None)
					{
						Command_EnchantCancle();
					}
					isItemDrag_Possable = false;
					isPosibleDoubleTouch = false;
					isPosiblePushTimeCheck = false;
				}
			}
			
			// 로드 슬롯
			if(lordSlot_Dic.ContainsKey(touchStart_SlotName))
			{
				EventManager.Save_Item_ByNum(int.Parse(lordSlot_Dic[touchStart_SlotName]));
				
				touch_SlotLocation = Touch_SlotLocation.Slot02_Lord_Location;
				start_Touch_SlotLocation = Touch_SlotLocation.Slot02_Lord_Location;

				Save_ItemInfo(PlayerPrefs.GetInt("Call_Item_ByNum"));

				Set_HeroState_Viewer_QuestAndLordTab();
				
				if(lordSlot_Dic[touchStart_SlotName] != "0")
				{
					// idx : 0.1,234 형태의 DB문 - 서버 전용
					m_SeverLanguage_StartItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);

					if (useItem_Kind == UseItem_Kind.Weapon_Scroll)
					{
						if (m_List_WeaponKind.Contains(m_ItemKind))
						{
							Touch_EnchantableItem();
						}
						else
						{
							Command_EnchantCancle();
						}
					}
					else if (useItem_Kind == UseItem_Kind.Armor_Scroll)
					{
						if (m_List_ArmorKind.Contains(m_ItemKind))
						{
							Touch_EnchantableItem();
						}
						else
						{
							Command_EnchantCancle();
						}
					}
					else
					{
						TouchEvent(tmpMR, tmpGameObject);
						isItemDrag_Possable = true;
						isPosibleDoubleTouch = true;
						isPosiblePushTimeCheck = true;
					}
				}
				else
				{
					if (useItem_Kind != UseItem_Kind.None)
					{
						Command_EnchantCancle();
					}
					isItemDrag_Possable = false;
					isPosibleDoubleTouch = false;
					isPosiblePushTimeCheck = false;
				}
			}

			// 인벤 슬롯 1
			if(bag01Slot_Dic.ContainsKey(touchStart_SlotName))
			{
				EventManager.Save_Item_ByNum(int.Parse(bag01Slot_Dic[touchStart_SlotName]));
				
				touch_SlotLocation = Touch_SlotLocation.Slot04_Bag01_Location;
				start_Touch_SlotLocation = Touch_SlotLocation.Slot04_Bag01_Location;

				Save_ItemInfo(PlayerPrefs.GetInt("Call_Item_ByNum"));

				Set_HeroState_Viewer_QuestAndLordTab();
				
				if(bag01Slot_Dic[touchStart_SlotName] != "0")
				{
					// idx : 0.1,234 형태의 DB문 - 서버 전용
					m_SeverLanguage_StartItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);

					// 판매 모드 팝업창
					if (isActiveSell)
					{
						// 정보창 글씨 소멸
						EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[0], string.Empty);
						popItem_Normal_Sell = (PopItem_Normal_Sell)GMPop.Get("PopItem_Normal_Sell");
						popItem_Normal_Sell.m_Button_Sell.targetObject = this.gameObject;
						popItem_Normal_Sell.m_Button_Sell.messageName = "Request_SellItem_ToSever";
						gm.ShowPopUp("PopItem_Normal_Sell");

					}
					else if (useItem_Kind == UseItem_Kind.Weapon_Scroll)
					{
						if (m_List_WeaponKind.Contains(m_ItemKind))
						{
							Touch_EnchantableItem();
						}
						else
						{
							Command_EnchantCancle();
						}
					}
					else if (useItem_Kind == UseItem_Kind.Armor_Scroll)
					{
						if (m_List_ArmorKind.Contains(m_ItemKind))
						{
							Touch_EnchantableItem();
						}
						else
						{
							Command_EnchantCancle();
						}
					}
					else
					{
						TouchEvent(tmpMR, tmpGameObject);
						isItemDrag_Possable = true;
						isPosibleDoubleTouch = true;
						isPosiblePushTimeCheck = true;
					}
					
				}
				else
				{
					if (useItem_Kind != UseItem_Kind.None)
					{
						Command_EnchantCancle();
					}
					isItemDrag_Possable = false;
					isPosibleDoubleTouch = false;
					isPosiblePushTimeCheck = false;
				}
			}
			// 인벤 슬롯 2
			if(bag02Slot_Dic.ContainsKey(touchStart_SlotName))
			{
				EventManager.Save_Item_ByNum(int.Parse(bag02Slot_Dic[touchStart_SlotName]));
				
				touch_SlotLocation = Touch_SlotLocation.Slot05_Bag02_Location;
				start_Touch_SlotLocation = Touch_SlotLocation.Slot05_Bag02_Location;

				Save_ItemInfo(PlayerPrefs.GetInt("Call_Item_ByNum"));

				Set_HeroState_Viewer_QuestAndLordTab();
				
				if(bag02Slot_Dic[touchStart_SlotName] != "0")
				{
					// idx : 0.1,234 형태의 DB문 - 서버 전용
					m_SeverLanguage_StartItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);
					// 판매 모드 팝업창
					if (isActiveSell)
					{
						// 정보창 글씨 소멸
						EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[0], string.Empty);
						popItem_Normal_Sell = (PopItem_Normal_Sell)GMPop.Get("PopItem_Normal_Sell");
						popItem_Normal_Sell.m_Button_Sell.targetObject = this.gameObject;
						popItem_Normal_Sell.m_Button_Sell.messageName = "Request_SellItem_ToSever";
						gm.ShowPopUp("PopItem_Normal_Sell");
					}
					else if (useItem_Kind == UseItem_Kind.Weapon_Scroll)
					{
						if (m_List_WeaponKind.Contains(m_ItemKind))
						{
							Touch_EnchantableItem();
						}
						else
						{
							Command_EnchantCancle();
						}
					}
					else if (useItem_Kind == UseItem_Kind.Armor_Scroll)
					{
						if (m_List_ArmorKind.Contains(m_ItemKind))
						{
							Touch_EnchantableItem();
						}
						else
						{
							Command_EnchantCancle();
						}
					}
					else
					{
						TouchEvent(tmpMR, tmpGameObject);
						isItemDrag_Possable = true;
						isPosibleDoubleTouch = true;
						isPosiblePushTimeCheck = true;
					}
					
				}
				else
				{
					if (useItem_Kind != UseItem_Kind.None)
					{
						Command_EnchantCancle();
					}
					isItemDrag_Possable = false;
					isPosibleDoubleTouch = false;
					isPosiblePushTimeCheck = false;
				}
			}
			// 인벤 슬롯 3
			if(bag03Slot_Dic.ContainsKey(touchStart_SlotName))
			{
				EventManager.Save_Item_ByNum(int.Parse(bag03Slot_Dic[touchStart_SlotName]));
				
				touch_SlotLocation = Touch_SlotLocation.Slot06_Bag03_Location;
				start_Touch_SlotLocation = Touch_SlotLocation.Slot06_Bag03_Location;

				Save_ItemInfo(PlayerPrefs.GetInt("Call_Item_ByNum"));
				
				Set_HeroState_Viewer_QuestAndLordTab();
				
				if(bag03Slot_Dic[touchStart_SlotName] != "0")
				{
					// idx : 0.1,234 형태의 DB문 - 서버 전용
					m_SeverLanguage_StartItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);

					// 판매 모드 팝업창
					if (isActiveSell)
					{
						// 정보창 글씨 소멸
						EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[0], string.Empty);
						popItem_Normal_Sell = (PopItem_Normal_Sell)GMPop.Get("PopItem_Normal_Sell");
						popItem_Normal_Sell.m_Button_Sell.targetObject = this.gameObject;
						popItem_Normal_Sell.m_Button_Sell.messageName = "Request_SellItem_ToSever";
						gm.ShowPopUp("PopItem_Normal_Sell");
					}
					else if (useItem_Kind == UseItem_Kind.Weapon_Scroll)
					{
						if (m_List_WeaponKind.Contains(m_ItemKind))
						{
							Touch_EnchantableItem();
						}
						else
						{
							Command_EnchantCancle();
						}
					}
					else if (useItem_Kind == UseItem_Kind.Armor_Scroll)
					{
						if (m_List_ArmorKind.Contains(m_ItemKind))
						{
							Touch_EnchantableItem();
						}
						else
						{
							Command_EnchantCancle();
						}
					}
					else
					{
						TouchEvent(tmpMR, tmpGameObject);
						isItemDrag_Possable = true;
						isPosibleDoubleTouch = true;
						isPosiblePushTimeCheck = true;
					}
					
				}
				else
				{
					if (useItem_Kind != UseItem_Kind.None)
					{
						Command_EnchantCancle();
					}

					isItemDrag_Possable = false;
					isPosibleDoubleTouch = false;
					isPosiblePushTimeCheck = false;
				}
			}

			// Bag tab buttons: an open bag becomes the visible one, the tab highlights are
			// cleared, and any active scroll highlights are re-applied to the new bag's overlays.
			// Touching locked bag 1 only plays a sound.
			if(touchStart_SlotName.Equals("01_Bag"))
			{
				Init_SmallInfoWindow();
				
				touch_SlotLocation = Touch_SlotLocation.Slot07_Bag01;
				start_Touch_SlotLocation = Touch_SlotLocation.Slot07_Bag01;
				end_Touch_SlotLocation = Touch_SlotLocation.Slot07_Bag01;
				
				if (m_List_IsSlotOpen[0].Equals("0") == false)
				{
					Init_Bag_ItemSlot();
					Init_BagSelectSlot_Img();
					TouchEvent(tmpMR, tmpGameObject);
					
					if (useItem_Kind == UseItem_Kind.Weapon_Scroll)
					{
						Active_ItemEventImage("01_Inven_enchant_W", m_List_WeaponKind);
					}

					if (useItem_Kind == UseItem_Kind.Armor_Scroll)
					{
						Active_ItemEventImage("01_Inven_enchant_A", m_List_ArmorKind);
					}
				}
				else
				{
					SoundManager.SoundPlay_ByName("button_Touch");
				}
			}
			
			if(touchStart_SlotName.Equals("02_Bag"))
			{
				Init_SmallInfoWindow();
				
				touch_SlotLocation = Touch_SlotLocation.Slot08_Bag02;
				start_Touch_SlotLocation = Touch_SlotLocation.Slot08_Bag02;
				end_Touch_SlotLocation = Touch_SlotLocation.Slot08_Bag02;
				
				if (m_List_IsSlotOpen[1].Equals("0") == false)
				{
					Init_Bag_ItemSlot();
					Init_BagSelectSlot_Img();
					TouchEvent(tmpMR, tmpGameObject);
					
					if (useItem_Kind == UseItem_Kind.Weapon_Scroll)
					{
						Active_ItemEventImage("01_Inven_enchant_W", m_List_WeaponKind);
					}
					if (useItem_Kind == UseItem_Kind.Armor_Scroll)
					{
						Active_ItemEventImage("01_Inven_enchant_A", m_List_ArmorKind);
					}
				}
				else
				{
					// 빈 슬롯일 때 구입 여부 알림창을 실행함.
					SoundManager.SoundPlay_ByName("button_Touch");
					// Locked bag 2 opens the purchase window priced for bag 2.
					Set_PaymentWindow(touch_SlotLocation);
				}
			}
			
			if(touchStart_SlotName.Equals("03_Bag"))
			{
				Init_SmallInfoWindow();
				
				touch_SlotLocation = Touch_SlotLocation.Slot09_Bag03;
				start_Touch_SlotLocation = Touch_SlotLocation.Slot09_Bag03;
				end_Touch_SlotLocation = Touch_SlotLocation.Slot09_Bag03;
				
				if (m_List_IsSlotOpen[2].Equals("0") == false)
				{
					Init_Bag_ItemSlot();
					Init_BagSelectSlot_Img();
					TouchEvent(tmpMR, tmpGameObject);
					
					if (useItem_Kind == UseItem_Kind.Weapon_Scroll)
					{
						Active_ItemEventImage("01_Inven_enchant_W", m_List_WeaponKind);
					}
					if (useItem_Kind == UseItem_Kind.Armor_Scroll)
					{
						Active_ItemEventImage("01_Inven_enchant_A", m_List_ArmorKind);
					}
				}
				else
				{
					// 빈 슬롯일 때 구입 여부 알림창을 실행함.
					if (m_List_IsSlotOpen[1].Equals("0"))
					{
						return;
					}
					Set_PaymentWindow(touch_SlotLocation);
				}
			}
		}
	}
	
	/// <summary>
	/// A name containing "+" has its enchant level read from the single character at index 1. For
	/// example "+3..." gives 3, and any level above 2 opens the purchase window offering a
	/// crystal-protected enchant. Levels 0 to 2, or names without "+", enchant directly. "+12..."
	/// would read 1.
	/// </summary>
	private void Touch_EnchantableItem()
	{	
		// 강화 재료 씌여진 숫자를 찾아 어떤 강화 상품인지 체크
		if (m_ItemName.Contains("+"))
		{
			m_EnchantNumber = int.Parse(m_ItemName.Substring(1,1));
			if (m_EnchantNumber > 2)
			{
				Set_PaymentEnchant();
			}
			else
			{
				Request_EnchantItem();
			}
		}
		else
		{
			Request_EnchantItem();
		}
	}
		
	// 이동:: // 이전 슬롯에서 떨어지는 위치가 ItemMove_Area 이여야 실행됨. 즉. 안떨어지면 실행 안됨.
	// TouchEnd. 이동	
	private void TouchEnd_ItemMove()
	{
		Ray tmp_ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit tmp_hit;
		
		// 터치한 위치에서 객체를 감지.
		if(Physics.Raycast(tmp_ray, out tmp_hit, 100000000))
		{
			touchEnd_SlotName = tmp_hit.collider.transform.parent.name;
			if (int.TryParse(touchEnd_SlotName.Remove(2), out m_SlotNumber))
			{
				m_SlotNumber--;
			}
			
			if(touchStart_SlotName.Equals(touchEnd_SlotName))
			{
				return;
			}
			
			GameObject tmpGameObject = tmp_hit.collider.gameObject;
			
			// 퀘스트 슬롯
			if(questSlot_Dic.ContainsKey(touchEnd_SlotName))
			{
				touch_SlotLocation = Touch_SlotLocation.Slot01_Quest_Location;
				end_Touch_SlotLocation = Touch_SlotLocation.Slot01_Quest_Location;
				
				m_SeverLanguage_EndtItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);

				// Dropping on an equipment slot moves only from a bag. Drops from within the same
				// set return early, and drops from the other equipment set are ignored.
				if (start_Touch_SlotLocation == Touch_SlotLocation.Slot01_Quest_Location)
				{
					return;
				}
				
				if (start_Touch_SlotLocation == Touch_SlotLocation.Slot04_Bag01_Location ||
					start_Touch_SlotLocation == Touch_SlotLocation.Slot05_Bag02_Location ||
					start_Touch_SlotLocation == Touch_SlotLocation.Slot06_Bag03_Location)
				{
					Request_MoveItem_ToSever("inS:inEH");
				}
			}
			
			// 로드 슬롯
			if(lordSlot_Dic.ContainsKey(touchEnd_SlotName))
			{
				touch_SlotLocation = Touch_SlotLocation.Slot02_Lord_Location;
				end_Touch_SlotLocation = Touch_SlotLocation.Slot02_Lord_Location;
				
				m_SeverLanguage_EndtItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);

				if (start_Touch_SlotLocation == Touch_SlotLocation.Slot02_Lord_Location)
				{
					return;
				}
				
				if (start_Touch_SlotLocation == Touch_SlotLocation.Slot04_Bag01_Location ||
				    start_Touch_SlotLocation == Touch_SlotLocation.Slot05_Bag02_Location ||
				    start_Touch_SlotLocation == Touch_SlotLocation.Slot06_Bag03_Location)
				{
					Request_MoveItem_ToSever("inS:inEH");
				}
			}
		
			// 인벤 슬롯 1
			if(bag01Slot_Dic.ContainsKey(touchEnd_SlotName))
			{
				touch_SlotLocation = Touch_SlotLocation.Slot04_Bag01_Location;
				end_Touch_SlotLocation = Touch_SlotLocation.Slot04_Bag01_Location;
				
				m_SeverLanguage_EndtItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);

				// Dropping on a bag slot moves from either equipment set or within that same bag.
				// A drop from a different bag onto a slot sends nothing; moving between bags goes
				// through the bag tab buttons.
				if (start_Touch_SlotLocation == Touch_SlotLocation.Slot01_Quest_Location ||
				    start_Touch_SlotLocation == Touch_SlotLocation.Slot02_Lord_Location  ||
				    start_Touch_SlotLocation == Touch_SlotLocation.Slot04_Bag01_Location)
				{
					Request_MoveItem_ToSever("inS:inEH");
				}
			}
			// 인벤 슬롯 2
			if(bag02Slot_Dic.ContainsKey(touchEnd_SlotName))
			{
				touch_SlotLocation = Touch_SlotLocation.Slot05_Bag02_Location;
				end_Touch_SlotLocation = Touch_SlotLocation.Slot05_Bag02_Location;
				
				m_SeverLanguage_EndtItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);

				if (start_Touch_SlotLocation == Touch_SlotLocation.Slot01_Quest_Location ||
				    start_Touch_SlotLocation == Touch_SlotLocation.Slot02_Lord_Location  ||
				    start_Touch_SlotLocation == Touch_SlotLocation.Slot05_Bag02_Location)
				{
					Request_MoveItem_ToSever("inS:inEH");
				}
			}
			// 인벤 슬롯 3
			if(bag03Slot_Dic.ContainsKey(touchEnd_SlotName))
			{
				touch_SlotLocation = Touch_SlotLocation.Slot06_Bag03_Location;
				end_Touch_SlotLocation = Touch_SlotLocation.Slot06_Bag03_Location;
				
				m_SeverLanguage_EndtItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);

				if (start_Touch_SlotLocation == Touch_SlotLocation.Slot01_Quest_Location ||
				    start_Touch_SlotLocation == Touch_SlotLocation.Slot02_Lord_Location  ||
				    start_Touch_SlotLocation == Touch_SlotLocation.Slot06_Bag03_Location)
				{
					Request_MoveItem_ToSever("inS:inEH");
				}
			}
			
			// 인벤 슬롯 1
			if (touchEnd_SlotName.Equals("01_Bag"))
			{
				touch_SlotLocation = Touch_SlotLocation.Slot07_Bag01;
				end_Touch_SlotLocation = Touch_SlotLocation.Slot07_Bag01;
				m_SlotNumber = Return_Number_EmptySlot(m_List_Bag_01);
				if (m_SlotNumber >= m_List_Bag_01.Count)
				{
					PopAnnouncement_Small_BagFull();
					return;
				}
				else
				{
					if (start_Touch_SlotLocation == Touch_SlotLocation.Slot04_Bag01_Location)
					{
						return;
					}
					
					m_SeverLanguage_EndtItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);
			
					if (start_Touch_SlotLocation == Touch_SlotLocation.Slot01_Quest_Location ||
					    start_Touch_SlotLocation == Touch_SlotLocation.Slot02_Lord_Location)
					{
						Request_MoveItem_ToSever("inS:inEH");
					}
					
					if (start_Touch_SlotLocation == Touch_SlotLocation.Slot05_Bag02_Location ||
					    start_Touch_SlotLocation == Touch_SlotLocation.Slot06_Bag03_Location)
					{
						Request_MoveItem_ToSever("inS");
					}
				}
			}
			
			// 인벤 슬롯 2  
			if (touchEnd_SlotName.Equals("02_Bag"))
			{
				touch_SlotLocation = Touch_SlotLocation.Slot08_Bag02;
				end_Touch_SlotLocation = Touch_SlotLocation.Slot08_Bag02;
				m_SlotNumber = Return_Number_EmptySlot(m_List_Bag_02);
				if (m_SlotNumber >= m_List_Bag_02.Count)
				{
					PopAnnouncement_Small_BagFull();
					return;
				}
				else
				{					
					if (start_Touch_SlotLocation == Touch_SlotLocation.Slot05_Bag02_Location)
					{
						return;
					}
					
					m_SeverLanguage_EndtItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);
					
					if (start_Touch_SlotLocation == Touch_SlotLocation.Slot01_Quest_Location ||
				    	start_Touch_SlotLocation == Touch_SlotLocation.Slot02_Lord_Location)
					{
						Request_MoveItem_ToSever("inS:inEH");
					}
					
					if (start_Touch_SlotLocation == Touch_SlotLocation.Slot04_Bag01_Location ||
				    	start_Touch_SlotLocation == Touch_SlotLocation.Slot06_Bag03_Location)
					{
						Request_MoveItem_ToSever("inS");
					}
				}
			}
			
			// 인벤 슬롯 3
			if (touchEnd_SlotName.Equals("03_Bag"))
			{
				touch_SlotLocation = Touch_SlotLocation.Slot09_Bag03;
				end_Touch_SlotLocation = Touch_SlotLocation.Slot09_Bag03;
				m_SlotNumber = Return_Number_EmptySlot(m_List_Bag_03);
				if (m_SlotNumber >= m_List_Bag_03.Count)
				{
					PopAnnouncement_Small_BagFull();
					return;
				}
				else
				{				
					if (start_Touch_SlotLocation == Touch_SlotLocation.Slot06_Bag03_Location)
					{
						return;
					}
					
					m_SeverLanguage_EndtItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);
					
					if (start_Touch_SlotLocation == Touch_SlotLocation.Slot01_Quest_Location ||
				    	start_Touch_SlotLocation == Touch_SlotLocation.Slot02_Lord_Location)
					{
						Request_MoveItem_ToSever("inS:inEH");
					}
					
					if (start_Touch_SlotLocation == Touch_SlotLocation.Slot04_Bag01_Location ||
				    	start_Touch_SlotLocation == Touch_SlotLocation.Slot05_Bag02_Location)
					{
						Request_MoveItem_ToSever("inS");
					}
				}
			}
		}
	}

	// m_List_Bag_01~03 리스트에서 idx == 0을 찾는다.
	private int Return_Number_EmptySlot(List<string> BagList)
	{
		int loopCount = 0;
		
		// 빈 슬롯 확인
		foreach (string item in BagList)
		{
			if (item.Equals("0"))
			{
				return loopCount;
			}
			loopCount++;
		}
		return loopCount;
	}

	// 실행
	// Up 이벤트
	private void TouchUp_Icon(tk2dButton sender)
	{
		StartCoroutine("ToucUpSequence");
	}

	
	/// <summary>
	/// Waits DOUBLETOUCH_TIME so a double touch on this release can set isTouchUpBlock first. Sell
	/// mode, scroll modes and blocked taps stop here. A tap on an equipment item inside a bag opens
	/// the stat comparison for it.
	/// </summary>
	private IEnumerator ToucUpSequence()
	{
		yield return new WaitForSeconds(DOUBLETOUCH_TIME);

		// 더블 터치시 사용 실패하면 터치가 되어 정보창이 바뀌는 것을 방지합니다.
		if (isTouchUpBlock == true)
		{
			yield break;
		}

		if (isActiveSell)
		{
			yield break;
		}
		
		if (useItem_Kind == UseItem_Kind.Weapon_Scroll)
		{
			yield break;	
		}
		
		if (useItem_Kind == UseItem_Kind.Armor_Scroll)
		{
			yield break;	
		}
		
		if (isIgnore_SetInfoViwer == false)
		{
			if (m_ItemInventoryKind == "무기및방어구아이템")
			{
				// Inventory
				if(touch_SlotLocation == Touch_SlotLocation.Slot04_Bag01_Location ||
				   touch_SlotLocation == Touch_SlotLocation.Slot05_Bag02_Location || 
				   touch_SlotLocation == Touch_SlotLocation.Slot06_Bag03_Location)
				{
					Set_HeroState_Viewer_WeaponAndArmor();
					yield break;
				}
			}
		}
		
		// Reaching here clears the flag set by a drag or move, so the suppression applies to
		// exactly one touch-up.
		isIgnore_SetInfoViwer = false;
	}
	
	private void TouchPressed_Icon(tk2dButton sender)
	{
	}

	// 실행
	// Complete 이벤트, 이동 실행코드
	private void completeTouch()
	{
	}

	/// <summary>
	/// Only the down and up handlers are attached in Start.
	/// </summary>
	private void Add_ButtonDownEvent()
	{
		tk2dButton button;
		
		foreach (GameObject tmp_Object in m_Select_Image)
		{
			button = tmp_Object.GetComponent<tk2dButton>();
			button.ButtonDownEvent += TouchDown_Icon;
		}
	}

	private void Add_ButtonPressedEvent()
	{
		tk2dButton button;

		foreach (GameObject tmp_Object in m_Select_Image)
		{
			button = tmp_Object.GetComponent<tk2dButton>();
			button.ButtonUpEvent += TouchPressed_Icon;
		}
	}

	private void Add_ButtonUpEvent()
	{
		tk2dButton button;
		
		foreach (GameObject tmp_Object in m_Select_Image)
		{
			button = tmp_Object.GetComponent<tk2dButton>();
			button.ButtonUpEvent += TouchUp_Icon;
		}
	}

	/// <summary>
	/// Does nothing when the quest tab is already shown. Otherwise it records the target tab and
	/// asks the server to swap. The screen is redrawn only when success_Recv_Data handles the swap
	/// reply.
	/// </summary>
	private void QuestOnly_Button()
	{
		if (swap_QuestAndLordTab == Swap_QuestAndLordTab.QuestTab)
		{
			return;
		}
		
		swap_QuestAndLordTab = Swap_QuestAndLordTab.QuestTab;
		Command_QuestAndLordTab_Swap_ToSever();
	}
	
	/// <summary>
	/// Draws the quest set: shows its control and hides the lord one, colours the tab labels, draws
	/// the images and levels, refreshes strength locks and the two-handed icon, and re-applies
	/// scroll highlights if a scroll is active.
	/// </summary>
	private void Set_QuestOnly_Button()
	{
		Inactive_ItemSlot();
		isLordTab = false;			
		Set_HeroState_Viewer();
		EventManager.Change_TextMesh(m_Text_QustSlot, "任务套装", Color.yellow);
		EventManager.Change_TextMesh(m_Text_LordSlot, "君主套装", Color.gray);

		if (m_Control_QuestSlot.active == false)
		{
			m_Control_QuestSlot.SetActiveRecursively(true);
		}
		
		if (m_Control_LordSlot.active == true)
		{
			m_Control_LordSlot.SetActiveRecursively(false);
		}
		
		EventManager.Arrangement_ItemImage(m_QusetSlot, m_List_QuestItem);
		EventManager.Arrangement_ItemLevel(m_QusetSlot, m_List_QuestItem, m_Wear_Item_Level);
		
		CheckItemStrState();
		ActiveIconImage_IfEquipTwoHandedSword();
		if (useItem_Kind == UseItem_Kind.Weapon_Scroll)
		{
			Active_ItemEventImage("01_Inven_enchant_W", m_List_WeaponKind);
		}

		if (useItem_Kind == UseItem_Kind.Armor_Scroll)
		{
			Active_ItemEventImage("01_Inven_enchant_A", m_List_ArmorKind);
		}
	}
	
	private void LordOnly_Button()
	{
		if (swap_QuestAndLordTab == Swap_QuestAndLordTab.LordTab)
		{
			return;
		}
		
		swap_QuestAndLordTab = Swap_QuestAndLordTab.LordTab;
		Command_QuestAndLordTab_Swap_ToSever();
	}
	
	/// <summary>
	/// The lord counterpart of Set_QuestOnly_Button, drawing m_LordSlot with the lord item list and
	/// the lord stats view.
	/// </summary>
	private void Set_LordOnly_Button()
	{
		Inactive_ItemSlot();
		isLordTab = true;
		Set_Lord_HeroState_Viewer();
		EventManager.Change_TextMesh(m_Text_LordSlot, "君主套装", Color.yellow);
		EventManager.Change_TextMesh(m_Text_QustSlot, "任务套装", Color.gray);
		
		if (m_Control_LordSlot.active == false)
		{
			m_Control_LordSlot.SetActiveRecursively(true);
		}
		
		if (m_Control_QuestSlot.active == true)
		{
			m_Control_QuestSlot.SetActiveRecursively(false);
		}
		
		EventManager.Arrangement_ItemImage(m_LordSlot, m_List_LordItem);
		EventManager.Arrangement_ItemLevel(m_LordSlot, m_List_LordItem, m_Wear_Item_Level);

		CheckItemStrState();
		ActiveIconImage_IfEquipTwoHandedSword();
		if (useItem_Kind == UseItem_Kind.Weapon_Scroll)
		{
			Active_ItemEventImage("01_Inven_enchant_W", m_List_WeaponKind);
		}
		
		if (useItem_Kind == UseItem_Kind.Armor_Scroll)
		{
			Active_ItemEventImage("01_Inven_enchant_A", m_List_ArmorKind);
		}
	}
	
	/// <summary>
	/// Chooses the visible bag from start_Touch_SlotLocation and end_Touch_SlotLocation. Each
	/// matching block switches controls and redraws that bag, so when several match, the last one
	/// wins. For example, a drag starting in bag 1 that ended in a bag 2 slot runs the bag 1 block,
	/// then the bag 2 block, and leaves bag 2 shown.
	/// </summary>
	private void Init_Bag_ItemSlot()
	{
		// 아이템 슬롯 표시를 비활성화  
		Inactive_ItemSlot();
		
		if (start_Touch_SlotLocation == Touch_SlotLocation.Slot07_Bag01 || 
			start_Touch_SlotLocation == Touch_SlotLocation.Slot04_Bag01_Location ||
			end_Touch_SlotLocation == Touch_SlotLocation.Slot04_Bag01_Location)
		{
			if (m_Control_BagSlot_01.active == false)
			{
				m_Control_BagSlot_01.SetActiveRecursively(true);
			}
			
			if (m_Control_BagSlot_02.active == true)
			{
				m_Control_BagSlot_02.SetActiveRecursively(false);
			}
			
			if (m_Control_BagSlot_03.active == true)
			{
				m_Control_BagSlot_03.SetActiveRecursively(false);
			}
			
			EventManager.Arrangement_ItemImage(m_BagSlot_01, m_List_Bag_01);
			EventManager.Arrangement_ItemCount(m_BagSlot_01, m_List_Bag_01);
			EventManager.Arrangement_ItemLevel(m_BagSlot_01, m_List_Bag_01, m_Item_Level);

			CheckItemStrState();
		}
		
		if (start_Touch_SlotLocation == Touch_SlotLocation.Slot08_Bag02 || 
			start_Touch_SlotLocation == Touch_SlotLocation.Slot05_Bag02_Location ||
			end_Touch_SlotLocation == Touch_SlotLocation.Slot05_Bag02_Location)
		{
			if (m_Control_BagSlot_02.active == false)
			{
				m_Control_BagSlot_02.SetActiveRecursively(true);
			}
			
			if (m_Control_BagSlot_01.active == true)
			{
				m_Control_BagSlot_01.SetActiveRecursively(false);
			}
			
			if (m_Control_BagSlot_03.active == true)
			{
				m_Control_BagSlot_03.SetActiveRecursively(false);
			}
			
			EventManager.Arrangement_ItemImage(m_BagSlot_02, m_List_Bag_02);
			EventManager.Arrangement_ItemCount(m_BagSlot_02, m_List_Bag_02);
			EventManager.Arrangement_ItemLevel(m_BagSlot_02, m_List_Bag_02, m_Item_Level);

			CheckItemStrState();
		}
		
		if (start_Touch_SlotLocation == Touch_SlotLocation.Slot09_Bag03 || 
			start_Touch_SlotLocation == Touch_SlotLocation.Slot06_Bag03_Location ||
			end_Touch_SlotLocation == Touch_SlotLocation.Slot06_Bag03_Location)
		{
			if (m_Control_BagSlot_03.active == false)
			{
				m_Control_BagSlot_03.SetActiveRecursively(true);
			}
			
			if (m_Control_BagSlot_01.active == true)
			{
				m_Control_BagSlot_01.SetActiveRecursively(false);
			}
			
			if (m_Control_BagSlot_02.active == true)
			{
				m_Control_BagSlot_02.SetActiveRecursively(false);
			}
			
			EventManager.Arrangement_ItemImage(m_BagSlot_03, m_List_Bag_03);
			EventManager.Arrangement_ItemCount(m_BagSlot_03, m_List_Bag_03);
			EventManager.Arrangement_ItemLevel(m_BagSlot_03, m_List_Bag_03, m_Item_Level);

			CheckItemStrState();
		}
		
		// A drop that ended on the tab of the bag already visible redraws its images and counts
		// again.
		if (end_Touch_SlotLocation == Touch_SlotLocation.Slot07_Bag01 && m_Control_BagSlot_01.active == true)
		{
			EventManager.Arrangement_ItemImage(m_BagSlot_01, m_List_Bag_01);
			EventManager.Arrangement_ItemCount(m_BagSlot_01, m_List_Bag_01);
		}
		
		if (end_Touch_SlotLocation == Touch_SlotLocation.Slot08_Bag02 && m_Control_BagSlot_02.active == true)
		{
			EventManager.Arrangement_ItemImage(m_BagSlot_02, m_List_Bag_02);
			EventManager.Arrangement_ItemCount(m_BagSlot_02, m_List_Bag_02);
		}
		
		if (end_Touch_SlotLocation == Touch_SlotLocation.Slot09_Bag03 && m_Control_BagSlot_03.active == true)
		{
			EventManager.Arrangement_ItemImage(m_BagSlot_03, m_List_Bag_03);
			EventManager.Arrangement_ItemCount(m_BagSlot_03, m_List_Bag_03);
		}

		
	}

	/// <summary>
	/// Turns on the touched slot's highlight, plays the touch sound and shrinks the icon from 1.2
	/// back to 1 over DOUBLETOUCH_TIME with an ease-out curve.
	/// </summary>
	private void TouchEvent(MeshRenderer tmp_MeshRender, GameObject hitObject)
	{
		tmp_MeshRender.enabled = true;
		SoundManager.SoundPlay_ByName("button_Touch");
		// 아이콘을 눌렀을 때 크기가 원래대로 돌아오는 애니메이션
		iTween.ScaleTo(hitObject, iTween.Hash("x", 1, "y", 1, "time", DOUBLETOUCH_TIME, "easetype", "easeOutCirc"));
	}
	
	// 6-3
	// 실행
	// 아이템 정보 업데이트
	private void Save_ItemInfo(int itemNumber)
	{
		m_ItemNum_Init = PlayerPrefs.GetInt("Call_Item_ByNum_INIT");
		m_ItemNum = itemNumber;

		if (m_ItemNum_Init == 0 || m_ItemNum == 0)
		{
			m_ItemName_Edit = string.Empty;
			m_ItemInventoryKind = string.Empty;
			
			m_ItemGrade = 1;
			m_ItemName = string.Empty;
			m_ItemKind = string.Empty;
			m_ItemAmount = 0;
			m_ItemFileName = string.Empty;
		}
		else
		{
			//아이템 정보 텍스트 변경
			m_ItemGrade = int.Parse(TableData.select("item", m_ItemNum_Init.ToString(), "grade"));
			//아이템 이름 텍스트 변경
			m_ItemName = TableData.select("item", m_ItemNum_Init.ToString(), "name");
			//아이템 종류 텍스트 변경
			m_ItemKind = TableData.select("item", m_ItemNum_Init.ToString(), "kind");
			//아이템 갯수 텍스트 변경
			m_ItemAmount = EventManager.Item_Amount(m_ItemNum);
			//아이템 이미지 텍스트 변경
			m_ItemFileName = TableData.select("item", m_ItemNum_Init.ToString(), "filename");
		}
	}
	
	// 이전 정보 창을 보여준다.
	private void Set_HeroState_Viewer_QuestAndLordTab()
	{
		//캐릭 정보 텍스트 변경
		if (m_ItemName.Length > 12)
		{
			m_ItemName_Edit = m_ItemName.Remove(10) + "...";
		}
		else
		{
			m_ItemName_Edit = m_ItemName;
		}
		
		m_ItemInventoryKind = EventManager.Item_InventoryKind(m_ItemKind);
		// 나의 정보를 보는 것과 로드의 정보를 보는 것을 구분한다
		if (isLordTab == true)
		{
			Set_Lord_HeroState_Viewer();
		}
		else
		{
			Set_HeroState_Viewer();
		}
		
		switch (m_ItemInventoryKind)
		{
		case "종류없음":
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[0], string.Empty);
			break;
		case "무기및방어구아이템":
			EventManager.Change_TextMesh_Grade(m_HeroState_Viewer_TextList[0], m_ItemName_Edit, m_ItemGrade);
			break;
		case "일반아이템":
			// 일반 아이템 처리
			EventManager.Change_TextMesh_Grade(m_HeroState_Viewer_TextList[0], m_ItemName_Edit, m_ItemGrade);
			break;
		}
	}

	// 장비를 선택했을 때 정보 확인
	private void Set_HeroState_Viewer_WeaponAndArmor()
	{
		if (isLordTab == true)
		{
			string enchnatNumber = HeroData.select("health/1/demon/" + m_ItemNum_Init);
			
			if (string.IsNullOrEmpty(enchnatNumber))
			{
				severComunicationList = SeverComunicationList.TouchItem_WeaponAndAmor_LordTab;
				Request_QuestAndLordTabInfo_FromSever_ToBag((int.Parse(touchStart_SlotName.Remove(2))- 1));
			}
			else
			{
				Set_Lord_HeroState_Viewer(m_ItemNum_Init);
			}
			
		}
		else
		{
			string enchnatNumber = HeroData.select("health/0/demon/" + m_ItemNum_Init);
			if (string.IsNullOrEmpty(enchnatNumber))
			{
				severComunicationList = SeverComunicationList.TouchItem_WeaponAndAmor_QuestTab;
				Request_QuestAndLordTabInfo_FromSever_ToBag((int.Parse(touchStart_SlotName.Remove(2))- 1));
			}
			else
			{
				Set_HeroState_Viewer(m_ItemNum_Init);
			}
		}
	}
	
	// Function
	private void Set_Bag()
	{
		int count;
		tk2dSprite tmpSprite;
		// 인벤 슬롯 1
		if (m_List_IsSlotOpen[0].Equals("0") == false)
		{
			// 카운팅
			count = 0;
			tmpSprite = m_Image_Bag[0].GetComponent<tk2dSprite>();
			foreach (string item in m_List_Bag_01)
			{
				if (item.Equals("0"))
				{
					count++;
				}
			}
			count = m_List_Bag_01.Count - count;
			EventManager.Change_TextMesh(m_Text_BagCount[0], count.ToString());
			// 업데이트
			if (tmpSprite.spriteId != tmpSprite.GetSpriteIdByName("01_Inven_itemboxicon"))
			{
				EventManager.Change_2DTKIMG_ByName(m_Image_Bag[0], "01_Inven_itemboxicon");
			}
		}
		else
		{
			EventManager.Change_TextMesh(m_Text_BagCount[0], string.Empty);
			
			// 업데이트
			EventManager.Change_2DTKIMG_ByName(m_Image_Bag[0], "01_Inven_itembox_lock");
		}
		
		// 인벤 슬롯 2
		if (m_List_IsSlotOpen[1].Equals("0") == false)
		{
			// 카운팅
			count = 0;
			tmpSprite = m_Image_Bag[1].GetComponent<tk2dSprite>();
			foreach (string item in m_List_Bag_02)
			{
				if (item.Equals("0"))
				{
					count++;
				}
			}
			count = m_List_Bag_02.Count - count;
			EventManager.Change_TextMesh(m_Text_BagCount[1], count.ToString());
			// 업데이트
			if (tmpSprite.spriteId != tmpSprite.GetSpriteIdByName("01_Inven_itemboxicon"))
			{
				EventManager.Change_2DTKIMG_ByName(m_Image_Bag[1], "01_Inven_itemboxicon");
			}
		}
		else
		{
			EventManager.Change_TextMesh(m_Text_BagCount[1], string.Empty);
			
			// 업데이트
			EventManager.Change_2DTKIMG_ByName(m_Image_Bag[1], "01_Inven_itembox_lock");
		}
		
		// 인벤 슬롯 3
		if (m_List_IsSlotOpen[2].Equals("0") == false)
		{
			// 카운팅
			count = 0;
			tmpSprite = m_Image_Bag[2].GetComponent<tk2dSprite>();
			foreach (string item in m_List_Bag_03)
			{
				if (item.Equals("0"))
				{
					count++;
				}
			}
			count = m_List_Bag_03.Count - count;
			EventManager.Change_TextMesh(m_Text_BagCount[2], count.ToString());
			// 업데이트
			if (tmpSprite.spriteId != tmpSprite.GetSpriteIdByName("01_Inven_itemboxicon"))
			{
				EventManager.Change_2DTKIMG_ByName(m_Image_Bag[2], "01_Inven_itemboxicon");
			}
		}
		else
		{
			EventManager.Change_TextMesh(m_Text_BagCount[2], string.Empty);
			
			// 업데이트
			EventManager.Change_2DTKIMG_ByName(m_Image_Bag[2], "01_Inven_itembox_lock");
		}
	}
	
	/// <summary>
	/// Sets all three markers, then forces bags 2 and 3 off when locked. Bag 1's marker follows the
	/// argument alone.
	/// </summary>
	private void Active_BagPlusImage(bool active)
	{
		m_BagPlusImage[0].active = active;
		m_BagPlusImage[1].active = active;
		m_BagPlusImage[2].active = active;
		
		if (m_List_IsSlotOpen[1].Equals("0"))
		{
			m_BagPlusImage[1].active = false;
		}
		
		if (m_List_IsSlotOpen[2].Equals("0"))
		{
			m_BagPlusImage[2].active = false;
		}
	}
	
	/// <summary>
	/// Makes every overlay transparent and adds a FadeSprite to each, storing it at the same index
	/// as its overlay so fades can be addressed by overlay index.
	/// </summary>
	private void AttachScript_FadeSprite()
	{
		fadeSprite = new FadeSprite[m_GoldCoin_Image.Length];
		
		int loopCount = 0;
		tk2dSprite coinSprite;
		
		foreach(GameObject tmp_CoinImage in m_GoldCoin_Image)
		{
			coinSprite = tmp_CoinImage.GetComponent<tk2dSprite>();
			coinSprite.color = new Color(1,1,1,0);
			fadeSprite[loopCount] = tmp_CoinImage.AddComponent<FadeSprite>();
			loopCount++;
		}
	}
	
	private void ActiveBlcokWindow()
	{
		m_Control_SideBagButton_BlockWindow[0].active = true;
		m_Control_SideBagButton_BlockWindow[1].active = true;
	}
	
	private void InactiveBlcokWindow()
	{
		m_Control_SideBagButton_BlockWindow[0].active = false;
		m_Control_SideBagButton_BlockWindow[1].active = false;
	}
	
	private void SetButton_ActiveSellItem()
	{
		m_Related_SellButton[0].SetActiveRecursively(false);
		m_Related_SellButton[1].SetActiveRecursively(false);
		
		m_Related_SellButton[2].SetActiveRecursively(true);
		m_Related_SellButton[3].SetActiveRecursively(true);
	}
	
	private void SetButton_InactiveSellItem()
	{
		m_Related_SellButton[0].SetActiveRecursively(true);
		m_Related_SellButton[1].SetActiveRecursively(true);
		
		m_Related_SellButton[2].SetActiveRecursively(false);
		m_Related_SellButton[3].SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Indices 18 to 20 of m_Select_Image are the three bag tab highlights. This variant clears all
	/// three, the next lights bag 1 only, and the int overload lights the one-based bag given; any
	/// other number leaves all three off.
	/// </summary>
	private void Init_BagSelectSlot_Img()
	{
		MeshRenderer tmpMR_01 = m_Select_Image[18].GetComponent<MeshRenderer>();
		MeshRenderer tmpMR_02 = m_Select_Image[19].GetComponent<MeshRenderer>();
		MeshRenderer tmpMR_03 = m_Select_Image[20].GetComponent<MeshRenderer>();
		
		tmpMR_01.enabled = false;
		tmpMR_02.enabled = false;
		tmpMR_03.enabled = false;
	}
	
	private void Init_BagSelectSlot_Img_First()
	{
		MeshRenderer tmpMR_01 = m_Select_Image[18].GetComponent<MeshRenderer>();
		MeshRenderer tmpMR_02 = m_Select_Image[19].GetComponent<MeshRenderer>();
		MeshRenderer tmpMR_03 = m_Select_Image[20].GetComponent<MeshRenderer>();
		
		tmpMR_01.enabled = true;
		tmpMR_02.enabled = false;
		tmpMR_03.enabled = false;
	}
	
	private void Init_BagSelectSlot_Img(int bagNumber)
	{
		MeshRenderer tmpMR_01 = m_Select_Image[18].GetComponent<MeshRenderer>();
		MeshRenderer tmpMR_02 = m_Select_Image[19].GetComponent<MeshRenderer>();
		MeshRenderer tmpMR_03 = m_Select_Image[20].GetComponent<MeshRenderer>();
		
		tmpMR_01.enabled = false;
		tmpMR_02.enabled = false;
		tmpMR_03.enabled = false;
		
		if (bagNumber == 1)
		{
			tmpMR_01.enabled = true;
		}
		
		if (bagNumber == 2)
		{
			tmpMR_02.enabled = true;
		}
		
		if (bagNumber == 3)
		{
			tmpMR_03.enabled = true;
		}
	}
	
	/// <summary>
	/// Draws the quest set's current stats in grey with no item comparison. Rows 1 to 5 are shown,
	/// row 10 is hidden, and the required-strength row reads "-".
	/// </summary>
	private void Set_HeroState_Viewer()
	{
		int max_hp = HeroData.select_int("max_hp");
		int attack_sum = HeroData.select_int("attack_sum");
		int defence = HeroData.select_int("defence");
		
		int health_0 = HeroData.select_int("health/0");
		int strength_0 = HeroData.select_int("strength/0");
		int intellect_0 = HeroData.select_int("intellect/0");
		int command_0 = HeroData.select_int("command/0");
		int charm_0 = HeroData.select_int("charm/0");
		
		m_HeroState_Viewer_TextList[1].active = true;
		m_HeroState_Viewer_TextList[2].active = true;
		m_HeroState_Viewer_TextList[3].active = true;
		m_HeroState_Viewer_TextList[4].active = true;
		m_HeroState_Viewer_TextList[5].active = true;
		
		m_HeroState_Viewer_TextList[10].active = false;
		
		EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[1], "所需力量 : -", Color.gray);
		EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[2], "体力 : " + max_hp, Color.gray);
		EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[3], "攻击力 : " + attack_sum, Color.gray);
		EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[4], "防御力 : " + defence, Color.gray);
		EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[5], "体魄 : " + health_0, Color.gray);
		EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[6], "力量 : " + strength_0, Color.gray);
		EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[7], "智力 : " + intellect_0, Color.gray);
		EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[8], "统率 : " + command_0, Color.gray);
		EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[9], "魅力 : " + charm_0, Color.gray);
	}
	
	// 함수 정리
	private void Set_HeroState_Viewer(int itemNumber)
	{
		EventManager.Change_TextMesh_Grade(m_HeroState_Viewer_TextList[0], m_ItemName_Edit, m_ItemGrade);
		
		int necessaryStrength = TableData.select_int("item", itemNumber.ToString(), "req_str");
		int max_hp = HeroData.select_int("max_hp");
		int attack_sum = HeroData.select_int("attack_sum");
		int defence = HeroData.select_int("defence");
		int health_0 = HeroData.select_int("health/0");
		int strength_0 = HeroData.select_int("strength/0");
		int intellect_0 = HeroData.select_int("intellect/0");
		int command_0 = HeroData.select_int("command/0");
		int charm_0 = HeroData.select_int("charm/0");
		int max_hp_Demon = HeroData.select_int("max_hp/demon/" + itemNumber);
		int attack_sum_Demon = HeroData.select_int("attack_sum/demon/" + itemNumber);
		int defence_Demon = HeroData.select_int("defence/demon/" + itemNumber);
		int health_0_Demon = HeroData.select_int("health/0/demon/" + itemNumber);
		int strength_0_Demon = HeroData.select_int("strength/0/demon/" + itemNumber);
		int intellect_0_Demon = HeroData.select_int("intellect/0/demon/" + itemNumber);
		int command_0_Demon = HeroData.select_int("command/0/demon/" + itemNumber);
		int charm_0_Demon = HeroData.select_int("charm/0/demon/" + itemNumber);
		
		m_HeroState_Viewer_TextList[1].active = true;
		m_HeroState_Viewer_TextList[2].active = true;
		m_HeroState_Viewer_TextList[3].active = true;
		m_HeroState_Viewer_TextList[4].active = true;
		m_HeroState_Viewer_TextList[5].active = true;
		m_HeroState_Viewer_TextList[10].active = false;
		
		// The requirement is green when current quest strength meets it, and red with the
		// cannot-wear suffix otherwise.
		if (strength_0 >= necessaryStrength)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[1], "所需力量 : " + necessaryStrength, Color.green);
		}	
		else
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[1], "所需力量 : " + necessaryStrength + " (无法穿戴)", Color.red);
		}
		
		if (max_hp_Demon > max_hp)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[2], "体力 : " + max_hp + "(+" + (max_hp_Demon - max_hp) + ")", Color.green);
		}
		else if (max_hp_Demon < max_hp)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[2], "体力 : " + max_hp + "(-" + (max_hp - max_hp_Demon) + ")", Color.red);
		}
		else if (max_hp_Demon == max_hp)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[2], "体力 : " + max_hp, Color.white);
		}

		if (attack_sum_Demon > attack_sum)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[3], "攻击力 : " + attack_sum + "(+" + (attack_sum_Demon - attack_sum) + ")", Color.green);
		}
		else if (attack_sum_Demon < attack_sum)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[3], "攻击力 : " + attack_sum + "(-" + (attack_sum - attack_sum_Demon) + ")", Color.red);
		}
		else if (attack_sum_Demon == attack_sum)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[3], "攻击力 : " + attack_sum, Color.white);
		}

		if (defence_Demon > defence)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[4], "防御力 : " + defence + "(+" + (defence_Demon - defence) + ")", Color.green);
		}
		else if (defence_Demon < defence)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[4], "防御力 : " + defence + "(-" + (defence - defence_Demon) + ")", Color.red);
		}
		else if (defence_Demon == defence)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[4], "防御力 : " + defence, Color.white);
		}

		if (health_0_Demon > health_0)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[5], "体魄 : " + health_0 + "(+" + (health_0_Demon - health_0) + ")", Color.green);
		}
		else if (health_0_Demon < health_0)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[5], "体魄 : " + health_0 + "(-" + (health_0 - health_0_Demon) + ")", Color.red);
		}
		else if (health_0_Demon == health_0)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[5], "体魄 : " + health_0, Color.white);
		}

		if (strength_0_Demon > strength_0)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[6], "力量 : " + strength_0_Demon + "(+" + (strength_0_Demon - strength_0) + ")", Color.green);
		}
		else if (strength_0_Demon < strength_0)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[6], "力量 : " + strength_0_Demon + "(-" + (strength_0 - strength_0_Demon) + ")", Color.red);
		}
		else if (strength_0_Demon == strength_0)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[6], "力量 : " + strength_0_Demon, Color.white);
		}

		if (intellect_0_Demon > intellect_0)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[7], "智力 : " + intellect_0 + "(+" + (intellect_0_Demon - intellect_0) + ")", Color.green);
		}
		else if (intellect_0_Demon < intellect_0)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[7], "智力 : " + intellect_0 + "(-" + (intellect_0 - intellect_0_Demon) + ")", Color.red);
		}
		else if (intellect_0_Demon == intellect_0)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[7], "智力 : " + intellect_0, Color.white);
		}

		if (command_0_Demon > command_0)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[8], "统率 : " + command_0 + "(+" + (command_0_Demon - command_0) + ")", Color.green);
		}
		else if (command_0_Demon < command_0)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[8], "统率 : " + command_0 + "(-" + (command_0 - command_0_Demon) + ")", Color.red);
		}
		else if (command_0_Demon == command_0)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[8], "统率 : " + command_0, Color.white);
		}

		if (charm_0_Demon > charm_0)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[9], "魅力 : " + charm_0 + "(+" + (charm_0_Demon - charm_0) + ")", Color.green);
		}
		
		if (charm_0_Demon < charm_0)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[9], "魅力 : " + charm_0 + "(-" + (charm_0 - charm_0_Demon) + ")", Color.red);
		}
		
		if (charm_0_Demon == charm_0)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[9], "魅力 : " + charm_0, Color.white);
		}
	}
	
	/// <summary>
	/// Returns when the quest set is active. Otherwise it shows only strength, intellect, command
	/// and charm for the lord set, compared the same way, with rows 1 to 5 hidden and row 10 shown.
	/// </summary>
	private void Set_Lord_HeroState_Viewer(int itemNumber)
	{

		if (HeroData.select("select_inven_slot").Equals("0"))
		{
			return;
		}
		
		int strength_1 = HeroData.select_int("strength/1");
		int intellect_1 = HeroData.select_int("intellect/1");
		int command_1 = HeroData.select_int("command/1");
		int charm_1 = HeroData.select_int("charm/1");
		int strength_1_Demon = HeroData.select_int("strength/1/demon/" + itemNumber);
		int intellect_1_Demon = HeroData.select_int("intellect/1/demon/" + itemNumber);
		int command_1_Demon = HeroData.select_int("command/1/demon/" + itemNumber);
		int charm_1_Demon = HeroData.select_int("charm/1/demon/" + itemNumber);

		m_HeroState_Viewer_TextList[1].active = false;
		m_HeroState_Viewer_TextList[2].active = false;
		m_HeroState_Viewer_TextList[3].active = false;
		m_HeroState_Viewer_TextList[4].active = false;
		m_HeroState_Viewer_TextList[5].active = false;
		m_HeroState_Viewer_TextList[10].active = true;

		if (strength_1_Demon > strength_1)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[6], "力量 : " + strength_1_Demon + "(+" + (strength_1_Demon - strength_1) + ")", Color.green);
		}
		else if (strength_1_Demon < strength_1)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[6], "力量 : " + strength_1_Demon + "(-" + (strength_1 - strength_1_Demon) + ")", Color.red);
		}
		else if (strength_1_Demon == strength_1)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[6], "力量 : " + strength_1_Demon, Color.white);
		}

		if (intellect_1_Demon > intellect_1)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[7], "智力 : " + intellect_1 + "(+" + (intellect_1_Demon - intellect_1) + ")", Color.green);
		}
		else if (intellect_1_Demon < intellect_1)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[7], "智力 : " + intellect_1 + "(-" + (intellect_1 - intellect_1_Demon) + ")", Color.red);
		}
		else if (intellect_1_Demon == intellect_1)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[7], "智力 : " + intellect_1, Color.white);
		}

		if (command_1_Demon > command_1)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[8], "统率 : " + command_1 + "(+" + (command_1_Demon - command_1) + ")", Color.green);
		}
		else if (command_1_Demon < command_1)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[8], "统率 : " + command_1 + "(-" + (command_1 - command_1_Demon) + ")", Color.red);
		}
		else if (command_1_Demon == command_1)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[8], "统率 : " + command_1, Color.white);
		}

		if (charm_1_Demon > charm_1)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[9], "魅力 : " + charm_1 + "(+" + (charm_1_Demon - charm_1) + ")", Color.green);
		}
		
		if (charm_1_Demon < charm_1)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[9], "魅力 : " + charm_1 + "(-" + (charm_1 - charm_1_Demon) + ")", Color.red);
		}
		
		if (charm_1_Demon == charm_1)
		{
			EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[9], "魅力 : " + charm_1, Color.white);
		}
	}
	
	/// <summary>
	/// Base lord stats without comparison. The same rows are hidden and shown as in the comparing
	/// overload.
	/// </summary>
	private void Set_Lord_HeroState_Viewer()
	{
		int max_hp = HeroData.select_int("max_hp");
		int attack_sum = HeroData.select_int("attack_sum");
		int defence = HeroData.select_int("defence");
		
		int health_1 = HeroData.select_int("health/1");
		int strength_1 = HeroData.select_int("strength/1");
		int intellect_1 = HeroData.select_int("intellect/1");
		int command_1 = HeroData.select_int("command/1");
		int charm_1 = HeroData.select_int("charm/1");
		
		m_HeroState_Viewer_TextList[1].active = false;
		m_HeroState_Viewer_TextList[2].active = false;
		m_HeroState_Viewer_TextList[3].active = false;
		m_HeroState_Viewer_TextList[4].active = false;
		m_HeroState_Viewer_TextList[5].active = false;
		m_HeroState_Viewer_TextList[10].active = true;
		
		EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[1], "所需力量 : -", Color.gray);
		EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[6], "力量 : " + strength_1, Color.gray);
		EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[7], "智力 : " + intellect_1, Color.gray);
		EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[8], "统率 : " + command_1, Color.gray);
		EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[9], "魅力 : " + charm_1, Color.gray);
	}

	// 6-2
	// 실행
	// Function
	// > 6-2-1. 인벤토리 정보를 업데이트
	// > 6-2-2. 기호 별로 정렬하여 Dictionary로 저장함.
	// > 6-2-3. 슬롯이 1이면 활성화, 0이면 비활성화 상태를 저장함.
	private void Update_InventoryData()
	{
		// 퀘스트 자리
		m_List_QuestItem = Update_QuestItem_List();
		EventManager.Edit_Dictionary(questSlot_Dic,m_List_QuestSlot_NameList,m_List_QuestItem);

		// 로드 자리
		m_List_LordItem = Update_LordItem_List();
		EventManager.Edit_Dictionary(lordSlot_Dic,m_List_LordSlot_NameList,m_List_LordItem);
		
		// 인벤 슬롯 1
		m_List_Bag_01 = HeroData.select_list("bag/1");
		EventManager.Edit_Dictionary(bag01Slot_Dic,m_List_BagSlot01_NameList,m_List_Bag_01);
		
		// 인벤 슬롯 2
		m_List_Bag_02 = HeroData.select_list("bag/2");
		EventManager.Edit_Dictionary(bag02Slot_Dic,m_List_BagSlot02_NameList,m_List_Bag_02);
		
		// 인벤 슬롯 3
		m_List_Bag_03 = HeroData.select_list("bag/3");
		EventManager.Edit_Dictionary(bag03Slot_Dic,m_List_BagSlot03_NameList,m_List_Bag_03);
		
		m_List_IsSlotOpen = Update_IsSlotOpen();
	}

	/// <summary>
	/// The same refresh limited to the chosen areas. The open flags are always recomputed, from
	/// whichever bag lists are current.
	/// </summary>
	private void Update_InventoryData(bool isUpdateQuestItem, bool isUpdateLordItem, bool isUpdateBag01, bool isUpdateBag02, bool isUpdateBag03)
	{
		// 퀘스트 자리
		if(isUpdateQuestItem)
		{
			m_List_QuestItem = Update_QuestItem_List();
			EventManager.Edit_Dictionary(questSlot_Dic,m_List_QuestSlot_NameList,m_List_QuestItem);
		}	
		
		// 로드 자리
		if(isUpdateLordItem)
		{
			m_List_LordItem = Update_LordItem_List();
			EventManager.Edit_Dictionary(lordSlot_Dic,m_List_LordSlot_NameList,m_List_LordItem);
		}
		
		// 인벤 슬롯 1
		if(isUpdateBag01)
		{
			m_List_Bag_01 = HeroData.select_list("bag/1");
			EventManager.Edit_Dictionary(bag01Slot_Dic,m_List_BagSlot01_NameList,m_List_Bag_01);
		}
		
		// 인벤 슬롯 2
		if(isUpdateBag02)
		{
			m_List_Bag_02 = HeroData.select_list("bag/2");
			EventManager.Edit_Dictionary(bag02Slot_Dic,m_List_BagSlot02_NameList,m_List_Bag_02);
		}
		// 인벤 슬롯 3
		if(isUpdateBag03)
		{
			m_List_Bag_03 = HeroData.select_list("bag/3");
			EventManager.Edit_Dictionary(bag03Slot_Dic,m_List_BagSlot03_NameList,m_List_Bag_03);
		}
	
		m_List_IsSlotOpen = Update_IsSlotOpen();
	}

	/// <summary>
	/// The fixed order, gloves, helmet, necklace, weapon, armor, cloak, shield, boots, ring, is the
	/// slot order used by the quest slot objects, the strength-lock sprites and the shield index 6.
	/// </summary>
	private List<string> Update_QuestItem_List()
	{
		List<string> tmp_List = new List<string>();

		tmp_List.Add(HeroData.select("gloves/0"));
		tmp_List.Add(HeroData.select("helmet/0"));
		tmp_List.Add(HeroData.select("necklace/0"));
		tmp_List.Add(HeroData.select("weapon/0"));
		tmp_List.Add(HeroData.select("armor/0"));
		tmp_List.Add(HeroData.select("cloak/0"));
		tmp_List.Add(HeroData.select("shield/0"));
		tmp_List.Add(HeroData.select("boots/0"));
		tmp_List.Add(HeroData.select("ring/0"));

		return tmp_List;
	}

	private List<string> Update_LordItem_List()
	{
		List<string> tmp_List = new List<string>();
		
		tmp_List.Add(HeroData.select("gloves/1"));
		tmp_List.Add(HeroData.select("helmet/1"));
		tmp_List.Add(HeroData.select("necklace/1"));
		tmp_List.Add(HeroData.select("weapon/1"));
		tmp_List.Add(HeroData.select("armor/1"));
		tmp_List.Add(HeroData.select("cloak/1"));
		tmp_List.Add(HeroData.select("shield/1"));
		tmp_List.Add(HeroData.select("boots/1"));
		tmp_List.Add(HeroData.select("ring/1"));
		
		return tmp_List;
	}

	// 슬롯이 열렸는가를 리스트로 반화
	private List<string> Update_IsSlotOpen()
	{
		List<string> is_List = new List<string>();
		
		if (m_List_Bag_01.Count != 0)
		{
			is_List.Add("1");
		}
		else
		{
			is_List.Add("0");
		}
		
		if (m_List_Bag_02.Count != 0)
		{
			is_List.Add("1");
		}
		else
		{
			is_List.Add("0");
		}
		
		if (m_List_Bag_03.Count != 0)
		{
			is_List.Add("1");
		}
		else
		{
			is_List.Add("0");
		}
		
		return is_List;
	}

	// 서버 접속 이전에 실행
	public override void Post_Before_Appear()
	{
		// 로드 슬롯, 퀘스트 슬롯 : 초기 정보 설정
		// 인벤토리 1,2,3 : 들어있는 아이템만 리스트로 설정
		Request_BagInfo_FromSever();
	}
	
	/// <summary>
	/// Public full redraw after any reply that changes items: reload the lists, redraw the active
	/// set and the visible bag, refresh the bag counts and clear the selected item name.
	/// </summary>
	public void Set_Inventory_AllItemWindows()
	{

		Update_InventoryData();
		Set_QuestAndLordTab();
		
		Init_Bag_ItemSlot();
		Set_Bag();

		//사용키가 나타나지 않고 업그레이드키도 나타나지 않음.
		EventManager.Change_TextMesh(m_HeroState_Viewer_TextList[0], string.Empty);
	}
	
	private void PopAnnouncement_Small_BagFull()
	{
		popAnnouncement_Small.m_Text_Title = "背包";
		popAnnouncement_Small.m_Text_Contents = "背包已满";
		gm.ShowPopUp("PopAnnouncement_Small");
	}
	/// <summary>
	/// Reached from EquipItem after UseItem locked the buttons and started the splash, so it undoes
	/// both before showing the alert.
	/// </summary>
	private void PopAnnouncement_Samll_LackStrengce()
	{
		gm.isLockAllButtons = false;
		iOS_Splash.GetInstance().end_splash();
		gm.ShowAlert("力量不足");
	}
	private void PopAnnouncement_Small_AllBagFull()
	{
		popAnnouncement_Small.m_Text_Title = "背包";
		popAnnouncement_Small.m_Text_Contents = "背包已满";
		gm.ShowPopUp("PopAnnouncement_Small");
	}

	/// <summary>
	/// Selects item 0, which makes Save_ItemInfo store empty values and clears the info rows.
	/// </summary>
	private void Init_SmallInfoWindow()
	{
		EventManager.Save_Item_ByNum(0);
		Save_ItemInfo(PlayerPrefs.GetInt("Call_Item_ByNum"));
		Set_HeroState_Viewer_QuestAndLordTab();
	}
	
	/// <summary>
	/// Runs after an enchant reply. It shows the in-progress scroll sprite on the touched slot's
	/// "Item_Coin" child, fading over 4 seconds, under a transparent full-screen block shifted 150
	/// toward the camera. Then it resets scroll mode, redraws everything and closes the block. The
	/// result comes from HeroData "isUp": 0 shows the failure popup and 1 shows the success popup,
	/// each for 1.4 seconds.
	/// </summary>
	private IEnumerator Start_EnchantEvent()
	{
		Inactive_SellCoinImg();

		GameObject tmp_SpriteObject = parentObject.transform.FindChild("Item_Coin").gameObject;
		MeshRenderer tmp_Meshrender = tmp_SpriteObject.GetComponent<MeshRenderer>();
		tk2dSprite tmp_Sprite = tmp_SpriteObject.GetComponent<tk2dSprite>();
		FadeSprite tmp_FadeSprite = tmp_SpriteObject.GetComponent<FadeSprite>();

		// 주문서 스프라이트 입혀서 움직이면 됨.
		if (useItem_Kind == UseItem_Kind.Weapon_Scroll)
		{
			tmp_Sprite.spriteId = tmp_Sprite.GetSpriteIdByName("01_Inven_enchant_W_ing");
		}

		if (useItem_Kind == UseItem_Kind.Armor_Scroll)
		{
			tmp_Sprite.spriteId = tmp_Sprite.GetSpriteIdByName("01_Inven_enchant_A_ing");
		}
		
		tmp_Meshrender.enabled = true;
		tmp_FadeSprite.StartFadeEvent(true, 4.0f);
		
		//터치 방지 스프라이트
		Set_Initialization_ToPopTouchAllBlock();
		gm.ShowPopUp("PopTouchAllBlock");
		popTouchAllBlock.transform.Translate(new Vector3(0,0,-150));

		yield return new WaitForSeconds(4.0f);

		Initialization_EnchantEvent();
		Inactive_SellCoinImg();
		
		yield return new WaitForSeconds(0.01f);
		
		//터치 방지 스프라이트
		popTouchAllBlock.close();
		
		// 결과에 따라 창을 추가로 호출해서 수치를 알려준다.
		if (HeroData.select_int("isUp") == 0)
		{
			popAnnouncement_noButton.m_Text_Contents = "装备强化失败.";
			gm.ShowPopUp("PopAnnouncement_noButton");
			SoundManager.SoundPlay_ByName("enchant_fail");
			yield return new WaitForSeconds(1.4f);
			popAnnouncement_noButton.close();
		}
		
		if (HeroData.select_int("isUp") == 1)
		{
			popAnnouncement_noButton.m_Text_Contents = "装备强化成功.";
			gm.ShowPopUp("PopAnnouncement_noButton");
			
			SoundManager.SoundPlay_ByName("enchant_Success");
			yield return new WaitForSeconds(1.4f);
			popAnnouncement_noButton.close();
		}
	}
	
	/// <summary>
	/// Leaves scroll mode: hides overlays and plus markers, redraws every window and returns the
	/// enchant-related objects to their saved positions. It is used after enchant completion,
	/// enchant cancel and request errors.
	/// </summary>
	private void Initialization_EnchantEvent()
	{
		Inactive_SellCoinImg();
		useItem_Kind = UseItem_Kind.None;
		
		Active_BagPlusImage(false);
		
		Set_Inventory_AllItemWindows();
		
		Initialization_Position_Touchabel_Objects();

	}

	private void UseItem_PlaySound(string itemKinds)
	{
		if (itemKinds.Equals("药水"))
		{
			SoundManager.SoundPlay_ByName("poison_drink");
		}
		
		if (itemKinds.Equals("武器强化咒书")
		    || itemKinds.Equals("防具强化咒术")
		    || itemKinds.Equals("臻之咒书")
		    || itemKinds.Equals("臻之武器强化咒书")
		    || itemKinds.Equals("臻之强力武器强化咒书")
		    || itemKinds.Equals("진의 강력한 무기 주문서")
		    || itemKinds.Equals("坤之咒书")
		    || itemKinds.Equals("곤의 무기 강화주문서")
		    || itemKinds.Equals("곤의 방어구 강화주문서")
		    || itemKinds.Equals("곤의 강력한 방어구 강화주문서")
		    || itemKinds.Equals("곤의 강력한 방어구 주문서")
		    )
		{
			SoundManager.SoundPlay_ByName("scroll_Use");	
		}
	}
	
	
	// 실행
	// 구문 : do=inventory&cmd=[s-0-55]:[s-0-20]
	// 55번 슬롯과 20번 슬롯을 바꿈. 0은 방 0을 의미함.
	// s는 로드, 퀘스트 등 인벤과 겹치지 않는 슬롯
	// 판매 요청
	private void Request_SellItem_ToSever()
	{
		severComunicationList = SeverComunicationList.Command_SellItem;
		string cmdArgv = Util.StringBuild("s,",m_SeverLanguage_StartItemInfo);

		HeroData.ClearItemDemon();
		var www = Util.Post("do", "inventory", "cmd", cmdArgv, "request", "inS:r2");
		gm.URL(www);
	}
	
	// 실행
	// 가방 정보 요청
	private void Request_BagInfo_FromSever()
	{
		var www = Util.Post("request", "inCH:inEH:inH:inS:r2");
		gm.URL(www);
	}
	
	// 7-1. 퀘스트 칸 정보 요청
	// 실행
	// 7-1-4
	// 퀘스트 슬롯, 로드 슬롯, 인벤 슬롯1,2,3 / 사실 퀘스트랑 로드는 데이터 분리하는게 낫다.
	// 어차피 스위치가 있으니 비슷하게라도 조절할 수 있으니
	// ID번호-자세히 정보를 요청하는 함수
	
	// 최초 한 번만 요청한다. 그 후로는 버튼 1, 2번으로 스위치함.
	private void Request_QuestAndLordTabInfo_FromSever()
	{
		var www = Util.Post("request", "inEH");
		gm.URL(www);
	}
	
	// 실행
	// 퀘스트 로드 정보 화면에 요청 및 갱신
	private void Command_QuestAndLordTab_Swap_ToSever()
	{
		severComunicationList = SeverComunicationList.Command_Swap_QuestAndLordTab;
		int tmp_Number = 0;
		
		if (swap_QuestAndLordTab == Swap_QuestAndLordTab.QuestTab)
		{
			tmp_Number = 0;
		}
		else if (swap_QuestAndLordTab == Swap_QuestAndLordTab.LordTab)
		{
			tmp_Number = 1;
		}
		
		string cmdArgv = "swap" + "," + tmp_Number;

		var www = Util.Post("do", "inventory", "cmd", cmdArgv, "request", "inEH");
		gm.URL(www);
	}
	
	// 실행
	// 퀘스트 탭인ㄱ가 로드 탭인지 정보를 요청
	private void Request_QuestAndLordTabInfo_FromSever_ToBag(int slotNumber)
	{
		isEndSeverCommunication = false;
		
		int tmp_Location = SeverLanguage_TouchBagOrEpuipNumber();
		string cmdArgv = "c" + ",s-" + tmp_Location + "-" + slotNumber;

		var www = Util.Post("do", "inventory", "cmd", cmdArgv, "request", "inH");
		gm.URL(www);
	}
	
	// 실행
	// 오파 갯수 물어보기
	private void Request_DevisionItem_ToSever(string requestString, int item_DivisionAmount)
	{
		severComunicationList = SeverComunicationList.Command_DivisionItem;
		
		string cmdArgv = Util.StringBuild("p", ",", m_SeverLanguage_StartItemInfo, ",", m_SeverLanguage_EndtItemInfo, ",", item_DivisionAmount.ToString());
		
		string requestArgv = requestString;
		var www = Util.Post("do", "inventory", "cmd", cmdArgv, "request", requestArgv);
		gm.URL(www);
	}
	
	// 실행
	// 아이템 정보를 물어본다 이번 ID에 있는 정보를 묻는 것
	private void Request_MoveItem_ToSever(string requestString)
	{
		isIgnore_SetInfoViwer = true; // 스몰창에서 정보가 변하지 않게 함
		
		severComunicationList = SeverComunicationList.Command_Item_MovePosition;
		
		string cmdArgv = Util.StringBuild("m", ",", m_SeverLanguage_StartItemInfo, ",", m_SeverLanguage_EndtItemInfo);
		
		string requestArgv = requestString;

		// 해당 인벤토리나 장비를 벗을 경우에 
		// 1. 장비를 서버에 요청한다. 
		// 2. 아이템을 사용한 것임
		if (cmdArgv.Contains("e"))
		{
			m_IsChangeEpuipItem = true;
			
			// 기존의 마귀 수치를 제거한다. - 장비를 벗는 것이니
			HeroData.ClearItemDemon();
		}
		
		// 장비들을 입을 경우에만 서버에 요청하도록 함		
		if (m_SeverLanguage_EndtItemInfo.Contains("e") == true)
		{
			// 전체 블럭
			gm.isLockAllButtons = true;
			iOS_Splash.GetInstance().start_splash();
			HeroData.boxItem = string.Empty;
			HeroData.boxIdx = string.Empty;

			string tmp_InventoryKind = EventManager.Item_InventoryKind(m_ItemKind);		
			if (tmp_InventoryKind.Equals("일반아이템"))
			{
				if (m_ItemKind.Equals("药水") || m_ItemKind.Equals("宝箱") || m_ItemKind.Equals("杂货"))
				{
					useItem_Kind = UseItem_Kind.Portion;
				}

				Request_ItemUse_ToSever();
				return;
			}
			
			EquipItem();
			return;
		}

		var www = Util.Post("do", "inventory", "cmd", cmdArgv, "request", requestArgv);
		gm.URL(www);
	}
	
	// 실행
	// 7-2. 아이템 강화하기
	private void Request_EnchantItem()
	{
		severComunicationList = SeverComunicationList.Command_EnchantItem;
		string cmdArgv = Util.StringBuild("ic", ",", m_SeverLanguage_StartItemInfo);
		HeroData.ClearItemDemon();
		var www = Util.Post("do", "inventory", "cmd", cmdArgv, "request", "inS:inEH");
		gm.URL(www);
	}
	
	private void Request_EnchantItem_Crystal()
	{
		severComunicationList = SeverComunicationList.Command_EnchantItem;
		string cmdArgv = Util.StringBuild("ic", ",", m_SeverLanguage_StartItemInfo);
		
		var www = Util.Post("do", "inventory", "cmd", cmdArgv, "safe", "1", "request", "inS:inEH:crystal");
		gm.URL(www);
	}
	
	// 실행
	// 아이템 사용하기
	private void Request_ItemUse_ToSever()
	{
		severComunicationList = SeverComunicationList.Command_UseItem;
		string cmdArgv = Util.StringBuild("u,", m_SeverLanguage_StartItemInfo);
		HeroData.ClearItemDemon();
		string requestVal = "inS:h6:stP:inEH:r2";
		if (string.IsNullOrEmpty(m_ItemKind) == false && m_ItemKind.Equals("药水"))
		{
			requestVal = Util.SB(requestVal, ":mybfI");
		}
		var www = Util.Post("do", "inventory", "cmd", cmdArgv, "request", requestVal);
		gm.URL(www);
	}
	
	/// <summary>
	/// Sends the same "u," command as an item use, but marks the pending kind as equip so the reply
	/// plays the equip sound and unlocks the buttons.
	/// </summary>
	private void Request_EquipUse_ToSever()
	{
		severComunicationList = SeverComunicationList.Command_EquipItem;
		string cmdArgv = Util.StringBuild("u,", m_SeverLanguage_StartItemInfo);
		HeroData.ClearItemDemon();
		var www = Util.Post("do", "inventory", "cmd", cmdArgv, "request", "inS:inEH");
		gm.URL(www);
	}

	// 실행
	// 5-3. 세부 정보 확인창
	private string SeverLanguage_TouchLocation()
	{	
		string returnString = "e";
		
		if (touch_SlotLocation == Touch_SlotLocation.Slot01_Quest_Location ||
			touch_SlotLocation == Touch_SlotLocation.Slot02_Lord_Location)
		{
			returnString = "e";
		}
		else if (touch_SlotLocation == Touch_SlotLocation.Slot04_Bag01_Location ||
				 touch_SlotLocation == Touch_SlotLocation.Slot05_Bag02_Location ||
				 touch_SlotLocation == Touch_SlotLocation.Slot06_Bag03_Location ||
				 touch_SlotLocation == Touch_SlotLocation.Slot07_Bag01 ||
				 touch_SlotLocation == Touch_SlotLocation.Slot08_Bag02 ||
				 touch_SlotLocation == Touch_SlotLocation.Slot09_Bag03)
		{
			returnString = "s";
		}
		
		return returnString;
	}
	
	// 실정
	private int SeverLanguage_TouchBagOrEpuipNumber()
	{	
		int temp_Number = 0;
		string tmpString = SeverLanguage_TouchLocation();
		
		if (tmpString.Equals("e"))
		{
			if (touch_SlotLocation == Touch_SlotLocation.Slot01_Quest_Location)
			{
				temp_Number = 0;
			}
			else if (touch_SlotLocation == Touch_SlotLocation.Slot02_Lord_Location)
			{
				temp_Number = 1;
			}
		}
		else if (tmpString.Equals("s"))
		{
			if (touch_SlotLocation == Touch_SlotLocation.Slot04_Bag01_Location)
			{
				temp_Number = 0;
			}
			else if (touch_SlotLocation == Touch_SlotLocation.Slot05_Bag02_Location)
			{
				temp_Number = 1;
			}
			else if (touch_SlotLocation == Touch_SlotLocation.Slot06_Bag03_Location)
			{
				temp_Number = 2;
			}
			else if (touch_SlotLocation == Touch_SlotLocation.Slot07_Bag01)
			{
				temp_Number = 0;
			}
			else if (touch_SlotLocation == Touch_SlotLocation.Slot08_Bag02)
			{
				temp_Number = 1;
			}
			else if (touch_SlotLocation == Touch_SlotLocation.Slot09_Bag03)
			{
				temp_Number = 2;
			}	
		}
				
		return temp_Number;
	}
	
	// 실행
	// 서버가 인식하는 언어를 클라이언트에서도 만들자.
	private string SeverLanguage_TouchSlotAndItem(int slotNumber)
	{
		string startItem;
		
		string tmpString = SeverLanguage_TouchLocation();
		int tmpLocation = SeverLanguage_TouchBagOrEpuipNumber();
		
		startItem = Util.StringBuild(tmpString, "-", tmpLocation.ToString(), "-", slotNumber.ToString());
		
		return startItem;
	}
	
	// 실행
	private void Command_EnchantCancle()
	{
		var www = Util.Post("do", "inventory", "cmd", "icCancel");
		gm.URL(www);
		severComunicationList = SeverComunicationList.Command_EnchantCancle;
	}
	
	// 실행
	// 6602. 가방 사기
	private void Request_Payment_Gold()
	{
		// cmd, b,1 : 잠금 해제 1는 골드.
		var www = Util.Post("do", "inventory", "cmd", "b,1", "request", "inS:gold");
		gm.URL(www);
		severComunicationList = SeverComunicationList.Command_BuyBag;
	}
	// 6602. 가방 사기
	private void Request_Payment_Crystal()
	{
		// cmd, b,2 : 잠금 해제 2는 수정.
		var www = Util.Post("do", "inventory", "cmd", "b,2", "request", "inS:crystal");
		gm.URL(www);
		severComunicationList = SeverComunicationList.Command_BuyBag;
	}
	
	/// <summary>
	/// Marks the exchange finished, then redraws according to the pending command. The reply body
	/// is not read here; the handlers read what HeroData now holds.
	/// </summary>
	public override void success_Recv_Data()
	{
		isEndSeverCommunication = true;

		switch (severComunicationList)
		{
			// 7-1. 퀘스트 칸 정보 요청
			case SeverComunicationList.TouchItem_WeaponAndAmor_QuestTab:
				Set_HeroState_Viewer(m_ItemNum_Init);
				break;
			case SeverComunicationList.TouchItem_WeaponAndAmor_LordTab:
				Set_Lord_HeroState_Viewer(m_ItemNum_Init);
				break;
				
			case SeverComunicationList.Command_Swap_QuestAndLordTab:
				if (swap_QuestAndLordTab == Swap_QuestAndLordTab.QuestTab)
				{
					Set_QuestOnly_Button();
				}
				else if (swap_QuestAndLordTab == Swap_QuestAndLordTab.LordTab)
				{
					Set_LordOnly_Button();
				}
				break;
			// The sound depends on whether either address is an equipment address.
			case SeverComunicationList.Command_Item_MovePosition:
				// 강화를 실시한 게 아니며 장비를 요청한 것이다.
				string tmp_EpuipInfo = Util.StringBuild(m_SeverLanguage_EndtItemInfo, m_SeverLanguage_StartItemInfo);
				
				if (tmp_EpuipInfo.Contains("e"))
				{
					SoundManager.SoundPlay_ByName("equip_item");
				}
				else
				{
					SoundManager.SoundPlay_ByName("item_TransferInventory");
				}
				
				Set_Inventory_AllItemWindows();
				break;

			case SeverComunicationList.Command_DivisionItem:
				Set_Inventory_AllItemWindows();
				
				// The third character of the end address is the bag number. For example "s-1-4"
				// gives "1", which highlights bag tab 2.
				if (m_SeverLanguage_EndtItemInfo.Substring(2, 1).Equals("0"))
				{
					Init_BagSelectSlot_Img(1);
				}
				else if (m_SeverLanguage_EndtItemInfo.Substring(2, 1).Equals("1"))
				{
					Init_BagSelectSlot_Img(2);
				}
				else if (m_SeverLanguage_EndtItemInfo.Substring(2, 1).Equals("2"))
				{
					Init_BagSelectSlot_Img(3);
				}

			
				break;
			case SeverComunicationList.Command_EnchantItem:
				updatePage();
				StartCoroutine("Start_EnchantEvent");
				break;

			case SeverComunicationList.Command_EnchantCancle:
				Initialization_EnchantEvent();
				break;

			// A box keeps the buttons locked until the box animation ends, when
			// Delegate_LevelUp_Action_End unlocks them. Any other use unlocks at once.
			case SeverComunicationList.Command_UseItem:
				if (m_ItemKind.Equals("宝箱"))
				{
					useBox();
				}
				else
				{
					gm.isLockAllButtons = false;
				}
				updatePage();
				PageAlliance.ResetPostTime("0"); // 강제로 갱신하게 함
				iOS_Splash.GetInstance().end_splash();
				break;

			case SeverComunicationList.Command_EquipItem:
				if (string.IsNullOrEmpty(m_SeverLanguage_EndtItemInfo) == false && m_SeverLanguage_EndtItemInfo.Contains("e"))
				{
					SoundManager.SoundPlay_ByName("equip_item");
				}
				
				Set_Inventory_AllItemWindows();
				gm.isLockAllButtons = false;
				iOS_Splash.GetInstance().end_splash();
				break;

			// After buying, the highest open bag's tab is highlighted: bag 3 if open, else bag 2.
			case SeverComunicationList.Command_BuyBag:
				Set_Inventory_AllItemWindows();
				if (m_List_IsSlotOpen[2].Equals("0") == false)
				{
					Init_BagSelectSlot_Img(3);
				}
				else if (m_List_IsSlotOpen[1].Equals("0") == false)
				{
					Init_BagSelectSlot_Img(2);
				}
				gm.HidePopUp(true);
				break;

			// Leaving and re-entering sell mode redraws the coin overlays for the bag's new
			// contents.
			case SeverComunicationList.Command_SellItem:
				Set_Inventory_AllItemWindows();
				Touch_Cancle_ItemSellButton();
				Touch_SellItemButton();
				SoundManager.SoundPlay_ByName("sell_Item");

				gm.HidePopUp(true);
				break;
		}
	}
	
	/// <summary>
	/// Unlocks the buttons, ends the splash and leaves any use mode on every error. A failed swap
	/// only clears the pending command. Every other failure also resets the enchant display and
	/// moves the full-screen block 10000 units along x, a relative move.
	/// </summary>
	public override void err_Recv_Data()
	{
		useItem_Kind = UseItem_Kind.None;
		gm.isLockAllButtons = false;
		iOS_Splash.GetInstance().end_splash();
		if (severComunicationList == SeverComunicationList.Command_Swap_QuestAndLordTab)
		{
			severComunicationList = SeverComunicationList.None;
			return;
		}
		
		Initialization_EnchantEvent();
		severComunicationList = SeverComunicationList.None;
		isEndSeverCommunication = true;

		//터치 방지 스프라이트
		popTouchAllBlock.transform.Translate(10000,0,0);
	}
	
	// Function
	private void Set_PaymentWindow(Touch_SlotLocation touch_SlotLocation)
	{
		Pop_PurchaseWindow popPurchaseWindow = (Pop_PurchaseWindow)GMPop.Get("Pop_PurchaseWindow");
		popPurchaseWindow.m_TargetObject = this.gameObject;
		
		if (touch_SlotLocation == Touch_SlotLocation.Slot08_Bag02)
		{
			// 2001 부터 가격 목록임. 2002부터는 가격이 얼마인지 적혀있지 않음.
			popPurchaseWindow.m_Text_GoldCost = TableData.select("pr", "2001", "value");
			
			popPurchaseWindow.m_Text_CrystalCost = TableData.select("pr", "2002", "value");
			m_BuyBagCrystal = TableData.select("pr", "2002", "value");
			m_BuyBag = "扩充1号包裹";
		}
		else if (touch_SlotLocation == Touch_SlotLocation.Slot09_Bag03)
		{
			popPurchaseWindow.m_Text_GoldCost = TableData.select("pr", "2003", "value");
			
			popPurchaseWindow.m_Text_CrystalCost = TableData.select("pr", "2004", "value");
			m_BuyBagCrystal = TableData.select("pr", "2004", "value");
			m_BuyBag = "扩充2号包裹";
		}
		
		popPurchaseWindow.m_Text_WindowTitle = "扩充背包";
		popPurchaseWindow.m_Text_Explan = "确定扩充背包?";
		popPurchaseWindow.m_Button_Crystal.messageName = "Request_Payment_Crystal";
		popPurchaseWindow.m_Button_Gold.messageName = "Request_Payment_Gold";
		
		popPurchaseWindow.m_Paycheck_Explanation_Gold = "消耗金币\n扩充道具栏位";
		popPurchaseWindow.m_Paycheck_Explanation_Cryatal = "消耗水晶\n扩充道具栏位";
		
		gm.ShowPopUp("Pop_PurchaseWindow");
	}
	
	// 노골드 구매 팝업창 호출
	// 강화 주문서를 구입한다. 그러니 이름을 각 각 바꾸어야 함. 
	private void Set_PaymentEnchant()
	{
		Pop_PurchaseWindow popPurchaseWindow = (Pop_PurchaseWindow)GMPop.Get("Pop_PurchaseWindow");
		popPurchaseWindow.m_TargetObject = this.gameObject;
		
		popPurchaseWindow.m_Text_GoldCost = "0";
		// 강화에 들어가는 크리스탈 비용을 갖다 쓴다.
		popPurchaseWindow.m_Text_CrystalCost = TableData.select("enchant", m_EnchantNumber.ToString(), "crystal");
		popPurchaseWindow.m_Text_WindowTitle = "增强道具";
		popPurchaseWindow.m_Text_Explan = "使用水晶时 \n就算强化失败 \n也不会损毁装备.";
		popPurchaseWindow.m_Button_Crystal.messageName = "Request_EnchantItem_Crystal";
		popPurchaseWindow.m_Button_Gold.messageName = "Request_EnchantItem";
		popPurchaseWindow.m_BuyGold_Message = "Request_EnchantItem";
		
		popPurchaseWindow.m_Paycheck_Explanation_Gold = "装备一般强化. \n(强化失败时,装备会损毁.)";
		popPurchaseWindow.m_Paycheck_Explanation_Cryatal = "消耗当前水晶\n强化装备. \n(不会损毁装备.)";
		
		gm.ShowPopUp("Pop_PurchaseWindow");
		popPurchaseWindow.GoldChangeText = "一般强化";
		popPurchaseWindow.Set_ChangeGoldText();
	}
	
	// 보유한 변수와 장비창의 필요 무력의 비교
	private void CheckItemStrState()
	{
		int itemNumber = 0, haveStrengh = 0;
		int count = 0;

		List<string> itemNumberList = null;
		
		if (HeroData.select("select_inven_slot").Equals("0"))
		{
			haveStrengh = HeroData.select_int("strength/0");
			itemNumberList = m_List_QuestItem;
		}
		else if (HeroData.select("select_inven_slot").Equals("1"))
		{
			haveStrengh = HeroData.select_int("strength/1");
			itemNumberList = m_List_LordItem;
		}
		
		foreach (string item in itemNumberList)
		{
			if (item.Equals("0") == false)
			{
				int haveStrenghTmp;
				haveStrenghTmp = int.Parse(TableData.select("item", item, "req_str"));
				
				if (haveStrenghTmp <= haveStrengh)
				{
					m_Wear_Item_Str[count].gameObject.SetActive(false);
				}
				else
				{
					// 缺力量时显示锁住标记
					m_Wear_Item_Str[count].gameObject.SetActive(true);
					// 使用透明度降低图层颜色 既可以把缺失显示出来 又可以保留图标的细节
					m_Wear_Item_Str[count].color = new Color(255f, 0f, 0f, 0.4509804f);
				}
			}
			else
			{
				m_Wear_Item_Str[count].gameObject.SetActive(false);
			}
			count++;
		}
	}
	
	/// <summary>
	/// Plays the box-open effects centred at the page position POSX(320), POSY(480). The delegate
	/// set here runs when the action ends and reports the reward.
	/// </summary>
	private void useBox()
	{
		SoundManager.Play("levelUpWindow_PopUp", 0.4f);			
		ActionManager.play("LevelUp", new Vector3(POSX(320f), POSY(480f), 0), 0, false, false);
		ActionManager.play("OpenBox", new Vector3(POSX(320f), POSY(480f), 0), 0.4f, false, false);
		ActionManager.ActionEndDelegate = Delegate_LevelUp_Action_End;
	}
	
	/// <summary>
	/// Builds the reward alert from HeroData.boxIdx and boxItem. The listed idx groups are reported
	/// as an item, a subhero, or a plain amount. For the first two, the grade colour becomes a hex
	/// tag, for example (255,128,0) gives "[ff8000]", and "[-]" closes it. Finally the delegate is
	/// cleared and the buttons locked since UseItem are unlocked.
	/// </summary>
	private void Delegate_LevelUp_Action_End()
	{
		//결과 메시지
		string str = "获得";
		switch (HeroData.boxIdx)
		{
		case "1":
		case "2":
		case "3":
		case "5":
		case "6":
		case "7":
		case "9":
		case "10":
		case "11":
		case "12":
		case "13":
		case "14":
		case "15":
		case "17":
		case "18":
		case "19":
		case "24":
			Color32 color = EventManager.Color_Grade(int.Parse(TableData.select("item", HeroData.boxItem, "grade")));
			string ccolor = "[" + color.r.ToString("x2") + color.g.ToString("x2") + color.b.ToString("x2") + "]";
			gm.ShowAlert(str + ccolor + TableData.select("item", HeroData.boxItem, "name") + "[-]");
			break;
		case "4":
		case "8":
		case "16":
		case "20":
			Color32 colorS = EventManager.Color_Grade(TableData.select_int("subhero", HeroData.boxItem, "grade"));
			string ccolorS = "[" + colorS.r.ToString("x2") + colorS.g.ToString("x2") + colorS.b.ToString("x2") + "]";
			gm.ShowAlert(str + "佣兵" + ccolorS + TableData.select("subhero", HeroData.boxItem, "name") + "[-]");
			break;
		case "21":
			gm.ShowAlert(str + "[00ff00]" + HeroData.boxItem + "[-]金币");
			break;
		case "22":
			gm.ShowAlert(str + "[00ff00]" + HeroData.boxItem + "[-]魔能");
			break;
		case "23":
			gm.ShowAlert(str + "[00ff00]" + HeroData.boxItem + "[-]水晶");
			break;
		}
		
		ActionManager.ActionEndDelegate = null;
		gm.isLockAllButtons = false;
	}
}
