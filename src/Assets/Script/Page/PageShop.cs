/*
 * Runs the shop page: it lists up to six items for the selected shop next to the player's three
 * bags, and handles buying, selling, moving, splitting and refreshing. Bag data is held as lists
 * of item-number strings, where "0" marks an empty slot and an empty list marks a bag the player
 * does not own. TouchDown_Icon records the start slot and sets the drag and long-press flags.
 * Update then polls those flags through DragObject and PushedItem, and a drop either opens the
 * sell popup or goes to TouchEnd_ItemMove. Each server action first stores a SeverComunicationList
 * value, and success_Recv_Data switches on that value to decide which lists and views to rebuild.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PageShop : PageManager
{
	#region Field
	public GameObject m_Control_BagSlot_01;
	public GameObject m_Control_BagSlot_02;
	public GameObject m_Control_BagSlot_03;
	/// <summary>
	/// Only element [0] is used. ActiveBlcokWindow and InactiveBlcokWindow switch it on and off
	/// when sell mode starts and ends.
	/// </summary>
	public GameObject[] m_Control_SideBagButton_BlockWindow; //장비창 인벤토리 버튼 비화성화 화면체어.    [0]- 인벤토리버튼 전체 화성화 화면 체어 
	/// <summary>
	/// Slot objects of each bag, in display order. TouchDown_Icon and TouchEnd_ItemMove turn a
	/// slot's name into a slot number: "04_..." gives slot 3. Awake also copies these names into
	/// the name lists used as dictionary keys.
	/// </summary>
	public GameObject[] m_BagSlot_01;
	public GameObject[] m_BagSlot_02;
	public GameObject[] m_BagSlot_03;
	/// <summary>
	/// Every touchable slot and bag icon. Start hooks each one's ButtonDownEvent to TouchDown_Icon.
	/// Entries 18, 19 and 20 are the bag-icon highlights that the Init_BagSelectSlot_Img methods
	/// toggle.
	/// </summary>
	public GameObject[] m_Select_Image;
	/// <summary>
	/// Coin markers for all three bags placed end to end, with bag 1 first. Active_GoldCoinImage
	/// reaches bag 2's markers by offsetting by one bag's slot count, and bag 3's by two.
	/// </summary>
	public GameObject[] m_GoldCoin_Image;
	/// <summary>
	/// Parallel to m_GoldCoin_Image by index. AttachScript_FadeSprite creates it in Start.
	/// </summary>
	private FadeSprite[] fadeSprite;
	
	public GameObject[] m_Image_Bag;
	/// <summary>
	/// Indexed 0 to 2, one per bag. Set_Bag writes the number of occupied slots, or an empty string
	/// when the bag is locked.
	/// </summary>
	public GameObject[] m_Text_BagCount;
	/// <summary>
	/// Four objects. Entries 0 and 1 are shown outside sell mode and entries 2 and 3 inside it (see
	/// SetButton_ActiveSellItem and SetButton_InactiveSellItem).
	/// </summary>
	public GameObject[] m_Related_SellButton;
	/// <summary>
	/// The floating copy that follows the pointer during a drag. Its z is saved in willAppear, so
	/// that DragObject can place it without changing depth.
	/// </summary>
	public GameObject m_Item_CopyObject;
	
	//Shop PageData
	public String m_WeaponArmorOption;
	public int m_Division_ItemAmount;
	/// <summary>
	/// Stock amount of the shop slot last tapped. It is passed to the purchase popup.
	/// </summary>
	private int m_CurrentShop_SloItemAmount;
	
	/// <summary>
	/// One string per slot, either an item number or "0". Update_InventoryData reloads it from
	/// HeroData "bag/1". An empty list means the bag is locked.
	/// </summary>
	private List<string> m_List_Bag_01; // 1가방.
	private List<string> m_List_Bag_02; // 2가방.
	private List<string> m_List_Bag_03; // 3가방.
	/// <summary>
	/// Three entries, "1" for an owned bag and "0" for a locked one. Update_IsSlotOpen derives them
	/// only from whether each bag list is empty.
	/// </summary>
	private List<string> m_List_IsSlotOpen; //가방의 오픈 판단.
	
	private List<string> m_List_WeaponKind;
	private List<string> m_List_ArmorKind;

	//----------현재있는 가방-----인벤토리 슬롯 이름 리스트-----
	private List<String> m_List_BagSlot01_NameList;
	private List<String> m_List_BagSlot02_NameList;
	private List<String> m_List_BagSlot03_NameList;
	//----------현재있는 가방-----인벤토리 슬롯 이름 리스트-----
	
	//Shop
	private tk2dButton[] m_ItemButtonImage;
	private tk2dTextMesh[] m_ItemTextGrade;
	private tk2dTextMesh[] m_ItemTextName;
	private tk2dTextMesh[] m_ItemTextSalePrice;
	private tk2dTextMesh[] m_ItemTextAmount;
	/// <summary>
	/// Number of shop slots. It sizes the five shop UI arrays, the child-name loop in Awake, and
	/// therefore how many entries the display loop can index.
	/// </summary>
	private const int ITEMSALEUMBER = 6;
	/// <summary>
	/// Item numbers per shop slot, with "0" for an empty slot. For random shops
	/// Eidt_RandomShopDateList replaces it with the number column of the raw data.
	/// </summary>
	private List<string> m_ShopItemNumberList;
	private List<int> m_ShopItemAmountList;
	/// <summary>
	/// Discounted prices, parallel to m_ShopItemNumberList. PopItemBuy reads them by slot number
	/// minus one.
	/// </summary>
	private List<double> m_ShopItemPriceList;
	
	/// <summary>
	/// Columns of the random shop data, split by Eidt_RandomShopDateList. Price and kind are used
	/// for display and for the random buy popup.
	/// </summary>
	private List<string> m_RandomItemNumberList;
	private List<string> m_RandomItemPriceList;
	private List<string> m_RandomItemKindList;
	
	//Shop 아이템 구매시에 필요한 정보들.
	private int currentShop_SlotNumber;
	private string currentShop_SlotItemNumber;
	private string currentShop_SlotInitializationItemNumber;
	private Vector3 button_IconScale;
	
	private string touchStart_SlotName; //터치를 시작한 슬롯이름
	private string touchEnd_SlotName; //터치로 끝난 슬롯이름
	private GameObject parentObject; //슬롯의 부모오브젝트
	
	private bool isActiveSell;
	private bool isEdit_InfoView;
	private bool isItemDrag_Possable;
	private bool isTouchMove;
	private bool isFirstMove;
	private bool isEndSeverCommunication;
	private bool isIgnore_SetInfoViwer;
	private bool isPosibleDoubleTouch;
	private bool isPosiblePushTimeCheck;
	private bool isTouchUpBlock;
	/// <summary>
	/// Set to true by TouchEnd_ItemSell. When a sale succeeds, this stops the handler from
	/// re-entering sell mode for a drag sale, and it is then reset.
	/// </summary>
	private bool isDraged; //드래그로 판매할때의 플래그값.
	
	private Vector3 startPos;
	private Vector3 endPos;
	private Vector3 targetPos;
	/// <summary>
	/// The copy object's z captured in willAppear. DragObject keeps the copy at this depth while
	/// changing only x and y.
	/// </summary>
	private float copyObject_PositionZ;

	private GameObject m_hitGameObject;
	private MeshRenderer tmpMR;
	private GameObject[] tmpGameObject;
	private List<String> tmpList;
	private MeshRenderer tmp_SlotMeshRender;
	
	//선택한 아이템 원래의 좌표
	private List<Vector3> m_SaveObject_LocalPosition;
	
	//더블클릭 제어 -- 0.3초안에 내부에서 터치뗴야함.
	private float m_DoubleClickStart;
	
	/// <summary>
	/// Seconds the current touch has been held. PushedItem adds to it each frame and resets it to 0
	/// when the check is off.
	/// </summary>
	private float m_PushedItem_Time;
	/// <summary>
	/// Set only by the crystal renewal requests. success_Recv_Data reads it to report the crystal
	/// spend, then clears it.
	/// </summary>
	private String m_reNewalSopType ;
	
	//드레그 판매시에 필요한 두개의 오브젝트.
	private GameObject ListPos_1;
	/// <summary>
	/// Corners of the drop-to-sell area. DragObject treats ListPos_1 as left/top and ListPos_2 as
	/// right/bottom.
	/// </summary>
	private GameObject ListPos_2;
	
	//터치 판단(슬롯1,슬롯2,슬롯3, 가방1,
	private Touch_SlotLocation touch_SlotLocation;
	/// <summary>
	/// Decides which bag panel Init_Bag_ItemSlot shows. Moves and splits also compare against it to
	/// decide whether a request is allowed.
	/// </summary>
	public Touch_SlotLocation start_Touch_SlotLocation;
	/// <summary>
	/// Public and never assigned in this class. It selects the HeroData lists, command words,
	/// timers and sounds; None and SubHeroShop match no case in any of those switches.
	/// </summary>
	public Selected_Shop selected_Shop;
	
	/// <summary>
	/// Set only by TouchEnd_ItemMove. Init_Bag_ItemSlot reads it to redraw a bag panel after an
	/// item is dropped on a bag icon.
	/// </summary>
	private Touch_SlotLocation end_Touch_SlotLocation;
	
	//상점 종류.
	public enum Selected_Shop {None, SubHeroShop, WeaponShop, RandomWeaponShop, ArmorShop, RandomArmorShop, EtcShop}
	//터치로 인해 선택된 아이템 또는 가방 연출.
	public enum Touch_SlotLocation {Slot03_Item_Location,Slot04_Bag01_Location, Slot05_Bag02_Location, Slot06_Bag03_Location, Slot07_Bag01, Slot08_Bag02, Slot09_Bag03, Slot99_None}
	//타입에 따른 아이템 사용 종류
	private enum UseItem_Kind {None, Weapon_Scroll, Armor_Scroll, Portion}
	//서버 통신시에 반응 구분
	private enum SeverComunicationList{None, Command_Item_MovePosition, Command_DivisionItem, Command_BuyBag, Command_Shop, Command_BuyItem, Command_SellItem, Command_RefreshSop}
	
	//서버 통신
	private PageShop.SeverComunicationList severComunicationList;
	
	//PopUp
	private Pop_PurchaseWindow pop_PurchaseWindow;
	private PopItem_Normal_Sell popItem_Normal_Sell;
	private PopItemDivision popItemDivision;
	
	//판매에 필요한 아이템 정보들.
	private int m_ItemGrade;
	private string m_ItemName;
	private string m_ItemKind;
	private string m_ItemFileName;
	private int m_ItemAmount;
	public int m_ItemNum_Init; //바닥에 깔려있는 많은아이템의 고유번호.
	private int m_ItemNum; //touch한 객체의 고유번호.
	private int m_SlotNumber;
	
	//서버에 현재 꾸밈이가 어디서 부터 어디까지 꾸밈을 수행하는지 알리는 언어.
	private String m_SeverLanguage_StartItemInfo;
	private String m_SeverLanguage_EndtItemInfo;

	private String m_ItemName_Edit; //null -> ""로 변환시에.
	private String m_ItemInventoryKind; //null -> ""로 변환시에.
	
	/// <summary>
	/// Sized 20, but Awake and Init_Item_Level touch only the first 18. m_Shop_Item_Level is sized
	/// 7 and only its first 6 are used.
	/// </summary>
	public tk2dSprite[] m_Item_Level = new tk2dSprite[20];
	public tk2dSprite[] m_Shop_Item_Level = new tk2dSprite[7];
	
	private tk2dButton m_Button_Renewal;		// 새로고침
	private tk2dTextMesh m_Text_Renewal_Timer;	// 새로고침 시간 텍스트

	/// <summary>
	/// Countdown for the shop's next refresh. ResetTimer loads it and Display_Timer polls it every
	/// frame.
	/// </summary>
	private Alarm alarm = new Alarm();

	/// <summary>
	/// Maps slot object names to item-number strings for each bag. EventManager.Edit_Dictionary
	/// refills it from the name list and the bag list whenever the inventory is reloaded.
	/// </summary>
	private Dictionary<string, string> bag01Slot_Dic = new Dictionary<string, string>();
	private Dictionary<string, string> bag02Slot_Dic = new Dictionary<string, string>();
	private Dictionary<string, string> bag03Slot_Dic = new Dictionary<string, string>();
	
	private string m_Compare_TouchedSlot = string.Empty;
	private int m_TouchedSlotNumber = -1;
	#endregion
	#region Property
	/// <summary>
	/// Looked up through GMPop on every access, so each use gets whatever instance is current.
	/// </summary>
	private PopAnnouncement_Small popAnnouncement_Small {
		get { return (PopAnnouncement_Small)GMPop.Get("PopAnnouncement_Small"); }
	}
	
	private PopAnnouncement_noButton popAnnouncement_noButton {
		get { return (PopAnnouncement_noButton)GMPop.Get("PopAnnouncement_noButton"); }
	}
	
	private PopTouchAllBlock popTouchAllBlock {
		get { return (PopTouchAllBlock)GMPop.Get("PopTouchAllBlock"); }
	}
	#endregion
	
	#region MonoBehaviour
	/// <summary>
	/// Builds the kind lists and the slot name lists. It then binds the six shop UI slots and the
	/// level sprites by child name and hooks each shop icon's ButtonUpEvent to Touch_ItemSlot.
	/// </summary>
	private void Awake() 
	{
		m_List_WeaponKind = new List<string>();
		m_List_WeaponKind.Add("匕首");
		m_List_WeaponKind.Add("长剑");
		m_List_WeaponKind.Add("双手剑");
		m_List_ArmorKind = new List<string>();
		m_List_ArmorKind.Add("头盔");
		m_List_ArmorKind.Add("手套");
		m_List_ArmorKind.Add("铠甲");
		m_List_ArmorKind.Add("长靴");
		m_List_ArmorKind.Add("披风");
		m_List_ArmorKind.Add("盾牌");
		
		m_List_BagSlot01_NameList = new List<string>();
		m_List_BagSlot02_NameList = new List<string>();
		m_List_BagSlot03_NameList = new List<string>();
		
		// These name lists have to be filled before any call to Update_InventoryData, which passes
		// them to Edit_Dictionary to key the bag dictionaries.
		Convert_SlotName_FromGameObjectToList(m_BagSlot_01, m_List_BagSlot01_NameList);
		Convert_SlotName_FromGameObjectToList(m_BagSlot_02, m_List_BagSlot02_NameList);
		Convert_SlotName_FromGameObjectToList(m_BagSlot_03, m_List_BagSlot03_NameList);
		
		m_Button_Renewal = Util.FindComponent<tk2dButton>(gameObject, "01_Button_Renewal");
		m_Text_Renewal_Timer = Util.FindComponent<tk2dTextMesh>(gameObject, "Text_Renewal_Timer");
		
		m_ItemButtonImage = new tk2dButton[ITEMSALEUMBER];
		m_ItemTextGrade = new tk2dTextMesh[ITEMSALEUMBER];
		m_ItemTextName = new tk2dTextMesh[ITEMSALEUMBER];
		m_ItemTextSalePrice = new tk2dTextMesh[ITEMSALEUMBER];
		m_ItemTextAmount = new tk2dTextMesh[ITEMSALEUMBER];
		
		for (int i = 0 ; i < ITEMSALEUMBER; i++) {
			// Child names are built as "00" plus the slot number, so i = 0 looks for
			// "001_Button_ItemIcon". This pattern holds only while ITEMSALEUMBER stays below ten.
			m_ItemButtonImage[i] = Util.FindComponent<tk2dButton> (gameObject, "00" + (i + 1) + "_Button_ItemIcon");
			m_ItemTextGrade[i] = Util.FindComponent<tk2dTextMesh> (gameObject, "00" + (i + 1) + "_Text_ItemGrade");
			m_ItemTextName[i] = Util.FindComponent<tk2dTextMesh> (gameObject, "00" + (i + 1) + "_Text_ItemName");
			m_ItemTextSalePrice[i] = Util.FindComponent<tk2dTextMesh>(gameObject, "00" + (i + 1) + "_Text_ItemCost");
			m_ItemTextAmount[i] = Util.FindComponent<tk2dTextMesh>(gameObject, "00" + (i + 1) + "_Text_ItemAmount");
			
			m_ItemButtonImage[i].ButtonUpEvent += Touch_ItemSlot;
		}
		
		ListPos_1 = this.FindComponent<GameObject>("06_Item_List_Coord_1");
		ListPos_2 = this.FindComponent<GameObject>("06_Item_List_Coord_2");
		
		// ToString("00") pads the index, so i = 0 looks for "01_Item_Level". All 18 bag level
		// sprites start hidden.
		for (int i = 0; i < 18; i++)
		{
			m_Item_Level[i] = this.FindComponent<tk2dSprite>((i + 1).ToString("00") + "_Item_Level");
			m_Item_Level[i].gameObject.SetActiveRecursively(false);
		}
		
		for (int i = 0; i < 6; i++)
		{
			m_Shop_Item_Level[i] = this.FindComponent<tk2dSprite>((i + 1).ToString("00") + "_Shop_Item_Level");
			m_Shop_Item_Level[i].gameObject.SetActiveRecursively(false);
		}
	}
	
	void Start()
	{
		button_IconScale = new Vector3(1.2f,1.2f,0);
		// Sized to bag 1's slot count. Only its Length is read, as the per-bag offset into
		// m_GoldCoin_Image in Active_GoldCoinImage.
		tmpGameObject = new GameObject[m_BagSlot_01.Length]; //필요한 갯수만큼.
		
		//갯수만큼의 버튼들에 이벤트메시지 추가.
		Add_ButtonDownEvent();

		//양옆 골드동전,수정동전 이미지에 페이드 스크립트 삽입
		AttachScript_FadeSprite();
	}
	
	/// <summary>
	/// DragObject runs before PushedItem, so a drag that starts this frame clears
	/// isPosiblePushTimeCheck before the hold timer can open the detail popup.
	/// </summary>
	void Update()
	{
		DragObject();
		PushedItem();
		
		Display_Timer();
	}
	
	/// <summary>
	/// Writes the timer text at once from alarm.setp, without waiting for alarm.update() to report
	/// a change.
	/// </summary>
	void Display_Timer_Fist(){
		String time = alarm.setp.ToString();
		EventManager.Change_TextMesh(m_Text_Renewal_Timer, EventManager.Time_Display_All(int.Parse(time)));
	}

	/// <summary>
	/// Redraws the timer text only on frames where alarm.update() returns true.
	/// </summary>
	void Display_Timer(){
		if(alarm.update()){
			String time = alarm.setp.ToString();
			EventManager.Change_TextMesh(m_Text_Renewal_Timer, EventManager.Time_Display_All(int.Parse(time)));
			
			// When the countdown reaches zero, it stores Command_RefreshSop and requests the shop
			// data again. The success handler then runs Initialization_Shop to redraw the items.
			if(alarm.time == 0){
				severComunicationList = SeverComunicationList.Command_RefreshSop;
				Request_BagAndItemInfo_FromSever();
			}
		}
	}
	
	/// <summary>
	/// Loads the remaining refresh time for the current shop from HeroData. None and SubHeroShop
	/// leave alarm.time unchanged.
	/// </summary>
	void ResetTimer()
	{
		switch(selected_Shop)
		{
		case Selected_Shop.WeaponShop:
			alarm.time = HeroData.select_time("shop_weapon_remain_time", true, false);
			break;
		case Selected_Shop.ArmorShop:
			alarm.time = HeroData.select_time("shop_defence_remain_time", true, false);
			break;
		case Selected_Shop.EtcShop:
			alarm.time = HeroData.select_time("shop_etc_remain_time", true, false);
			break;
		case Selected_Shop.RandomWeaponShop:
			alarm.time = HeroData.select_time("shop_random_weapon_remain_time", true, false);
			break;
		case Selected_Shop.RandomArmorShop:
			alarm.time = HeroData.select_time("shop_random_defence_remain_time", true, false);
			break;
		}
	}
	
	/// <summary>
	/// Long-press detection. A touch on an occupied slot sets isPosiblePushTimeCheck, releasing the
	/// button or starting a drag clears it, and holding past 0.8 seconds opens the item detail
	/// popup.
	/// </summary>
	void PushedItem()
	{
		//지속적으로 터치여부를 체크하여 터치를 누른상태인지 판단한다.
		if (Input.GetMouseButtonUp(0)) { //클릭이 뗴어지면 판단 종료.
			isPosiblePushTimeCheck = false;
		}
		
		if (!isPosiblePushTimeCheck) {
			m_PushedItem_Time = 0;
			return;
		}
		
		//터치한 시간이 0.8초 지날시에 버튼 펼침.
		if (m_PushedItem_Time > 0.8f) {
			Touch_DetailInfoButton();
			m_PushedItem_Time = 0;
			isPosiblePushTimeCheck = false;
		} else {
			m_PushedItem_Time += Time.deltaTime;
		}
	}
	
	//수량선택 팝업에서 수량 선택 확인시.
	public void Division_ItemAmount(int item_DivisionAmount)
	{
		popItemDivision = GameObject.FindGameObjectWithTag("PopItemDivision").GetComponent<PopItemDivision>();
		popItemDivision.close();
		
		int empty1 = Return_Number_EmptySlot(m_List_Bag_01);
		int empty2 = Return_Number_EmptySlot(m_List_Bag_02);
		int empty3 = Return_Number_EmptySlot(m_List_Bag_03);
		
		//수량분리를 수행할때 분리된 아이템의 목적지 슬롯번호를 정하고(set), 수량분리로 나누어진 아이템을 넣을 빈슬롯을
		//찾을때 받아온 수량으로 분리를 한다. -- 먼저 적재된 가방중 빈슬럿의 index번호와 수량(item_Amount)을 서버에 전송한다.
		if (empty1 < m_List_Bag_01.Count) {
			touch_SlotLocation 			= Touch_SlotLocation.Slot04_Bag01_Location; //슬롯 셋팅.
			start_Touch_SlotLocation 	= Touch_SlotLocation.Slot04_Bag01_Location;
			m_SlotNumber				= empty1; //수량분리할 아이템을 놓을 슬롯의 위치 번호를 셋팅
			m_SeverLanguage_EndtItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber); //슬롯 넘버로 서버에 전송할 문장을 완성 e-0-0 등.
			// With a start of "s-0-2" and an amount of 5, the command becomes "p,s-0-2,s-0-1,5"
			// and the request is "inS".
			Request_DevisionItem_ToSever("inS", item_DivisionAmount);//item_DivisionAmount - 슬롯위치 번호, 수량
			
		} else if(empty2 < m_List_Bag_02.Count) {
			touch_SlotLocation 			= Touch_SlotLocation.Slot05_Bag02_Location;
			start_Touch_SlotLocation 	= Touch_SlotLocation.Slot05_Bag02_Location;
			m_SlotNumber				= empty2;
			m_SeverLanguage_EndtItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);
			Request_DevisionItem_ToSever("inS", item_DivisionAmount);
			
		} else if(empty3 < m_List_Bag_03.Count) {
			touch_SlotLocation 			= Touch_SlotLocation.Slot06_Bag03_Location;
			start_Touch_SlotLocation 	= Touch_SlotLocation.Slot06_Bag03_Location;
			m_SlotNumber				= empty3;
			m_SeverLanguage_EndtItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);
			Request_DevisionItem_ToSever("inS", item_DivisionAmount);
		}else{
			PopAnnouncement_Small_AllBagFull();
			return;
		}
		
	}
	
	/// <summary>
	/// Three phases across frames. First it takes the start point once after a touch arms
	/// isItemDrag_Possable. It then moves the copy by each frame's pointer delta while the button
	/// is held. On release it sells if the drop falls inside the sell area, and otherwise tries a
	/// move.
	/// </summary>
	private void DragObject() 
	{
		if (isItemDrag_Possable) {
			startPos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
			isItemDrag_Possable = false;
			isTouchMove = true;
			isFirstMove = true;
		}
		
		//아이템의 드레그에 판매관련 실행을 경합함.
		if (isTouchMove) {
			isIgnore_SetInfoViwer = true;
			
			if (Input.GetMouseButton(0)) {
				endPos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
				
				// On the first frame the pointer has moved, it shows the copy with the item's
				// image and count and grays the original. Only then does it stop the long-press
				// timer.
				if (isFirstMove && startPos != endPos) {
					
					//아이템 드레그가 실행되면서 아이템 정보 팝업버튼을 펼치지 않니다.
					isPosiblePushTimeCheck = false;
					isFirstMove = false;
					m_Item_CopyObject.SetActiveRecursively(true);
					m_Item_CopyObject.transform.position = new Vector3(endPos.x, endPos.y, copyObject_PositionZ);
					
					//카피 이미지와 이미지 추가
					tk2dSprite tmp_CopyParent = parentObject.GetComponent<tk2dSprite>();
					tk2dSprite tmp_Copy_Child;
					GameObject obj_Copy_ItemCount = m_Item_CopyObject.transform.FindChild("ItemCount").gameObject;
					
					tmp_CopyParent.color = Color.gray;
					EventManager.Change_2DTKIMG_ByName(m_Item_CopyObject, m_ItemFileName);
					
					//아이템 수량표기 판단.
					if (m_ItemAmount > 1) {
						GameObject obj_Parent_Child = parentObject.transform.FindChild("ItemCount").gameObject;
						EventManager.Change_TextMesh(obj_Copy_ItemCount, m_ItemAmount.ToString());
						
						obj_Parent_Child.GetComponent<tk2dTextMesh>().color = Color.gray;
						obj_Parent_Child.GetComponent<tk2dTextMesh>().Commit();
					}else{
						EventManager.Change_TextMesh(obj_Copy_ItemCount, string.Empty);
					}
				}
			}
			
			//아이템 카피가 마우스 따라가는 좌표를 계산함.
			targetPos = endPos - startPos;
			startPos = endPos;
			targetPos = new Vector3(targetPos.x, targetPos.y, 0);
			m_Item_CopyObject.transform.position += targetPos;
			
		}
		
		//터치가 뗴어졌을때 코드.
		if (Input.GetMouseButtonUp(0) && isTouchMove) {
			isIgnore_SetInfoViwer = false;
			isTouchMove = false;
			
			//드레그를 했을시에 리턴.
			if (!isFirstMove) {
				parentObject.GetComponent<tk2dSprite>().color = Color.white;
				
				if (parentObject.transform.FindChild("ItemCount") != null) {
					parentObject.transform.FindChild("ItemCount").GetComponent<tk2dTextMesh>().color = Color.white;
					parentObject.transform.FindChild("ItemCount").GetComponent<tk2dTextMesh>().Commit();
				}
			}
			
			m_Item_CopyObject.SetActiveRecursively(false);
			// Sells only when the release point lies strictly between ListPos_1.x and ListPos_2.x
			// and strictly between ListPos_2.y and ListPos_1.y.
			if (ListPos_1.transform.position.x < endPos.x && ListPos_2.transform.position.x > endPos.x) {
				if (ListPos_2.transform.position.y < endPos.y && ListPos_1.transform.position.y > endPos.y) {
					TouchEnd_ItemSell();
					return;
				}
			}
			TouchEnd_ItemMove();
		}
			
	}
	
	
	//판매버튼 팝업 호출.
	private void TouchEnd_ItemSell()
	{
		isDraged = true;
		
		popItem_Normal_Sell								= (PopItem_Normal_Sell)GMPop.Get("PopItem_Normal_Sell");
		popItem_Normal_Sell.m_Button_Sell.targetObject	= gameObject;
		popItem_Normal_Sell.m_Button_Sell.messageName	= "Request_SellItem_ToSever";
		
		gm.ShowPopUp("PopItem_Normal_Sell");
	}
	#endregion

	#region Method
	/// <summary>
	/// Resets the page each time it is shown: it reloads bag data, clears highlights and saved item
	/// info, shows bag 1, turns off sell mode and drag flags, then draws the shop and starts its
	/// timer.
	/// </summary>
	public override void willAppear()
	{
		copyObject_PositionZ = m_Item_CopyObject.transform.position.z;
		
		//페이지가 호출됨에 정보를 갱신시킴.
		Update_InventoryData();
		
		//슬롯의 아이템 이동 가능 표시 화면을 비활성화 체크.
		Inactive_ItemSlot();
		Inactive_SellCoinImg();
		
		//아이템 레벨 표시 이미지 비활성화.
		Init_Item_Level();
		
		//아이템 정보 저장 클래스 셋팅.
		EventManager.Save_Item_ByNum(0);
		
		// Setting bag 1 as the start location makes Init_Bag_ItemSlot show the bag 1 panel.
		touch_SlotLocation = Touch_SlotLocation.Slot07_Bag01;
		start_Touch_SlotLocation = Touch_SlotLocation.Slot07_Bag01;
		
		//저장된 아이템 번호 정보 초기화.
		Save_ItemInfo(0); // 첫 입장시에
		
		//가방페이지 및 장비창 하단의 가방활성화
		Init_Bag_ItemSlot();
		Init_BagSelectSlot_Img_First();
		
		//블락화면 비활성화
		InactiveBlcokWindow();
		
		//개별판매버튼 비화성화 -- 장비페이지 하단에 위치한 버튼들.
		SetButton_InactiveSellItem();
		
		//장비페이지 하단의 가방
		Set_Bag();
		
		//아이템 드래그 가능 여부
		isItemDrag_Possable = false;
		
		//드래그 했을때 첫번째 구동 판단.
		isFirstMove = false;
		
		//개별판매 활성화 버튼 비화성화.
		isActiveSell = false;
		
		//드레그 이므로 가져오지 않도록 판단.
		isIgnore_SetInfoViwer = false;
		
		//서버와 현재 아이템,가방의 DB명령이 이루어지는중인지 판단.
		isEndSeverCommunication = true;
		
		isPosibleDoubleTouch = false;
		
		isTouchUpBlock = false;
		
		isDraged = false;
		
		//드레그시 필요한 오브젝트 비활성화.
		m_Item_CopyObject.SetActiveRecursively(false);
		
		//Shop Page
		Initialization_Shop();
		SoundPlay_ShopSelected();
	}
	
	private void SoundPlay_ShopSelected()
	{
		switch(selected_Shop){
			case Selected_Shop.WeaponShop:
				SoundManager.SoundPlay_ByName("Weapon_Store_View");
				break;
			case Selected_Shop.ArmorShop:
				SoundManager.SoundPlay_ByName("Armor_Store_View");
				break;
			case Selected_Shop.EtcShop:
				SoundManager.SoundPlay_ByName("Daily_Store_View");
				break;
			case Selected_Shop.RandomWeaponShop:
				SoundManager.SoundPlay_ByName("Weapon_Exchange_View");
				break;
			case Selected_Shop.RandomArmorShop:
				SoundManager.SoundPlay_ByName("Armor_Exchange_View");
				break;
		}
	}
	
	/// <summary>
	/// Redraws the item slots from HeroData first, then reloads and shows the refresh countdown. It
	/// runs again after any buy, shop renewal or timer refresh succeeds.
	/// </summary>
	private void Initialization_Shop()
	{
		Display_SaleItemInfomation();
		ResetTimer();
		Display_Timer_Fist();
	}
	
	/// <summary>
	/// Make_ShopItemList must run first, because the amount and price lists and this loop all read
	/// m_ShopItemNumberList. Entries beyond the six UI slots would index past the arrays.
	/// </summary>
	private void Display_SaleItemInfomation()
	{
		Make_ShopItemList();
		Make_ShopItemAmountList();
		Make_ShopItemPriceList();
		int number = 0;
		foreach(string itemNumber in m_ShopItemNumberList){
			Display_ItemImage(number, itemNumber);
			Display_ItemTextGrade(number, itemNumber);
			Display_ItemTextName(number, itemNumber);
			Display_ItemSalePrive(number, itemNumber);
			Display_ItemLevel(number, itemNumber, m_Shop_Item_Level[number]);
			Display_ItemCount(number, itemNumber, m_ShopItemAmountList[number]);
			number ++;
		}
	}
	
	/// <summary>
	/// Price is the table price times (1 - discount), rounded. For example, 1000 with item_discount
	/// 0.15 gives 850. Empty slots ("0") get 0, so the list stays aligned with the slots.
	/// </summary>
	private void Make_ShopItemPriceList()
	{
		m_ShopItemPriceList = new List<double>();
		double price;
		string itemNumber;
		
		foreach(string ItemNumber in m_ShopItemNumberList){
			if(!ItemNumber.Equals("0")){
				itemNumber = EventManager.Item_NumberCountDelete(int.Parse(ItemNumber)).ToString();
				price = double.Parse(TableData.select("item", itemNumber, "price"));
				m_ShopItemPriceList.Add(System.Math.Round(price * (1f-HeroData.select_float("item_discount",false))));
			}else{
				m_ShopItemPriceList.Add(0);
			}
		}
	}
	
	/// <summary>
	/// Loads the current shop's item list and mirrors the shop type into
	/// PageItemList.selected_Shop. For None or SubHeroShop the list stays empty and nothing is
	/// drawn.
	/// </summary>
	private void Make_ShopItemList()
	{
		m_ShopItemNumberList = new List<string>();
		switch(selected_Shop){
			case Selected_Shop.WeaponShop : //장비상점-무기
				PageItemList.selected_Shop = PageItemList.Selected_Shop.WeaponShop;
				m_ShopItemNumberList = HeroData.select_list("shop_weapon", false);
				
				break;
			case Selected_Shop.ArmorShop : // 장비상점-방어구
				PageItemList.selected_Shop = PageItemList.Selected_Shop.ArmorShop;
				m_ShopItemNumberList = HeroData.select_list("shop_defence", false);
				break;
			case Selected_Shop.EtcShop : // 장비상점-기타
				PageItemList.selected_Shop = PageItemList.Selected_Shop.EtcShop;
				m_ShopItemNumberList = HeroData.select_list("shop_etc", false);
				break;
			case Selected_Shop.RandomWeaponShop : // 랜덤상점-무기
				PageItemList.selected_Shop = PageItemList.Selected_Shop.RandomWeaponShop;
				m_ShopItemNumberList = HeroData.select_list("shop_random_weapon", false);
				Eidt_RandomShopDateList();
				break;
			case Selected_Shop.RandomArmorShop : // 랜덤상점-방어구
				PageItemList.selected_Shop = PageItemList.Selected_Shop.RandomArmorShop;
				m_ShopItemNumberList = HeroData.select_list("shop_random_defence", false);
				Eidt_RandomShopDateList();
				break;
		}
	}
	
	/// <summary>
	/// The raw random shop list holds groups of three: number, price, kind. So index 0 is slot 1's
	/// number, 1 its price, 2 its kind, and index 3 starts slot 2. At least 18 entries are needed.
	/// </summary>
	private void Eidt_RandomShopDateList()
	{
		if(selected_Shop == Selected_Shop.RandomArmorShop || selected_Shop == Selected_Shop.RandomWeaponShop){
			//번호, 가격, 이름이 3개씩 묶인 데이터를 각 리스트로 나눈다.
			m_RandomItemNumberList = new List<string>();
			m_RandomItemNumberList.Add(m_ShopItemNumberList[0]);
			m_RandomItemNumberList.Add(m_ShopItemNumberList[3]);
			m_RandomItemNumberList.Add(m_ShopItemNumberList[6]);
			m_RandomItemNumberList.Add(m_ShopItemNumberList[9]);
			m_RandomItemNumberList.Add(m_ShopItemNumberList[12]);
			m_RandomItemNumberList.Add(m_ShopItemNumberList[15]);
			
			m_RandomItemPriceList= new List<string>();
			m_RandomItemPriceList.Add(m_ShopItemNumberList[1]);
			m_RandomItemPriceList.Add(m_ShopItemNumberList[4]);
			m_RandomItemPriceList.Add(m_ShopItemNumberList[7]);
			m_RandomItemPriceList.Add(m_ShopItemNumberList[10]);
			m_RandomItemPriceList.Add(m_ShopItemNumberList[13]);
			m_RandomItemPriceList.Add(m_ShopItemNumberList[16]);
			
			m_RandomItemKindList= new List<string>();
			m_RandomItemKindList.Add(m_ShopItemNumberList[2]);
			m_RandomItemKindList.Add(m_ShopItemNumberList[5]);
			m_RandomItemKindList.Add(m_ShopItemNumberList[8]);
			m_RandomItemKindList.Add(m_ShopItemNumberList[11]);
			m_RandomItemKindList.Add(m_ShopItemNumberList[14]);
			m_RandomItemKindList.Add(m_ShopItemNumberList[17]);
			
			// After this line m_ShopItemNumberList and m_RandomItemNumberList are the same list
			// object, so the "null" to "0" rewrite below changes both.
			m_ShopItemNumberList = m_RandomItemNumberList;
			for(int i = 0; i < m_ShopItemNumberList.Count; i ++){
				if(m_ShopItemNumberList[i] == "null"){
					m_ShopItemNumberList[i] = "0";
				}
			}
		}
		
	}
	
	//-------------------상점 아이템의 갯수 리스트를 구함-------------------
	private void Make_ShopItemAmountList()
	{
		m_ShopItemAmountList = new List<int>();
		
		foreach(string a in m_ShopItemNumberList){
			m_ShopItemAmountList.Add(EventManager.Item_Amount(int.Parse(a)));
		}
	}
	//-------------------상점 아이템의 갯수 리스트를 구함-------------------
	
	//-------------------상점 아이템의 이미지 표시-------------------
	private void Display_ItemImage(int slotNumber, string itemNumber)
	{
		tk2dBaseSprite tmp_ItemImg = m_ItemButtonImage[slotNumber].GetComponent<tk2dBaseSprite>();
		itemNumber = EventManager.Item_NumberCountDelete(int.Parse(itemNumber)).ToString();
		tmp_ItemImg.transform.gameObject.SetActiveRecursively(true);
		
		if(!itemNumber.Equals("0")){
			tmp_ItemImg.spriteId = tmp_ItemImg.GetSpriteIdByName(TableData.select("item", itemNumber, "filename"));
		}else{
			tmp_ItemImg.transform.gameObject.SetActiveRecursively(false);
		}
	}
	//-------------------상점 아이템의 이미지 표시-------------------
	
	//-------------------상점 아이템의 텍스트 등급 표시-------------------
	private void Display_ItemTextGrade(int number, string itemNumber)
	{
		if(!itemNumber.Equals("0")){
			if(selected_Shop == Selected_Shop.RandomArmorShop || selected_Shop == Selected_Shop.RandomWeaponShop){
				EventManager.Change_TextMesh(m_ItemTextGrade[number], "-", Color.white);
			}else{	
				itemNumber = EventManager.Item_NumberCountDelete(int.Parse(itemNumber)).ToString();
				string gradeInfo = TableData.select("item", itemNumber, "grade");
				String filename = TableData.select("grade", gradeInfo, "grade");
				EventManager.Change_TextMesh_Grade(m_ItemTextGrade[number],filename, int.Parse( gradeInfo ));
			}
		}else{
			EventManager.Change_TextMesh(m_ItemTextGrade[number], string.Empty, Color.white);
		}
	}
	//-------------------상점 아이템의 텍스트 등급 표시-------------------
	
	//-------------------상점 아이템의 텍스트 아이템 명칭 표시-------------------
	private void Display_ItemTextName(int number, string itemNumber)
	{
		if(!itemNumber.Equals("0")){
			
			//-------------------상점 아이템의 텍스트 아이템 명칭 표시 (랜덤샵------------------
			if(this.selected_Shop == Selected_Shop.RandomArmorShop || selected_Shop == Selected_Shop.RandomWeaponShop){
				// Random shop names come from the kind column with double quotes removed. Other
				// shops show the table name shortened by CutTextAndAddDot to 10 and colored by
				// grade.
				string itemName = m_RandomItemKindList[number].Replace("\"", string.Empty);
				EventManager.Change_TextMesh(m_ItemTextName[number], itemName, Color.white);
				
			}
			//-------------------상점 아이템의 텍스트 아이템 명칭 표시 (일반샵------------------
			else 
			{
				itemNumber = EventManager.Item_NumberCountDelete(int.Parse(itemNumber)).ToString();
				String itemName = TableData.select("item", itemNumber, "name");
				String itemGrade = TableData.select("item", itemNumber, "grade");
				itemName = EventManager.CutTextAndAddDot(itemName, 10);
				EventManager.Change_TextMesh_Grade(m_ItemTextName[number], itemName, int.Parse( itemGrade ));
			}
			
		}else{
			EventManager.Change_TextMesh(m_ItemTextName[number], string.Empty);
		}
	}
	//-------------------상점 아이템의 텍스트 아이템 명칭 표시-------------------
	
	//-------------------상점 아이템의 텍스트 판매 가격 표시-------------------
	private void Display_ItemSalePrive(int number, string itemNumber)
	{
		if(!itemNumber.Equals("0")){
			//내가 가지고 있는 돈을 구하여 플레이 언어색상을 입힌다.
			ulong heroGold = ulong.Parse(HeroData.select("gold", false));
			double itemSalePrice;			
			
			if(selected_Shop == Selected_Shop.RandomArmorShop || selected_Shop == Selected_Shop.RandomWeaponShop){
				itemSalePrice = double.Parse(m_RandomItemPriceList[number]);
				if(heroGold <= itemSalePrice){
					//가지고 있는 돈보다 작아 빨간색으로 표현
					EventManager.Change_TextMesh_Grade(m_ItemTextSalePrice[number], itemSalePrice.ToString(), 7);
				}else{
					//가지고 있는 돈보다 큼 -- 흰색으로 표현
					EventManager.Change_TextMesh_Grade(m_ItemTextSalePrice[number], itemSalePrice.ToString(), 1);
				}
			}else {
				itemNumber = EventManager.Item_NumberCountDelete(int.Parse(itemNumber)).ToString();
				itemSalePrice = double.Parse(TableData.select("item", itemNumber, "price"));
				itemSalePrice = System.Math.Round(itemSalePrice * (1f-float.Parse(HeroData.select("item_discount",false))));
			
				if(heroGold <= itemSalePrice){
					//가지고 있는 돈보다 작아 빨간색으로 표현
					EventManager.Change_TextMesh_Grade(m_ItemTextSalePrice[number], string.Format("{0:###,###,###,###,###,###}", itemSalePrice), 7);
				}else{
					//가지고 있는 돈보다 큼 -- 흰색으로 표현
					EventManager.Change_TextMesh_Grade(m_ItemTextSalePrice[number], string.Format("{0:###,###,###,###,###,###}", itemSalePrice), 1);
				}
			}
			
		}else{
			EventManager.Change_TextMesh(m_ItemTextSalePrice[number], string.Empty);
		}
	}
	//-------------------상점 아이템의 텍스트 판매 가격 표시-------------------
	
	//-------------------상점 아이템의 레벨 마크 표시-------------------
	private void Display_ItemLevel(int number, string itemNumber, tk2dSprite ItemLevel)
	{
		itemNumber = EventManager.Item_NumberCountDelete(int.Parse(itemNumber)).ToString();
		EventManager.Change_Item_Level( ItemLevel, TableData.select("item", itemNumber, "grade") , TableData.select("item", itemNumber, "filename"));
	}
	
	/// <summary>
	/// Shows a count only in the etc shop, only for a positive amount, and only for kinds that
	/// IsPossibleCountItem accepts. Every other case writes an empty string.
	/// </summary>
	private void Display_ItemCount(int number, string itemNumber, int itemAmount)
	{
		if (!itemNumber.Equals("0"))
		{
			itemNumber = EventManager.Item_NumberCountDelete(int.Parse(itemNumber)).ToString();
			String itemKinds = TableData.select("item", itemNumber, "kind");
			if (itemAmount > 0 && this.selected_Shop == Selected_Shop.EtcShop)
			{
				if (IsPossibleCountItem(itemKinds))
				{
					EventManager.Change_TextMesh(m_ItemTextAmount[number], itemAmount.ToString());
				} else {
					EventManager.Change_TextMesh(this.m_ItemTextAmount[number], string.Empty);
				}
			}
			else
			{
				EventManager.Change_TextMesh(this.m_ItemTextAmount[number], string.Empty);
			}

		}
		else
		{
			EventManager.Change_TextMesh(this.m_ItemTextAmount[number], string.Empty);
		}
	}
	
	/// <summary>
	/// Exact string matches against a fixed set of stackable kinds. Touch_ItemBuyButton uses a
	/// looser test (the first kind, or either scroll substring) to decide whether to read a
	/// quantity.
	/// </summary>
	private bool IsPossibleCountItem(String itemKinds)
	{
		bool result;
		if (itemKinds.Equals("药水") || 
			itemKinds.Equals("武器强化咒书") ||
			itemKinds.Equals("防具强化咒书") ||
			itemKinds.Equals("진의 주문서") ||
			itemKinds.Equals("진의 무기 강화주문서") ||
			itemKinds.Equals("진의 강력한 무기 강화주문서") ||
			itemKinds.Equals("진의 강력한 무기 주문서") ||
			itemKinds.Equals("곤의 주문서") ||
			itemKinds.Equals("곤의 무기 강화주문서") ||
			itemKinds.Equals("곤의 방어구 강화주문서") ||
			itemKinds.Equals("곤의 강력한 방어구 강화주문서") ||
			itemKinds.Equals("곤의 강력한 방어구 주문서"))
		{
			result = true;
		}else{
			result = false;
		}
		
		return result;
	}
	//-------------------상점 아이템의 레벨 마크 표시-------------------
	
	public override void updatePage()
	{
		// Reloads and redraws the bags, but does not redraw the shop items.
		Init_InventoryBase();
	}
	
	//슬롯에 맞는 이름을 진열할 이름리스트를 구함.
	private void Convert_SlotName_FromGameObjectToList(GameObject[] gameobjectSlot, List<String> slotNameList)
	{
		int num = 0;
		
		foreach (GameObject a in gameobjectSlot) {
			slotNameList.Add(a.name);
			num++;
		}
	}
	
	//아이템 상점 처리시에 활성화된 블락의 구동을 풀어준다.
	private void Set_Initialization_ToPopTouchAllBlock()
	{
		popTouchAllBlock.m_ThisSprite.color = new Color32((byte)0 ,(byte)0 ,(byte)0 ,(byte)0);
		popTouchAllBlock.m_ThisButton.targetObject = null;
		popTouchAllBlock.m_ThisButton.messageName = string.Empty;
	}
	
	/// <summary>
	/// If the weapon's kind matches the third entry added to m_List_WeaponKind, the shield slot
	/// shows that weapon's sprite with a pink, partly transparent tint and its renderer is switched
	/// on. Otherwise the slot only gets full white.
	/// </summary>
	private void Add_TwoHandedSordIconToShildIcon(string weaponNumber, GameObject shildSlot)
	{
		string weaponKind_Str = string.Empty;
		string filename_Str = string.Empty;
		tk2dSprite sprite = null;
		MeshRenderer mr = null;
		
		weaponKind_Str = TableData.select("item", weaponNumber, "kind");
		filename_Str = TableData.select("item", weaponNumber, "filename");
		sprite = shildSlot.GetComponent<tk2dSprite>();
		mr = shildSlot.GetComponent<MeshRenderer>();
		
		if (weaponKind_Str == "双手剑") {
			sprite.spriteId = sprite.GetSpriteIdByName(filename_Str);
			sprite.color = new Color32 ((byte)255, (byte)146, (byte)191, (byte)168);
			mr.enabled = true;
		} else {
			sprite.color = new Color32 ((byte)255, (byte)255, (byte)255, (byte)255);
		}
	}

	//아이템-인벤토리 슬롯-가방-을 초기화시킨다.
	private void Init_InventoryBase()
	{
		severComunicationList = SeverComunicationList.None;
		Update_InventoryData();
		Init_Bag_ItemSlot();
		Set_Bag();
	}
	
	//아이템 상세정보 버튼 띄움.
	private void Touch_DetailInfoButton()
	{
		string itemKind = EventManager.Item_InventoryKind(m_ItemKind);
		if (itemKind.Equals("종류없음")) {
			return;
		} else if (itemKind.Equals("일반아이템")) {
			PopItemNormal popItemNormal = (PopItemNormal)GMPop.Get("PopItemNormal");

			if (popItemNormal != null) {
				popItemNormal.m_ItemNum = m_ItemNum;
				gm.ShowPopUp("PopItemNormal");
				popItemNormal.m_Button_Confirm.SetActiveRecursively(true);
			}

		} else if (itemKind.Equals("무기및방어구아이템")) {
			PopItem_WeaponAmor_Default weaponItem = (PopItem_WeaponAmor_Default)GMPop.Get("PopItem_WeaponAmor_Default");
			
			weaponItem.m_ItemNum = m_ItemNum;
			
			gm.ShowPopUp("PopItem_WeaponAmor_Default");
		}
	}
	
	//개별 판매 활성화 버튼
	public void Touch_SellItemButton()
	{
		Inactive_ItemSlot();
		SoundManager.SoundPlay_ByName("button_Touch");
		
		popItem_Normal_Sell 	= (PopItem_Normal_Sell)GMPop.Get("PopItem_Normal_Sell");
		isActiveSell 			= true;
		
		SetButton_ActiveSellItem();
		ActiveBlcokWindow();
		Active_GoldCoinImage();

	}
	
	//가방내 아이템이 있을 경우 아이템 앞에 코인이미지를 활성화 시킨다.
	private void Active_GoldCoinImage()
	{
		int number = 0; //[1]
		int moveNumber = 0;
		List<string> tmpInventoryList = null;
		
		if (m_Control_BagSlot_01.active) {
			tmpInventoryList = m_List_Bag_01;
		} else if (m_Control_BagSlot_02.active) {
			tmpInventoryList = m_List_Bag_02;
			moveNumber = tmpGameObject.Length;
		} else if (m_Control_BagSlot_03.active) {
			tmpInventoryList = m_List_Bag_03;
			moveNumber = tmpGameObject.Length * 2;
		}
		
		foreach (string tmp in tmpInventoryList) {

			if (!tmp.Equals("0")) {
				m_GoldCoin_Image[moveNumber].GetComponent<MeshRenderer>().enabled = true;
				m_GoldCoin_Image[moveNumber].GetComponent<tk2dSprite>().spriteId =
							m_GoldCoin_Image[moveNumber].GetComponent<tk2dSprite>().GetSpriteIdByName("01_Inven_goldicon");
				fadeSprite[moveNumber].StartFadeEvent(true, 1);
			}
				
			number++;
			moveNumber ++;
		}
	}

	//개별판매 비활성화 버튼 -- 페이지상단 판매버튼 눌러질시 발생.
	public void Touch_Cancle_ItemSellButton()
	{
		isActiveSell = false;
		InactiveBlcokWindow();
		Inactive_SellCoinImg();
		SetButton_InactiveSellItem();
		
		//도중에 개별판매 판단없이 다른 창으로 이동하면 저장된 아이템 번호를 지워준다. -2014/07/01 Add
		Save_ItemInfo(0);
		
		foreach(FadeSprite tmp in fadeSprite){
			tmp.EndFadeInOut(true);
		}
		
		SoundManager.SoundPlay_ByName("button_Touch");
	}
	
	private void PopItemDivision()
	{
		gm.ShowPopUp("PopItemDivision");
	}
	
	//슬롯의 아이템 이동 가능 표시 화면을 비활성화 체크.
	private void Inactive_ItemSlot()
	{
		foreach (GameObject tmp in m_Select_Image) {
			tmp_SlotMeshRender = tmp.GetComponent<MeshRenderer>();
			
			//해당 슬롯이 활성화가 되어있을시 비활성화 시키는 반복문.
			if (!tmp.name.Equals("BagIcon_Selected") && tmp_SlotMeshRender.enabled) {
				tmp_SlotMeshRender.enabled = false;
			}
		}
	}
	
	private void Inactive_SellCoinImg()
	{
		foreach (GameObject tmp in m_GoldCoin_Image) {
			tmp_SlotMeshRender = tmp.GetComponent<MeshRenderer>();
			
			//해당 슬롯이 활성화가 되어있을시 비활성화 시키는 반복문.
			if (tmp_SlotMeshRender.enabled) {
				tmp_SlotMeshRender.enabled = false;
			}
		}
	}

	private void Init_Item_Level()
	{
		for (int i = 0; i < 18; i++)
		{
			m_Item_Level[i].gameObject.SetActiveRecursively(false);
		}

		for (int i = 0; i < 6; i++)
		{
			m_Shop_Item_Level[i].gameObject.SetActiveRecursively(false);
		}
	}
	#endregion
	#region Event
	//슬롯 아이콘에 이벤트 메소드 부여.
	private void TouchDown_Icon(tk2dButton sender) 
	{
		//아이템이 드레그 될시 터치가 눌리는 버그 방지 -- 이중터치방지.
		if (isTouchMove)
			return;
		
		Inactive_ItemSlot();
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		if (Physics.Raycast(ray, out hit, 100000000.0f)) {
			//터치 좌표의 슬롯의 이름
			touchStart_SlotName = hit.collider.transform.parent.name;
			parentObject = hit.collider.transform.parent.gameObject;
			
			// The slot number comes from the parent's name. "04_Slot" is cut to "04" and gives 3,
			// so every slot parent name must start with two digits.
			m_SlotNumber = int.Parse(touchStart_SlotName.Remove(2)) - 1;
			m_hitGameObject = hit.transform.gameObject;
			
			// Enlarges the icon to 1.2. TouchEvent then tweens it back to 1 over 0.2 seconds.
			hit.transform.localScale = button_IconScale;
					
			//mesh 랜더러와 선택된 오브젝트.
			MeshRenderer tmp_SlotMeshRender = hit.collider.GetComponent<MeshRenderer>(); 												   
			GameObject hitObject = hit.collider.gameObject; 
			
			//모든 가방의 슬롯들을 판단하여 적재중인 아이템이 있을시 활성화 한다.
			
			//--------------------------------1 가방--------------------------------
			if (bag01Slot_Dic.ContainsKey(touchStart_SlotName)) {
				//선택된 아이템의 데이터를 서버에 DB callback을 한다.
				EventManager.Save_Item_ByNum(int.Parse(bag01Slot_Dic[touchStart_SlotName]));
				
				//아이템 드레그시에 터치 시작 슬롯의 위치 1~3번의 가방또는 아이템 위치 판단.
				touch_SlotLocation = Touch_SlotLocation.Slot04_Bag01_Location;
				start_Touch_SlotLocation = Touch_SlotLocation.Slot04_Bag01_Location;
				// Reads the item number that PlayerPrefs holds under "Call_Item_ByNum" right after
				// Save_Item_ByNum, and caches its name, kind, grade, amount and file.
				Save_ItemInfo(UnityEngine.PlayerPrefs.GetInt("Call_Item_ByNum"));
				
				// An empty slot disarms drag, double touch and long press, so a release over it
				// does nothing.
				if (bag01Slot_Dic[touchStart_SlotName] != "0") {
					//아이템 정보를 받을 슬롯 번호를 넘기고 문자열로 변환하여 서버에 전송.
					m_SeverLanguage_StartItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);
					
					if (isActiveSell) {
						popItem_Normal_Sell = (PopItem_Normal_Sell)GMPop.Get("PopItem_Normal_Sell");
						popItem_Normal_Sell.m_Button_Sell.targetObject = gameObject;
						popItem_Normal_Sell.m_Button_Sell.messageName = "Request_SellItem_ToSever";
						gm.ShowPopUp("PopItem_Normal_Sell");
						
					} else {
						TouchEvent(tmp_SlotMeshRender, hitObject);
						
						//아이템 드레그 가능.
						isItemDrag_Possable = true;
						
						//아이템 더블 터치 구현 
						isPosibleDoubleTouch = true;
						
						//아이템 상세정보 버튼 펼치기 팝업.
						isPosiblePushTimeCheck = true;
					}
				} else {
					isItemDrag_Possable = false;
					isPosibleDoubleTouch = false;
					isPosiblePushTimeCheck = false;
				}
			}
			//--------------------------------1 가방--------------------------------
			
			//--------------------------------2 가방--------------------------------
			if (bag02Slot_Dic.ContainsKey(touchStart_SlotName)) {
				//선택된 아이템의 데이터를 서버에 DB callback을 한다.
				EventManager.Save_Item_ByNum(int.Parse(bag02Slot_Dic[touchStart_SlotName]));
				
				//아이템 드레그시에 터치 시작 슬롯의 위치 1~3번의 가방또는 아이템 위치 판단.
				touch_SlotLocation = Touch_SlotLocation.Slot05_Bag02_Location;
				start_Touch_SlotLocation = Touch_SlotLocation.Slot05_Bag02_Location;
				Save_ItemInfo(UnityEngine.PlayerPrefs.GetInt("Call_Item_ByNum"));
				
				if (bag02Slot_Dic[touchStart_SlotName] != "0") {
					//아이템 정보를 받을 슬롯 번호를 넘기고 문자열로 변환하여 서버에 전송.
					m_SeverLanguage_StartItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);
					
					if (isActiveSell) {
						popItem_Normal_Sell = (PopItem_Normal_Sell)GMPop.Get("PopItem_Normal_Sell");
						popItem_Normal_Sell.m_Button_Sell.targetObject = gameObject;
						popItem_Normal_Sell.m_Button_Sell.messageName = "Request_SellItem_ToSever";
						gm.ShowPopUp("PopItem_Normal_Sell");
					} else {
						TouchEvent(tmp_SlotMeshRender, hitObject);
						
						//아이템 드레그 가능.
						isItemDrag_Possable = true;
						
						//아이템 더블 터치 구현 
						isPosibleDoubleTouch = true;
						
						//아이템 상세정보 버튼 펼치기 팝업.
						isPosiblePushTimeCheck = true;
					}
				} else {
					isItemDrag_Possable = false;
					isPosibleDoubleTouch = false;
					isPosiblePushTimeCheck = false;
				}
			}
			//--------------------------------2 가방--------------------------------
			
			//--------------------------------3 가방--------------------------------
			if (bag03Slot_Dic.ContainsKey(touchStart_SlotName)) {
				//선택된 아이템의 데이터를 서버에 DB callback을 한다.
				EventManager.Save_Item_ByNum(int.Parse(bag03Slot_Dic[touchStart_SlotName]));
				
				//아이템 드레그시에 터치 시작 슬롯의 위치 1~3번의 가방또는 아이템 위치 판단.
				touch_SlotLocation = Touch_SlotLocation.Slot06_Bag03_Location;
				start_Touch_SlotLocation = Touch_SlotLocation.Slot06_Bag03_Location;
				Save_ItemInfo(UnityEngine.PlayerPrefs.GetInt("Call_Item_ByNum"));
				
				if (bag03Slot_Dic[touchStart_SlotName] != "0") {
					//아이템 정보를 받을 슬롯 번호를 넘기고 문자열로 변환하여 서버에 전송.
					m_SeverLanguage_StartItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);
					
					if (isActiveSell) {
						popItem_Normal_Sell = (PopItem_Normal_Sell)GMPop.Get("PopItem_Normal_Sell");
						popItem_Normal_Sell.m_Button_Sell.targetObject = gameObject;
						popItem_Normal_Sell.m_Button_Sell.messageName = "Request_SellItem_ToSever";
						gm.ShowPopUp("PopItem_Normal_Sell");
					} else {
						TouchEvent(tmp_SlotMeshRender, hitObject);
						
						//아이템 드레그 가능.
						isItemDrag_Possable = true;
						
						//아이템 더블 터치 구현 
						isPosibleDoubleTouch = true;
						
						//아이템 상세정보 버튼 펼치기 팝업.
						isPosiblePushTimeCheck = true;
					}
				} else {
					isItemDrag_Possable = false;
					isPosibleDoubleTouch = false;
					isPosiblePushTimeCheck = false;
				}
			}
			//--------------------------------3 가방--------------------------------
			
			//----------가방 1--------가방 1--------가방 1--------가방 1--------
			if (touchStart_SlotName.Equals("01_Bag")) { 
				//아이템 드레그시에 터치 시작 슬롯의 위치 1~3번의 가방또는 아이템 위치 판단.
				touch_SlotLocation = Touch_SlotLocation.Slot07_Bag01;
				start_Touch_SlotLocation = Touch_SlotLocation.Slot07_Bag01;
			
				//사용가능이 체크된 가방만 슬롯 선택으로 통과시킨다.
				if (!m_List_IsSlotOpen[0].Equals("0")) {
					Init_Bag_ItemSlot(); //Touch_SlotLocation을 읽어 슬롯초기화
					Init_BagSelectSlot_Img(); //가방의 위치 셋팅에 의히여 가방슬롯 이미를 제어한다.
					TouchEvent(tmp_SlotMeshRender, hitObject);
				} else {
					SoundManager.SoundPlay_ByName("button_Touch");
				}
			}
			//-----------가방 2------------가방 2--------가방 2---------가방 2-------
			if (touchStart_SlotName.Equals("02_Bag")) { 
				//아이템 드레그시에 터치 시작 슬롯의 위치 7~9번의 가방. 3개의 가방의 투명화.
				touch_SlotLocation = Touch_SlotLocation.Slot08_Bag02;
				start_Touch_SlotLocation = Touch_SlotLocation.Slot08_Bag02;
			
				//사용가능이 체크된 가방만 슬롯 선택으로 통과시킨다.
				if (!m_List_IsSlotOpen[1].Equals("0")) {
					Init_Bag_ItemSlot(); //Touch_SlotLocation을 읽어 슬롯초기화
					Init_BagSelectSlot_Img(); //가방의 위치 셋팅에 의히여 가방슬롯 이미를 제어한다.
					TouchEvent(tmp_SlotMeshRender, hitObject);
				} else {
					SoundManager.SoundPlay_ByName("button_Touch");
					Set_PaymentWindow(touch_SlotLocation);
				}
			}
			
			//-----------가방 3------------가방 3--------가방 3---------가방 3-------
			if (touchStart_SlotName.Equals("03_Bag")) { 
				//아이템 드레그시에 터치 시작 슬롯의 위치 7~9번의 가방. 3개의 가방의 투명화.
				touch_SlotLocation = Touch_SlotLocation.Slot09_Bag03;
				start_Touch_SlotLocation = Touch_SlotLocation.Slot09_Bag03;
			
				//사용가능이 체크된 가방만 슬롯 선택으로 통과시킨다.
				if (!m_List_IsSlotOpen[2].Equals("0")) {
					Init_Bag_ItemSlot(); //Touch_SlotLocation을 읽어 슬롯초기화
					Init_BagSelectSlot_Img(); //가방의 위치 셋팅에 의히여 가방슬롯 이미를 제어한다.
					TouchEvent(tmp_SlotMeshRender, hitObject);
				} else {
					// Bag 3 opens its purchase window only when bag 2 is already owned, so bags
					// are bought in order.
					if (m_List_IsSlotOpen[1].Equals("0")) { //가방1이 구입이 되어 있지 않을시.
						return;
					}
					Set_PaymentWindow(touch_SlotLocation);
				}
			}
 		}
	}
	
	//아이템 이동-드레그시 발생.
	private void TouchEnd_ItemMove()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		if (Physics.Raycast(ray, out hit, 100000000.0f)) {
			//터치가 끝난 오브젝트의 슬롯 이름
			touchEnd_SlotName = hit.collider.transform.parent.name;
			// The slot number is taken before the same-slot check. A bag icon drop replaces it
			// with the empty slot index.
			m_SlotNumber = int.Parse(touchEnd_SlotName.Remove(2)) - 1;
			
			//시작 슬롯과 끝 슬롯이 같을 경우.
			if (touchStart_SlotName.Equals(touchEnd_SlotName)) {
				return;
			}
			
			//선택된 오브젝트
			GameObject hitObject = hit.collider.gameObject; 

			//------------------현재 슬롯들이 가방1 에 있을시 수행-----------
			if (bag01Slot_Dic.ContainsKey(touchEnd_SlotName)) {
				// touch_SlotLocation has to be set to the end bag before the end string is built,
				// because SeverLanguage_TouchSlotAndItem reads it. For example, slot 4 of bag 1
				// gives "s-0-4", and the command becomes "m,<start>,s-0-4".
				touch_SlotLocation = Touch_SlotLocation.Slot04_Bag01_Location;
				end_Touch_SlotLocation = Touch_SlotLocation.Slot04_Bag01_Location;
				
				m_SeverLanguage_EndtItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);
				if (start_Touch_SlotLocation == Touch_SlotLocation.Slot04_Bag01_Location) {
					Request_MoveItem_ToSever("inS:inEH");
				}
			}
			//------------------현재 슬롯들이 가방1 에 있을시 수행-----------

			//------------------현재 슬롯들이 가방2 에 있을시 수행-----------
			if (bag02Slot_Dic.ContainsKey(touchEnd_SlotName)) {
				touch_SlotLocation = Touch_SlotLocation.Slot05_Bag02_Location;
				end_Touch_SlotLocation = Touch_SlotLocation.Slot05_Bag02_Location;
				
				m_SeverLanguage_EndtItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);
				if (start_Touch_SlotLocation == Touch_SlotLocation.Slot05_Bag02_Location) {
					Request_MoveItem_ToSever("inS:inEH");
				}
			}
			//------------------현재 슬롯들이 가방2 에 있을시 수행-----------
			
			//------------------현재 슬롯들이 가방3 에 있을시 수행-----------
			if (bag03Slot_Dic.ContainsKey(touchEnd_SlotName)) {
				touch_SlotLocation = Touch_SlotLocation.Slot06_Bag03_Location;
				end_Touch_SlotLocation = Touch_SlotLocation.Slot06_Bag03_Location;
				
				m_SeverLanguage_EndtItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);
				if (start_Touch_SlotLocation == Touch_SlotLocation.Slot06_Bag03_Location) {
					Request_MoveItem_ToSever("inS:inEH");
				}
			}
			//------------------현재 슬롯들이 가방3 에 있을시 수행-----------
			
			//----------가방 1--------가방 1--------가방 1--------------
			if (touchEnd_SlotName.Equals("01_Bag")) {
				touch_SlotLocation = Touch_SlotLocation.Slot07_Bag01;
				end_Touch_SlotLocation = Touch_SlotLocation.Slot07_Bag01;
				
				// A full target bag shows the bag-full notice before anything else is checked.
				m_SlotNumber = Return_Number_EmptySlot(m_List_Bag_01);
				if (m_SlotNumber >= m_List_Bag_01.Count) {
					PopAnnouncement_Small_BagFull();
					return;
				}
				
				// Dropping an item from bag 1 onto bag 1's own icon sends nothing.
				if (start_Touch_SlotLocation == Touch_SlotLocation.Slot04_Bag01_Location) {
					return;
				}
				
				m_SeverLanguage_EndtItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);
				if (start_Touch_SlotLocation == Touch_SlotLocation.Slot05_Bag02_Location 
				    || start_Touch_SlotLocation == Touch_SlotLocation.Slot06_Bag03_Location) {
					Request_MoveItem_ToSever("inS");
				}
			}

			//---------가방 2--------가방 2--------가방 2--------------
			if (touchEnd_SlotName.Equals("02_Bag")) {
				touch_SlotLocation = Touch_SlotLocation.Slot08_Bag02;
				end_Touch_SlotLocation = Touch_SlotLocation.Slot08_Bag02;
				
				m_SlotNumber = Return_Number_EmptySlot(m_List_Bag_02);
				if (m_SlotNumber >= m_List_Bag_02.Count) {
					PopAnnouncement_Small_BagFull();
					return;
				}
				
				if (start_Touch_SlotLocation == Touch_SlotLocation.Slot05_Bag02_Location) {
					return;
				}
				
				m_SeverLanguage_EndtItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);
				if (start_Touch_SlotLocation == Touch_SlotLocation.Slot04_Bag01_Location
				    || start_Touch_SlotLocation == Touch_SlotLocation.Slot06_Bag03_Location) {
					Request_MoveItem_ToSever("inS");
				}
			}
			
			//---------가방 3--------가방 3--------가방 3--------------
			if (touchEnd_SlotName.Equals("03_Bag")) {
				touch_SlotLocation = Touch_SlotLocation.Slot09_Bag03;
				end_Touch_SlotLocation = Touch_SlotLocation.Slot09_Bag03;
				
				m_SlotNumber = Return_Number_EmptySlot(m_List_Bag_03);
				if (m_SlotNumber >= m_List_Bag_03.Count) {
					PopAnnouncement_Small_BagFull();
					return;
				}
				if (start_Touch_SlotLocation == Touch_SlotLocation.Slot06_Bag03_Location) {
					return;
				}
				
				m_SeverLanguage_EndtItemInfo = SeverLanguage_TouchSlotAndItem(m_SlotNumber);
				if (start_Touch_SlotLocation == Touch_SlotLocation.Slot04_Bag01_Location
				    || start_Touch_SlotLocation == Touch_SlotLocation.Slot05_Bag02_Location) {
					Request_MoveItem_ToSever("inS");
				}
			}
		}
	}
	
	//비어있는 인덱스 리턴.
	private int Return_Number_EmptySlot(List<string> BagList)
	{
		int emptySlotNumber = 0; //비어있는 슬롯에 넣어주기 위한 판단주기.
		
		foreach (string tmp in BagList) {
			if (tmp.Equals("0")) {
				return emptySlotNumber;
			}
			emptySlotNumber ++;
		}
		
		return emptySlotNumber;
	}
	
	private void TouchPressed_Icon(tk2dButton sender)
	{
	}
	
	private void completeTouch()
	{
	}
	#endregion
	#region Methode
	//버튼 이벤트들 추가
	private void Add_ButtonDownEvent()
	{
		// Hooks every entry of m_Select_Image, including the bag icons, to TouchDown_Icon.
		tk2dButton tmp;
		
		foreach (GameObject tmp_slot in m_Select_Image) {
			tmp = tmp_slot.GetComponent<tk2dButton>();
			tmp.ButtonDownEvent += TouchDown_Icon; //버튼 이미지의 이벤트.
		}
	}
	
	private void Add_ButtonPressedEvent()
	{
		tk2dButton tmp;
		
		foreach (GameObject tmp_slot in m_Select_Image) {
			tmp = tmp_slot.GetComponent<tk2dButton>();
			tmp.ButtonUpEvent += TouchPressed_Icon; //버튼 이미지의 이벤트.
		}
	}
	
	//터치된 버튼을 초기화 시킴.
	private void Init_Bag_ItemSlot()
	{
		Inactive_ItemSlot();
		
		//장비탭 아래에 있는 1~3가방의 가방 다시 가져옴.
		if (start_Touch_SlotLocation == Touch_SlotLocation.Slot07_Bag01 ||
		    start_Touch_SlotLocation == Touch_SlotLocation.Slot04_Bag01_Location) {
			if (!m_Control_BagSlot_01.active) {
				m_Control_BagSlot_01.SetActiveRecursively(true);
			}
			
			if (m_Control_BagSlot_02.active) {
				m_Control_BagSlot_02.SetActiveRecursively(false);
			}
			if (m_Control_BagSlot_03.active) {
				m_Control_BagSlot_03.SetActiveRecursively(false);
			}
			
			EventManager.Arrangement_ItemImage(m_BagSlot_01, m_List_Bag_01);
			EventManager.Arrangement_ItemCount(m_BagSlot_01, m_List_Bag_01);
			EventManager.Arrangement_ItemLevel(m_BagSlot_01, m_List_Bag_01, m_Item_Level);
		} 
		
		if (start_Touch_SlotLocation == Touch_SlotLocation.Slot08_Bag02 ||
		    start_Touch_SlotLocation == Touch_SlotLocation.Slot05_Bag02_Location) { //장비탭 아래에 있는 2가방으로 가방 다시 가져옴.
			if (!m_Control_BagSlot_02.active) {
				m_Control_BagSlot_02.SetActiveRecursively(true);
			}
			
			if (m_Control_BagSlot_01.active) {
				m_Control_BagSlot_01.SetActiveRecursively(false);
			}
			if (m_Control_BagSlot_03.active) {
				m_Control_BagSlot_03.SetActiveRecursively(false);
			}
			
			EventManager.Arrangement_ItemImage(m_BagSlot_02, m_List_Bag_02);
			EventManager.Arrangement_ItemCount(m_BagSlot_02, m_List_Bag_02);
			EventManager.Arrangement_ItemLevel(m_BagSlot_02, m_List_Bag_02, m_Item_Level);
		}
		
		if (start_Touch_SlotLocation == Touch_SlotLocation.Slot09_Bag03 ||
		    start_Touch_SlotLocation == Touch_SlotLocation.Slot06_Bag03_Location) {//장비탭 아래에 있는 1~3가방으로 가방 다시 가져옴.
			if (!m_Control_BagSlot_03.active) {
				m_Control_BagSlot_03.SetActiveRecursively(true);
			}
			
			if (m_Control_BagSlot_01.active) {
				m_Control_BagSlot_01.SetActiveRecursively(false);
			}
			
			if (m_Control_BagSlot_02.active) {
				m_Control_BagSlot_02.SetActiveRecursively(false);
			}
			
			EventManager.Arrangement_ItemImage(m_BagSlot_03, m_List_Bag_03);
			EventManager.Arrangement_ItemCount(m_BagSlot_03, m_List_Bag_03);
			EventManager.Arrangement_ItemLevel(m_BagSlot_03, m_List_Bag_03, m_Item_Level);
		}
		//아이템 슬롯이 1개만 있는 상태에서 슬롯 끝을 판단하여 아이템 이동을 수행된다.
		if (end_Touch_SlotLocation == Touch_SlotLocation.Slot07_Bag01 && m_Control_BagSlot_01.active) {
			EventManager.Arrangement_ItemImage(m_BagSlot_01, m_List_Bag_01);
			EventManager.Arrangement_ItemCount(m_BagSlot_01, m_List_Bag_01);
		}
		
		if (end_Touch_SlotLocation == Touch_SlotLocation.Slot08_Bag02 && m_Control_BagSlot_02.active) {
			EventManager.Arrangement_ItemImage(m_BagSlot_02, m_List_Bag_02);
			EventManager.Arrangement_ItemCount(m_BagSlot_02, m_List_Bag_02);
		}
		
		if (end_Touch_SlotLocation == Touch_SlotLocation.Slot09_Bag03 && m_Control_BagSlot_03.active) {
			EventManager.Arrangement_ItemImage(m_BagSlot_03, m_List_Bag_03);
			EventManager.Arrangement_ItemCount(m_BagSlot_03, m_List_Bag_03);
		}
	}
	
	/// <summary>
	/// Highlights the touched slot, plays the tap sound and tweens the object's scale back to 1.
	/// </summary>
	private void TouchEvent(MeshRenderer tmp_MeshRender, GameObject hitObject)
	{
		tmp_MeshRender.enabled = true;
		SoundManager.SoundPlay_ByName("button_Touch");
		
		iTween.ScaleTo(hitObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", "easeOutCirc"));
	}
	
	//-------------------클릭된 아이템의 고유번호 파악-------------------
	private void Save_ItemInfo(int itemNumber)
	{
		// Caches the touched item's table data. m_ItemNum_Init is the table key and m_ItemNum the
		// item's own number, used for the amount and the popups.
		m_ItemNum_Init	= UnityEngine.PlayerPrefs.GetInt("Call_Item_ByNum_INIT");
		m_ItemNum		= itemNumber;
		
		//요청한 아이템의 데이터가 없는 (0일시) 수행하지 않는다.
		if (m_ItemNum_Init == 0 || m_ItemNum == 0) {
			m_ItemName_Edit			= string.Empty;
			m_ItemInventoryKind		= string.Empty;
			m_ItemGrade				= 1;
			m_ItemName				= string.Empty; //null -> ""로 변환시에.
			m_ItemKind				= string.Empty; //null -> ""로 변환시에.
			m_ItemAmount			= 0;
			m_ItemFileName			= string.Empty;
			return;
		}
		
		m_ItemGrade			= int.Parse(TableData.select("item", m_ItemNum_Init.ToString(), "grade")); 
		m_ItemName			= TableData.select("item", m_ItemNum_Init.ToString(), "name"); //null -> ""로 변환시에.
		m_ItemKind			= TableData.select("item", m_ItemNum_Init.ToString(), "kind"); //null -> ""로 변환시에.
		m_ItemAmount		= EventManager.Item_Amount(m_ItemNum); //요청한 아이템의 수량을 구한다
		m_ItemFileName		= TableData.select("item", m_ItemNum_Init.ToString(), "filename");
	}
	
	//-------------------클릭된 아이템의 고유번호 파악-------------------
	private void Set_Bag()
	{
		int bagCountNum;
		tk2dSprite tmp_BagIcon;
		
		//3개의 가방중 잠겨   있는 상태인지 판단한다.
		//인벤토리의 갯수를 구해 가방화면에 표시한다.
		//가방의 상태가 잠기이면 가방위에 추가 가방아이콘으로 구분.
		//-------------가방 1----------가방 1----------가방 1--------
		if (!m_List_IsSlotOpen[0].Equals("0")) {
			bagCountNum = 0;
			tmp_BagIcon = m_Image_Bag[0].GetComponent<tk2dSprite>();
			
			foreach (string a in m_List_Bag_01) {
				if (a.Equals("0")) {
					bagCountNum++;
				}
			}
			
			bagCountNum = m_List_Bag_01.Count - bagCountNum;
			EventManager.Change_TextMesh(m_Text_BagCount[0], bagCountNum.ToString());

			// Changes the sprite only when it differs from the open icon.
			if (tmp_BagIcon.spriteId != tmp_BagIcon.GetSpriteIdByName("01_Inven_itemboxicon")) {
				EventManager.Change_2DTKIMG_ByName(m_Image_Bag[0], "01_Inven_itemboxicon");
			}
		} else {
			EventManager.Change_TextMesh(m_Text_BagCount[0], string.Empty);
			EventManager.Change_2DTKIMG_ByName(m_Image_Bag[0], "01_Inven_itembox_lock");
		}
		//-------------가방 2----------가방 2----------가방 2--------
		if (!m_List_IsSlotOpen[1].Equals("0")) {
			bagCountNum = 0;
			tmp_BagIcon = m_Image_Bag[1].GetComponent<tk2dSprite>();
			
			foreach (string b in m_List_Bag_02) {
				if (b.Equals("0")) {
					bagCountNum++;
				}
			}
			
			
			bagCountNum = m_List_Bag_02.Count - bagCountNum;
			EventManager.Change_TextMesh(m_Text_BagCount[1], bagCountNum.ToString());
			
			if (tmp_BagIcon.spriteId != tmp_BagIcon.GetSpriteIdByName("01_Inven_itemboxicon")) {
				EventManager.Change_2DTKIMG_ByName(m_Image_Bag[1], "01_Inven_itemboxicon");
			}
		} else {
			EventManager.Change_TextMesh(m_Text_BagCount[1], string.Empty);
			EventManager.Change_2DTKIMG_ByName(m_Image_Bag[1], "01_Inven_itembox_lock");
		}
		
		//-------------가방 3----------가방 3----------가방 3--------
		if (!m_List_IsSlotOpen[2].Equals("0")) {
			bagCountNum = 0;
			tmp_BagIcon = m_Image_Bag[2].GetComponent<tk2dSprite>();
			
			foreach (string c in m_List_Bag_03) {
				if (c.Equals("0")) {
					bagCountNum++;
				}
			}
			
			
			bagCountNum = m_List_Bag_03.Count - bagCountNum;
			EventManager.Change_TextMesh(m_Text_BagCount[2], bagCountNum.ToString());
			if (tmp_BagIcon.spriteId != tmp_BagIcon.GetSpriteIdByName("01_Inven_itemboxicon")) {
				EventManager.Change_2DTKIMG_ByName(m_Image_Bag[2], "01_Inven_itemboxicon");
			}
		} else {
			EventManager.Change_TextMesh(m_Text_BagCount[2], string.Empty);
			EventManager.Change_2DTKIMG_ByName(m_Image_Bag[2], "01_Inven_itembox_lock");
		}
	}
	#region 양옆 동전 이미지 입힘수 효과 구현 ------ FadeInOut_Alpha By SpriteData
	private void AttachScript_FadeSprite()
	{
		// Adds one FadeSprite to each coin marker and keeps them in the same order. The markers
		// start fully transparent until Active_GoldCoinImage fades them in.
		fadeSprite = new FadeSprite[m_GoldCoin_Image.Length];
		
		int i = 0;
		tk2dSprite sprite;
		
		foreach (GameObject obj in m_GoldCoin_Image) {
			sprite = obj.GetComponent<tk2dSprite>();
			sprite.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			fadeSprite[i] = obj.AddComponent<FadeSprite>();
			i++;
		}
	}
	#endregion
	
	//-------------개별판매창 블락마스크 보이기------------
	private void ActiveBlcokWindow()
	{
		m_Control_SideBagButton_BlockWindow[0].active = true;
	}
	
	//-------------개별판매창 블락마스크 숨기기------------
	private void InactiveBlcokWindow()
	{
		m_Control_SideBagButton_BlockWindow[0].active = false;
	}
	//-------------개별판매창 블락마스크 숨기기------------
	
	//--------------개별판매창에서 판매버튼 열기 버튼 닫기--------------
	private void SetButton_ActiveSellItem()
	{
		m_Related_SellButton[0].SetActiveRecursively(false);
		m_Related_SellButton[1].SetActiveRecursively(false);
		m_Related_SellButton[2].SetActiveRecursively(true);
		m_Related_SellButton[3].SetActiveRecursively(true);
	}
	//--------------개별판매창에서 판매버튼 닫기 버튼 열기--------------
	private void SetButton_InactiveSellItem()
	{
		m_Related_SellButton[0].SetActiveRecursively(true);
		m_Related_SellButton[1].SetActiveRecursively(true);
		m_Related_SellButton[2].SetActiveRecursively(false);
		m_Related_SellButton[3].SetActiveRecursively(false);
	}
	//--------------장비창 하단 가방의 기본 이미지 셋팅-------------
	private void Init_BagSelectSlot_Img()
	{
		MeshRenderer tmpMR_01 = m_Select_Image[18].GetComponent<MeshRenderer>();
		MeshRenderer tmpMR_02 = m_Select_Image[19].GetComponent<MeshRenderer>();
		MeshRenderer tmpMR_03 = m_Select_Image[20].GetComponent<MeshRenderer>();
		tmpMR_01.enabled = false;
		tmpMR_02.enabled = false;
		tmpMR_03.enabled = false;
	}
	
	//--------------장비창 하단 가방의 기본 이미지 셋팅-------------
	private void Init_BagSelectSlot_Img_First()
	{
		MeshRenderer tmpMR_01 = m_Select_Image[18].GetComponent<MeshRenderer>();
		MeshRenderer tmpMR_02 = m_Select_Image[19].GetComponent<MeshRenderer>();
		MeshRenderer tmpMR_03 = m_Select_Image[20].GetComponent<MeshRenderer>();
		tmpMR_01.enabled = true;
		tmpMR_02.enabled = false;
		tmpMR_03.enabled = false;
	}
	
	//--------------장비창 하단 가방 썰렉트 이미지 변경 매소드-------------
	private void Init_BagSelectSlot_Img(int bagNumber)
	{
		MeshRenderer tmpMR_01 = m_Select_Image[18].GetComponent<MeshRenderer>();
		MeshRenderer tmpMR_02 = m_Select_Image[19].GetComponent<MeshRenderer>();
		MeshRenderer tmpMR_03 = m_Select_Image[20].GetComponent<MeshRenderer>();
		tmpMR_01.enabled = false;
		tmpMR_02.enabled = false;
		tmpMR_03.enabled = false;
		
		if (bagNumber == 1) {
			tmpMR_01.enabled = true;
		} else if (bagNumber == 2) {
			tmpMR_02.enabled = true;
		} else if (bagNumber == 3) {
			tmpMR_03.enabled = true;
		}
	}
	
	//-------------서버에 가방 데이터 갱신을 요청후 다시 데이터 갱신-------------
	private void Update_InventoryData()
	{
		//--------가방1------- 0,1,2------2013년까지 10수용 ------
		m_List_Bag_01 = HeroData.select_list("bag/1", false);
		EventManager.Edit_Dictionary(bag01Slot_Dic, m_List_BagSlot01_NameList, m_List_Bag_01);
		
		//--------가방2------- 0,1,2------2013년까지 10수용 ------
		m_List_Bag_02 = HeroData.select_list("bag/2", false);
		EventManager.Edit_Dictionary(bag02Slot_Dic, m_List_BagSlot02_NameList, m_List_Bag_02);
		
		//--------가방3------- 0,1,2------2013년까지 10수용 ------
		m_List_Bag_03 = HeroData.select_list("bag/3", false);
		EventManager.Edit_Dictionary(bag03Slot_Dic, m_List_BagSlot03_NameList, m_List_Bag_03);
		
		//--------가방의 활성화 체크------0,1,2------------------
		m_List_IsSlotOpen = Update_IsSlotOpen();
	}
	
	//--------------부분적인 가방 가져옴-----------------
	private void Update_InventoryData(bool isUpdateQuestItem, bool isUpdateLordItem, bool isUpdateBag01, bool isUpdateBag02, bool isUpdateBag03)
	{
		//--------가방1------- 0,1,2------2013년까지 10수용 ------
		if (isUpdateBag01) {
			m_List_Bag_01 = HeroData.select_list("bag/1", false);
			EventManager.Edit_Dictionary(bag01Slot_Dic, m_List_BagSlot01_NameList, m_List_Bag_01);
		}
		
		//--------가방2------- 0,1,2------2013년까지 10수용 ------
		if (isUpdateBag02) {
			m_List_Bag_02 = HeroData.select_list("bag/2", false);
			EventManager.Edit_Dictionary(bag02Slot_Dic, m_List_BagSlot02_NameList, m_List_Bag_02);
		}
		
		//--------가방3------- 0,1,2------2013년까지 10수용 ------
		if (isUpdateBag03) {
			m_List_Bag_03 = HeroData.select_list("bag/3", false);
			EventManager.Edit_Dictionary(bag03Slot_Dic, m_List_BagSlot03_NameList, m_List_Bag_03);
		}
		
		//--------가방의 활성화 체크------0,1,2------------------
		m_List_IsSlotOpen = Update_IsSlotOpen();
	}
	
	//-------------서버에 아래 장비탭의 데이터 갱신을 요청후 다시 데이터 갱신-------------
	private List<string> Update_QuestItem_List()
	{
		List<string> tmpList = new List<string>();
		
		tmpList.Add(HeroData.select("gloves/0", false));
		tmpList.Add(HeroData.select("helmet/0", false));
		tmpList.Add(HeroData.select("necklace/0", false));
		tmpList.Add(HeroData.select("weapon/0", false));
		tmpList.Add(HeroData.select("armor/0", false));
		tmpList.Add(HeroData.select("cloak/0", false));
		tmpList.Add(HeroData.select("shield/0", false));
		tmpList.Add(HeroData.select("boots/0", false));
		tmpList.Add(HeroData.select("ring/0", false));
		
		return tmpList;
	}
	//-------------서버에 군주 아이템 장비탭의 데이터 갱신을 요청후 다시 데이터 갱신-------------
	private List<string> Update_LordItem_List()
	{
		List<string> tmpList = new List<string>();
		
		tmpList.Add(HeroData.select("gloves/1", false));
		tmpList.Add(HeroData.select("helmet/1", false));
		tmpList.Add(HeroData.select("necklace/1", false));
		tmpList.Add(HeroData.select("weapon/1", false));
		tmpList.Add(HeroData.select("armor/1", false));
		tmpList.Add(HeroData.select("cloak/1", false));
		tmpList.Add(HeroData.select("shield/1", false));
		tmpList.Add(HeroData.select("boots/1", false));
		tmpList.Add(HeroData.select("ring/1", false));
		
		return tmpList;
	}
	
	//-------------서버에 가방 데이터 갱신을 요청-------------
	private List<string> Update_IsSlotOpen()
	{
		List<string> tmpList = new List<string>();
		
		//--------각 가방 슬롯이 잠겨있는지 판단
		if (m_List_Bag_01.Count != 0) {
			tmpList.Add("1");
		} else {
			tmpList.Add("0");
		}
		
		if (m_List_Bag_02.Count != 0) {
			tmpList.Add("1");
		} else {
			tmpList.Add("0");
		}
		
		if (m_List_Bag_03.Count != 0) {
			tmpList.Add("1");
		} else {
			tmpList.Add("0");
		}
		
		return tmpList;
	}
	
	//페이지가 불러질시에 -가방과 아이템- 정보를 서버에 요청한다.
	public override void Post_Before_Appear()
	{
		Request_BagAndItemInfo_FromSever();	
	}
	
	//현재페이지의 가방,장비창등 성장과 관련된 모든 돗보들을 받아오면 실행되는 함수.
	public void Set_Inventory_AllItemWindows()
	{
		Update_InventoryData();
		Init_Bag_ItemSlot();
		Set_Bag();
	}
	#endregion
	#region Announcement
	private void PopAnnouncement_Small_BagFull()
	{
		popAnnouncement_Small.m_Text_Title						= "背包";
		popAnnouncement_Small.m_Text_Contents					= "背包已满";
		
		gm.ShowPopUp("PopAnnouncement_Small", false);
	}
	
	private void PopAnnouncement_Samll_LackStrengce()
	{
		popAnnouncement_Small.m_Text_Title						= "力量不足";
		popAnnouncement_Small.m_Text_Contents					= "力量不足";
		
		gm.ShowPopUp("PopAnnouncement_Small", false);
	}
	
	private void PopAnnouncement_Small_AllBagFull()
	{
		popAnnouncement_Small.m_Text_Title						= "背包";
		popAnnouncement_Small.m_Text_Contents					= "背包已满";
		
		gm.ShowPopUp("PopAnnouncement_Small", false);
	}
	#endregion
	#region Shop_Event
	//슬롯 아이콘에 이벤트 메소드 부여.
	private void Touch_ItemSlot(tk2dButton sender) 
	{
		//샵 아이템 구매시에 필요한 정보들.
		currentShop_SlotNumber = EventManager.Extraction_ObjectNumber<tk2dButton>(sender);
		currentShop_SlotItemNumber = m_ShopItemNumberList[currentShop_SlotNumber - 1];
		currentShop_SlotInitializationItemNumber = EventManager.Item_NumberCountDelete(int.Parse(currentShop_SlotItemNumber)).ToString();
		
		m_CurrentShop_SloItemAmount = m_ShopItemAmountList[currentShop_SlotNumber - 1];
		
		//판매창이 활성화 되어 있을시 판매창 비활성화
		Touch_Cancle_ItemSellButton();
		//선택된 아이템의 버튼화면을 띄움.
		PopItemBuy(currentShop_SlotNumber, m_CurrentShop_SloItemAmount);
	}
	
	//여러종류의 팝업호출
	private void PopItemBuy(int itemCount, int itemAmount)
	{
		String tmp_ItemType = TableData.select("item", currentShop_SlotInitializationItemNumber, "kind");
		tmp_ItemType = EventManager.Item_InventoryKind(tmp_ItemType);
		
		if(selected_Shop == Selected_Shop.RandomArmorShop || selected_Shop == Selected_Shop.RandomWeaponShop){
			PopItemBuy_RandomItem popItemBuy_RandomItem = (PopItemBuy_RandomItem)GMPop.Get("PopItemBuy_RandomItem");
			popItemBuy_RandomItem.ItemNum 				= int.Parse(currentShop_SlotInitializationItemNumber);
			popItemBuy_RandomItem.ItemBuyPrice 			= m_RandomItemPriceList[itemCount - 1];
			Set_IetmBuyButton(popItemBuy_RandomItem.Button_ItemBuy);
			
			gm.ShowPopUp("PopItemBuy_RandomItem");
		} else if (!tmp_ItemType.Equals("일반아이템")) { //장비
			PopItem_WeaponAmor_Default weaponItemPopUp	= (PopItem_WeaponAmor_Default)GMPop.Get("PopItem_WeaponAmor_Default");
			
			weaponItemPopUp.m_ItemNum   = int.Parse (currentShop_SlotInitializationItemNumber);
			// The cast drops any fraction of the rounded price.
			weaponItemPopUp.price 		= (int)m_ShopItemPriceList[itemCount - 1];
			weaponItemPopUp.State 		= "isItemBuy";
			
			Set_IetmBuyButton(weaponItemPopUp.Button_Blue);
			
			gm.ShowPopUp("PopItem_WeaponAmor_Default");
		} else {
			PopItemBuy_ItemPotion popItemBuy_ItemPotion 	= (PopItemBuy_ItemPotion)GMPop.Get("PopItemBuy_ItemPotion");
			
			popItemBuy_ItemPotion.ItemNum 					= int.Parse(currentShop_SlotInitializationItemNumber);
			popItemBuy_ItemPotion.ItemBuyPrice 				= m_ShopItemPriceList[itemCount - 1].ToString();
			popItemBuy_ItemPotion.Item_Amount				= itemAmount;
			Set_IetmBuyButton(popItemBuy_ItemPotion.Button_ItemBuy);
			
			gm.ShowPopUp("PopItemBuy_ItemPotion");
		}
	}
	
	//구매버튼 PopUp 셋팅
	private void Set_IetmBuyButton(tk2dButton buyButton)
	{
		// Makes the popup's buy button send "Touch_ItemBuyButton" to this object by name. That is
		// how the private method below is reached.
		buyButton.targetObject = this.gameObject;
 		buyButton.messageName = "Touch_ItemBuyButton";
	}
	
	//팝업에서 구매시에 리플리카 서버로 DB명령을 날림.
	private void Touch_ItemBuyButton()
	{
		severComunicationList = SeverComunicationList.Command_BuyItem;
		switch (selected_Shop) 
		{
		case Selected_Shop.WeaponShop : //상점-무기
			WWWForm f1 = Util.Post ("do" ,"shop","cmd", Util.StringBuild("buy:weapon:", currentShop_SlotNumber.ToString (),":",currentShop_SlotItemNumber), 
										 "request", "inS:sA:gold");
			gm.URL(f1);
			break;
		case Selected_Shop.ArmorShop : //상점-갑옷
			WWWForm f2 = Util.Post ("do" ,"shop","cmd", Util.StringBuild("buy:shield:",currentShop_SlotNumber.ToString(),":",currentShop_SlotItemNumber), 
										 "request", "inS:sD:gold");
			gm.URL(f2);
			break;
		case Selected_Shop.EtcShop : //상점-기타
			int itemBuyCount = 0;
			string itemKind = TableData.select("item", currentShop_SlotInitializationItemNumber, "kind");

			// The count comes from the potion popup's input field when the kind is the first
			// potion kind or contains either scroll substring; every other kind buys exactly 1.
			// The input text must parse as an integer.
			if(itemKind.Equals("药水") || itemKind.Contains("주문서") || itemKind.Contains("咒书")){
				PopItemBuy_ItemPotion popItemBuy_ItemPotion = (PopItemBuy_ItemPotion)GMPop.Get("PopItemBuy_ItemPotion");
				itemBuyCount = int.Parse(popItemBuy_ItemPotion.m_InputDate.text);
			}else{
				itemBuyCount = 1;
			}
			
			WWWForm f3 = Util.Post ("do" ,"shop","cmd", Util.StringBuild("buy:etc:", currentShop_SlotNumber.ToString(),":",currentShop_SlotItemNumber,":", itemBuyCount.ToString()), 
										 "request", "inS:sG:gold");
			gm.URL(f3);
			break;
		case Selected_Shop.RandomWeaponShop : //상점-랜덤무기
			WWWForm f4 = Util.Post ("do" ,"shop","cmd", Util.StringBuild("buy:gWeapon:", currentShop_SlotNumber.ToString (),":",currentShop_SlotItemNumber), 
										 "request", "inS:gsA:gold");
			gm.URL(f4);
			break;
		case Selected_Shop.RandomArmorShop : //상점-랜덤갑옷
			WWWForm f5 = Util.Post ("do" ,"shop","cmd", Util.StringBuild("buy:gShield:",currentShop_SlotNumber.ToString(),":",currentShop_SlotItemNumber), 
										 "request", "inS:gsD:gold");
			gm.URL(f5);
			break;
		}
	}
	
	//----------아이템 팝업에서 판매버튼 터치 발생시 서버에게 요청------
	private void Request_SellItem_ToSever()
	{
		//b,number(0~6)
		severComunicationList = SeverComunicationList.Command_SellItem;
		
		string command = Util.StringBuild("s,", m_SeverLanguage_StartItemInfo);
		WWWForm f8 = Util.Post ("do" ,"inventory","cmd", command, 
							 "request", "inS:r2");
		gm.URL(f8);
	}
	//-------------------------서버에 데이터 요구-------------------------
	//보급상점 -- 무기,갑옷
	//일반상점 -- 포션상점
	private void Request_BagAndItemInfo_FromSever()
	{
		switch (selected_Shop) 
		{
		case Selected_Shop.WeaponShop : //상점-무기
			WWWForm f1 = Util.Post ("request", "inS:sA:herosummary:inEH:sf");
			gm.URL(f1);
			break;
		case Selected_Shop.ArmorShop : //상점-갑옷
			WWWForm f2 = Util.Post ("request", "inS:sD:herosummary:inEH:sf");
			gm.URL(f2);
			break;
		case Selected_Shop.EtcShop : //상점-기타
			WWWForm f3 = Util.Post ("request", "inS:sG:herosummary:inEH:sf");
			gm.URL(f3);
			break;
		case Selected_Shop.RandomWeaponShop : //상점-랜덤무기
			WWWForm f4 = Util.Post ("request", "inS:gsA:herosummary:inEH:sf");
			gm.URL(f4);
			break;
		case Selected_Shop.RandomArmorShop : //상점-랜덤갑옷
			WWWForm f5 = Util.Post ("request", "inS:gsD:herosummary:inEH:sf");
			gm.URL(f5);
			break;
		}
	}
	
	private void Request_QuestAndLordTabInfo_FromSever()
	{
		WWWForm f = Util.Post("request", "inEH");
		gm.URL(f);
	}
	
	//장비창이아닌 가방으로 아이템을 이동(서버 통신).
	private void Request_QuestAndLordTabInfo_FromSever_ToBag(int slotNumber)
	{
		isEndSeverCommunication = false;

		int severNum = SeverLanguage_TouchBagOrEpuipNumber(); // 해당 가방의 번호를 구하는 보조 함수 -- (0 : 1에 추가된 수량창고 -- 1,2,3)
		string cmt = "c,s-" + severNum + "-" + slotNumber;

		WWWForm fn = Util.Post ("do", "inventory", "cmd", cmt, "request", "inH");
		gm.URL(fn);
	}
	//------------------------------------------------------------
	//아이템 수량분리를 서버에 요구.
	private void Request_DevisionItem_ToSever(string requestString, int item_DivisionAmount)
	{
		// Command format: "p,<from>,<to>,<amount>". Both slot strings must be set before this is
		// called.
		severComunicationList = SeverComunicationList.Command_DivisionItem;
		
		//item_DivisionAmount -- m_SeverLanguage_EndtItemInfo -- 나눌 수량--슬롯너버 -- p,b#-ItemNumber,나눌아이템 수량
		string amt = Util.StringBuild("p", ",", m_SeverLanguage_StartItemInfo, ",", m_SeverLanguage_EndtItemInfo, ",", item_DivisionAmount.ToString());
		
		string requestStr = requestString;
		WWWForm f = Util.Post("do", "inventory", "cmd", amt, "request", requestStr);
		gm.URL(f);
	}
	//------------------------------------------------------------
	//아이템 이동을 서버에 요구-장비창에서 가방으로는 이동 경우 수량그대로 이동. (a,#,#)
	private void Request_MoveItem_ToSever(string requestString)
	{
		// Command format: "m,<from>,<to>". Slot-grid moves ask for "inS:inEH", and moves onto a
		// bag icon ask only for "inS".
		severComunicationList = SeverComunicationList.Command_Item_MovePosition;
		
		string amt = Util.StringBuild("m", ",", m_SeverLanguage_StartItemInfo, ",", m_SeverLanguage_EndtItemInfo);
		string requestStr = requestString;
		WWWForm f = Util.Post ("do", "inventory", "cmd", amt, "request", requestStr);
		gm.URL(f);
	}
	
	//-------------------------서버 언어 변환-------------------------
	private string SeverLanguage_TouchLocation()
	{
		string tmpLocation = "e";
		
		if (touch_SlotLocation == Touch_SlotLocation.Slot04_Bag01_Location 
			|| touch_SlotLocation == Touch_SlotLocation.Slot05_Bag02_Location 
			|| touch_SlotLocation == Touch_SlotLocation.Slot06_Bag03_Location
			|| touch_SlotLocation == Touch_SlotLocation.Slot07_Bag01
			|| touch_SlotLocation == Touch_SlotLocation.Slot08_Bag02
			|| touch_SlotLocation == Touch_SlotLocation.Slot09_Bag03) {
			
			tmpLocation = "s";
		}
		
		return tmpLocation;
	}
	
	/// <summary>
	/// Maps a bag slot or bag icon to 0, 1 or 2 for bags 1 to 3. Locations that give "e" always get
	/// 0.
	/// </summary>
	private int SeverLanguage_TouchBagOrEpuipNumber()
	{
		int tmpBagNumber = 0;
		
		string tmpLocation = SeverLanguage_TouchLocation();
		
		if (tmpLocation.Equals("s")) {
			if (touch_SlotLocation == Touch_SlotLocation.Slot04_Bag01_Location) {
				tmpBagNumber = 0;
			} else if(touch_SlotLocation == Touch_SlotLocation.Slot05_Bag02_Location){
				tmpBagNumber = 1;
			} else if(touch_SlotLocation == Touch_SlotLocation.Slot06_Bag03_Location){
				tmpBagNumber = 2;
			} else if(touch_SlotLocation == Touch_SlotLocation.Slot07_Bag01){
				tmpBagNumber = 0;
			} else if(touch_SlotLocation == Touch_SlotLocation.Slot08_Bag02){
				tmpBagNumber = 1;
			} else if(touch_SlotLocation == Touch_SlotLocation.Slot09_Bag03){
				tmpBagNumber = 2;
			}
		}
		
		return tmpBagNumber;
	}
	
	/// <summary>
	/// Joins location, bag and slot. For example, Slot05_Bag02_Location with slot 3 gives "s-1-3".
	/// </summary>
	private string SeverLanguage_TouchSlotAndItem(int slotNumber)
	{
		String str;
		string tmpLocation = SeverLanguage_TouchLocation();
		int tmpBagNumber = SeverLanguage_TouchBagOrEpuipNumber();
		str = Util.StringBuild(tmpLocation,"-", tmpBagNumber.ToString(), "-", slotNumber.ToString());
		
		return str;
	}
	//-------------------------서버에 가방확장을 요청-------------------------
	private void Request_Payment_Gold_BuyBag()
	{
		// "b,1" buys a bag with gold and "b,2" with crystal. severComunicationList was already set
		// to Command_BuyBag by Set_PaymentWindow.
		WWWForm f = Util.Post ("do", "inventory", "cmd", "b,1", "request", "inS:gold");
		gm.URL(f);
	}
	
	//-------------------------서버에 가방확장을 요청-------------------------	
	private void Request_Payment_Crystal_BuyBag()
	{
		WWWForm f = Util.Post ("do", "inventory", "cmd", "b,2", "request", "inS:crystal");
		gm.URL(f);
	}
		
	//-------------------------서버에 상점 갱신을 요청-------------------------
	private void Request_Payment_Gold_ReNewalSop()
	{
		// The renew command ends in ":1" for the gold payment. The crystal version below uses
		// ":2", adds "sf" to its request, and records m_reNewalSopType.
		switch (selected_Shop)
		{
		case Selected_Shop.WeaponShop : //상점-무기
			WWWForm f1 = Util.Post ("do", "shop", "cmd", "renew:weapon:1", "request", "sA:gold");
			gm.URL(f1);
			break;
		case Selected_Shop.ArmorShop : //상점-갑옷
			WWWForm f2 = Util.Post ("do", "shop", "cmd", "renew:shield:1", "request", "sD:gold");
			gm.URL(f2);
			break;
		case Selected_Shop.EtcShop : //상점-기타
			WWWForm f3 = Util.Post ("do", "shop", "cmd", "renew:etc:1", "request", "sG:gold");
			gm.URL(f3);
			break;
		case Selected_Shop.RandomWeaponShop : //상점-랜덤무기
			WWWForm f4 = Util.Post ("do", "shop", "cmd", "renew:gWeapon:1", "request", "gsA:gold");
			gm.URL(f4);
			break;
		case Selected_Shop.RandomArmorShop : //상점-랜덤갑옷
			WWWForm f5 = Util.Post ("do", "shop", "cmd", "renew:gShield:1", "request", "gsD:gold");
			gm.URL(f5);
			break;
		}
	}
	
	//-------------------------서버에 상점 갱신을 요청-------------------------
	private void Request_Payment_Crystal_ReNewalSop()
	{
		switch (selected_Shop)
		{
		case Selected_Shop.WeaponShop : //상점-무기
			WWWForm f1 = Util.Post ("do", "shop", "cmd", "renew:weapon:2", "request", "sA:crystal:sf");
			gm.URL(f1);
			m_reNewalSopType = "weaponShop";
			break;
		case Selected_Shop.ArmorShop : //상점-갑옷
			WWWForm f2 = Util.Post ("do", "shop", "cmd", "renew:shield:2", "request", "sD:crystal:sf");
			gm.URL(f2);
			m_reNewalSopType = "armorShop";
			break;
		case Selected_Shop.EtcShop : //상점-기타
			WWWForm f3 = Util.Post ("do", "shop", "cmd", "renew:etc:2", "request", "sG:crystal:sf");
			gm.URL(f3);
			m_reNewalSopType = "etcShop";
			break;
		case Selected_Shop.RandomWeaponShop : //상점-랜덤무기
			WWWForm f4 = Util.Post ("do", "shop", "cmd", "renew:gWeapon:2", "request", "gsA:crystal:sf");
			gm.URL(f4);
			m_reNewalSopType = "randomWeaponShop";
			break;
		case Selected_Shop.RandomArmorShop : //상점-랜덤갑옷
			WWWForm f5 = Util.Post ("do", "shop", "cmd", "renew:gShield:2", "request", "gsD:crystal:sf");
			gm.URL(f5);
			m_reNewalSopType = "randomArmorShop";
			break;
		}
	}
	
	//------------------서버 명령 응답 -- 통신 및 응답 성공-------------
	public override void success_Recv_Data() { //데이터의 송수신이 성공.
		// Only the crystal renewal requests set this field. The reported amount is the same table
		// value that Touch_RenewalItem shows as the crystal cost.
		if (m_reNewalSopType != null) {
			if (m_reNewalSopType.Equals("weaponShop")) {
				iOS_InAppPurchase.GetInstance().td_Coin_Change("武器商店更新", int.Parse(TableData.select("pr", "1602", "value")));
			} else if (m_reNewalSopType.Equals("armorShop")) {
				iOS_InAppPurchase.GetInstance().td_Coin_Change("防具商店更新", int.Parse(TableData.select("pr", "1602", "value")));
			} else if (m_reNewalSopType.Equals("etcShop")) {
				iOS_InAppPurchase.GetInstance().td_Coin_Change("日用品商店更新", int.Parse(TableData.select("pr", "1602", "value")));
			} else if (m_reNewalSopType.Equals("randomWeaponShop")) {
				iOS_InAppPurchase.GetInstance().td_Coin_Change("武器交易所更新", int.Parse(TableData.select("pr", "1602", "value")));
			} else if (m_reNewalSopType.Equals("randomArmorShop")) {
				iOS_InAppPurchase.GetInstance().td_Coin_Change("防具交易所更新", int.Parse(TableData.select("pr", "1602", "value")));
			}
		}
		// The field is reset to an empty string rather than null; an empty string matches none of
		// the shop names above.
		m_reNewalSopType = string.Empty;
		
		isEndSeverCommunication = true;

		switch (severComunicationList) {
		case SeverComunicationList.Command_Item_MovePosition: //아이템을 이동시.
			Set_Inventory_AllItemWindows();
			break;
		case SeverComunicationList.Command_DivisionItem: //수량분리 버튼 클릭시.
			Set_Inventory_AllItemWindows();
			break;
		case SeverComunicationList.Command_BuyBag:
			Set_Inventory_AllItemWindows();
			// After a bag purchase, highlights bag 3 if it is now open, otherwise bag 2.
			if (!m_List_IsSlotOpen[2].Equals("0")) {
				Init_BagSelectSlot_Img(3);
			} else if (!m_List_IsSlotOpen[1].Equals("0")) {
				Init_BagSelectSlot_Img(2);
			}
			gm.HidePopUp(true);
			break;
		case SeverComunicationList.Command_Shop:
			Initialization_Shop();
			gm.HidePopUp(true);
			break;
		case SeverComunicationList.Command_BuyItem:
			Initialization_Shop();
			Set_Inventory_AllItemWindows();
			gm.HidePopUp(true);
			SoundManager.SoundPlay_ByName("sell_Item");
			break;
		case SeverComunicationList.Command_SellItem:
			Set_Inventory_AllItemWindows(); 
			// Ends sell mode after a sale. A sale from a tap in sell mode then re-enters sell mode
			// so more items can be sold, while a drag sale does not.
			Touch_Cancle_ItemSellButton();
			
			if(!isDraged){ //일반 판매에 대한 상황시에만 실행.
				Touch_SellItemButton();
			}
			
			
			SoundManager.SoundPlay_ByName("sell_Item");
			gm.HidePopUp(true);
			isDraged = false;
			break;
		case SeverComunicationList.Command_RefreshSop:
			Initialization_Shop();
			break;
		}
		
		severComunicationList = SeverComunicationList.None;
	}
	
	//--------------------서버 명령 에러응답 -- 통신 접속 에러 -------------
	public override void err_Recv_Data() 
	{
		isEndSeverCommunication = true;
		severComunicationList = SeverComunicationList.None;
		popTouchAllBlock.transform.Translate(10000, 0, 0);
	}
	#endregion
	#region Url
	//여기에 미니윈도우 팝업 처리.
	//PSA - START(미니윈도우 확장구매)
	private void Set_PaymentWindow(Touch_SlotLocation touch_SlotLocation)
	{
		Pop_PurchaseWindow pop_PurchaseWindow	= (Pop_PurchaseWindow)GMPop.Get("Pop_PurchaseWindow");
		pop_PurchaseWindow.m_TargetObject	= this.gameObject;
		
		if (touch_SlotLocation == Touch_SlotLocation.Slot08_Bag02){
			//가방 구입가격 고정.
			pop_PurchaseWindow.m_Text_GoldCost			= TableData.select("pr", "2001", "value");
			pop_PurchaseWindow.m_Text_CrystalCost		= TableData.select("pr", "2002", "value");
			
		}else if(touch_SlotLocation == Touch_SlotLocation.Slot09_Bag03){
			pop_PurchaseWindow.m_Text_GoldCost			= TableData.select("pr", "2003", "value");
			pop_PurchaseWindow.m_Text_CrystalCost		= TableData.select("pr", "2004", "value");
		}
		
		#region changed Korean to Chinese
		pop_PurchaseWindow.m_Text_WindowTitle			= "扩充背包";
		pop_PurchaseWindow.m_Text_Explan				= "确定扩充背包?";
		
		pop_PurchaseWindow.m_Button_Crystal.messageName	= "Request_Payment_Crystal_BuyBag";
		pop_PurchaseWindow.m_Button_Gold.messageName 	= "Request_Payment_Gold_BuyBag";
		
		pop_PurchaseWindow.m_Paycheck_Explanation_Gold	= "消耗金币\n扩充道具栏位";
		pop_PurchaseWindow.m_Paycheck_Explanation_Cryatal	= "消耗水晶\n扩充道具栏位"; 
		#endregion
		
		
		severComunicationList			= SeverComunicationList.Command_BuyBag;
		gm.ShowPopUp("Pop_PurchaseWindow");
	}
	#endregion
	#region 
	//새로고침 항목
	private void Touch_RenewalItem()
	{
		Pop_PurchaseWindow pop_PurchaseWindow	= (Pop_PurchaseWindow)GMPop.Get("Pop_PurchaseWindow");
		pop_PurchaseWindow.m_TargetObject =  gameObject;
		
		int isRefresh = 0;
		
		switch (selected_Shop) 
		{
		case Selected_Shop.WeaponShop : //상점-무기
			isRefresh = int.Parse(HeroData.select("shop_free/weapon", false));
			
			break;
		case Selected_Shop.ArmorShop : //상점-갑옷
			isRefresh = int.Parse(HeroData.select("shop_free/shield", false));
			break;
		case Selected_Shop.EtcShop : //상점-기타
			isRefresh = int.Parse(HeroData.select("shop_free/etc", false));
			break;
		case Selected_Shop.RandomWeaponShop : //상점-랜덤무기
			isRefresh = int.Parse(HeroData.select("shop_free/r_weapon", false));
			break;
		case Selected_Shop.RandomArmorShop : //상점-랜덤갑옷
			isRefresh = int.Parse(HeroData.select("shop_free/r_shield", false));
			break;
		}
		
		if(isRefresh == 1){
			pop_PurchaseWindow.m_Text_CrystalCost								= "0";
			
			#region changed Korean to Chinese
			pop_PurchaseWindow.m_Text_WindowTitle								= "商品更新";
			pop_PurchaseWindow.m_Paycheck_Explanation_Cryatal 					= "免费刷新无需支付任何费用";
			pop_PurchaseWindow.m_Paycheck_Title_Cryatal							= "免费刷新";
			#endregion
		} 
		//여러번 이므로 바뀌지 않도록 변경.
		else {
			pop_PurchaseWindow.m_Text_CrystalCost								= TableData.select("pr", "1602", "value");
			
			#region changed Korean to Chinese
			pop_PurchaseWindow.m_Text_WindowTitle								= "商品更新";
			pop_PurchaseWindow.m_Paycheck_Explanation_Cryatal 					= "消耗水晶更新商品";
			#endregion
		}
		
		
		//원래는 1602에 있는 cost값을 가져와야 맞지만 클라이언트에 한번.. 판단하기로함..
		pop_PurchaseWindow.m_Text_GoldCost									= TableData.select("pr", "1601", "value"); 
		
		pop_PurchaseWindow.m_Text_Explan									= "使用水晶有更高几率出现更高级道具";
		
		pop_PurchaseWindow.m_Button_Crystal.messageName						= "Request_Payment_Crystal_ReNewalSop";
		pop_PurchaseWindow.m_Button_Gold.messageName						= "Request_Payment_Gold_ReNewalSop";
		
		#region changed Korean to Chinese
		pop_PurchaseWindow.m_Paycheck_Explanation_Gold 						= "消耗金币更新商品";
		#endregion
		
		// Command_Shop makes the success handler redraw the shop and hide the popup after either
		// renewal payment.
		severComunicationList												= SeverComunicationList.Command_Shop;
		gm.ShowPopUp("Pop_PurchaseWindow");
		
	}
	#endregion
	#region 아이템 리스트 페이지(PageItemList) 호출
	private void Touch_ItemListButton()
	{
		SoundManager.SoundPlay_ByName("button_Touch");
		// Plays the tap sound and moves to PageItemList. Make_ShopItemList has already stored the
		// current shop type on PageItemList.selected_Shop.
		gm.MoveToPage("PageItemList", 0.25f);
	}
	#endregion
}
