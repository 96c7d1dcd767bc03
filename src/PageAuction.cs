/*
 * Runs an auction screen with a buy tab that pages through listed items and a sell tab that lists
 * items from three inventory bags for sale. Every server call goes through gm.URL and first
 * records its kind in severCommunication. success_Recv_Data then uses that kind to rebuild the
 * matching view from lists read out of HeroData and TableData. The two tabs share the current
 * page, search filters, and the selected bag, slot and price held in fields. Many handlers parse
 * the two-digit prefix of a button's object name to find which row, slot or bag was touched.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageAuction : PageManager
{
	/// <summary>
	/// Number of listing rows on one buy page; Awake binds objects named "01_..." through "08_..."
	/// to these rows.
	/// </summary>
	private const int AUCTIONITEMCOUNT = 8;
	/// <summary>
	/// Number of item slots shown per bag; Update_InventoryItemContents reads exactly this many
	/// entries from a bag list.
	/// </summary>
	private const int INVENTORYSLOTCOUNT = 18;
	private const int BAGCOUNT = 3;
	
	/// <summary>
	/// Base commission percentage shown on the sell tab. Initializate_AuctionSellWindowContents
	/// subtracts the hero's "auction_free_%" value from it to get the discount line.
	/// </summary>
	private const float AUCTIONCOMMITION = 20.00f;
	/// <summary>
	/// Upper bound handed to the keypad as its maximum amount when the seller types a price.
	/// </summary>
	private const ulong	AUCTIONMAXPRICE = 999999999;

	/// <summary>
	/// Kind of the most recent server call; success_Recv_Data switches on it to choose how to
	/// refresh the page.
	/// </summary>
	private enum SeverCommunication
	{
		None,
		Request_MoveRightPage,
		Request_AuctionList,
		Command_ItemBuy,
		Command_BuyBag,
		Command_DivisionItem,
		Request_SelectedAuctionItemLowSellPrice,
		Command_AuctionItemEnrollment,			// 경매장 아이템 등록 보냄.
		Command_Recovery_AuctionItem,
		Command_Recovery_Gold,
		Request_BaseSellInformation
		
	}

	/// <summary>
	/// One-based bag number; Touch_InventoryBag sets it and Set_PaymentWindow overwrites it with
	/// the bag the player tried to buy.
	/// </summary>
	private int m_Current_BagSelectedSlot_Number = 1;
	/// <summary>
	/// One-based number of the bag whose slots are shown; it is sent as the bag part of the
	/// low-price, register and split commands.
	/// </summary>
	private int m_Current_ActiveBagSlot_Number = 1;
	/// <summary>
	/// Search text after trimming, with inner spaces turned into "%" by Set_RequestAuctionText.
	/// </summary>
	public string m_ItemSearchName = string.Empty;
	/// <summary>
	/// One-based buy page. The page buttons move it freely, and CheckNowPage clamps it only after
	/// the server replies.
	/// </summary>
	public int	m_AuctionNowPage = 1;

	/// <summary>
	/// Request string sent to the server for the current buy page, built in Set_RequestAuctionText.
	/// </summary>
	public string m_RequestAuctionText = string.Empty;
	/// <summary>
	/// HeroData key for the total page count under the current filters.
	/// </summary>
	private string m_HeroRequestTotalPageNumberText = string.Empty;
	/// <summary>
	/// HeroData key for the flat listing data of the current page.
	/// </summary>
	private string m_HeroRequestAuctionListText = string.Empty;

	/// <summary>
	/// The five SelecteRegisteredItem values describe one registered listing. Nothing in this class
	/// assigns them; Pop_RegisteredAuctionItem, Set_RecoveryItem and the collect and cancel
	/// requests only read them.
	/// </summary>
	string m_SelecteRegisteredItemNumber;
	public string SelecteRegisteredItemNumber
	{
		get { return m_SelecteRegisteredItemNumber; }
		set { m_SelecteRegisteredItemNumber = value; } 
	}
	
	string m_SelecteRegisteredItemPrice;
	public string SelecteRegisteredItemPrice
	{
		get { return m_SelecteRegisteredItemPrice; }
		set { m_SelecteRegisteredItemPrice = value; } 
	}
	
	string m_SelecteRegisteredItemAuctionNumber;
	public string SelecteRegisteredItemAuctionNumber
	{
		get { return m_SelecteRegisteredItemAuctionNumber; }
		set { m_SelecteRegisteredItemAuctionNumber = value; } 
	}
	
	/// <summary>
	/// Listing state as a string; Set_RecoveryItem maps "1" to cancel and "3", "4" or "5" to
	/// collect.
	/// </summary>
	string m_SelecteRegisteredItemSutiation;
	public string SelecteRegisteredItemSutiation
	{
		get { return m_SelecteRegisteredItemSutiation; }
		set { m_SelecteRegisteredItemSutiation = value; } 
	}
	
	string m_SelecteRegisteredItemAmount;
	public string SelecteRegisteredItemAmount
	{
		get { return m_SelecteRegisteredItemAmount; }
		set { m_SelecteRegisteredItemAmount = value; } 
	}

	/// <summary>
	/// Category filter. The literal "全体" stands for every kind, and ItemKindTranslateNumber turns
	/// it into an empty string before the request is built.
	/// </summary>
	public string itemKind
	{
		get { return m_itemKind; }
		set { m_itemKind = value; }
	}

	/// <summary>
	/// Grade filter as displayed text; ItemGradeTranslateNumber maps it to a grade number for
	/// requests.
	/// </summary>
	public string itemGrade
	{
		get { return m_itemGrade; }
		set { m_itemGrade = value; }
	}

	/// <summary>
	/// Auction number of the buy-tab row last touched; Request_TouchAuctionItem sends it in the buy
	/// command.
	/// </summary>
	public int AuctionNumber
	{
		get { return m_AuctionNumber; }
		set { m_AuctionNumber = value; }
	}

	private EpicKeyPadController 	epicKeyPadController;
	private Vector3					button_IconScale;
	/// <summary>
	/// Long-press tracking: this is true from a slot's button-down until button-up or until the
	/// detail popup opens.
	/// </summary>
	private bool					m_isButtonPressed;
	/// <summary>
	/// Seconds the current slot has been held, counted up in Check_PresedInventoryItem.
	/// </summary>
	private float					m_CheckTime;
	/// <summary>
	/// Refers to the shown bag's own list, so slot n reads entry n-1.
	/// </summary>
	private List<string>			m_CurrentInventory_ItemNumberList;
	/// <summary>
	/// Raw value stored in the bag list for the selected slot. 0 means nothing is selected or the
	/// slot is empty. Item_NumberCountDelete and Item_Amount derive the table key and the count
	/// from it.
	/// </summary>
	private int						m_Current_InventorySelectedSlot_ItemNumber;
	/// <summary>
	/// One-based slot number of the selection, taken from the slot button's name prefix.
	/// </summary>
	private int						m_Current_InventorySelectedSlot_Number;
	/// <summary>
	/// Commission in gold for the current price, rounded up by Update_ItemSellCommition.
	/// </summary>
	private ulong					m_PriceCommition;
	/// <summary>
	/// Sell price taken from the price label; 0 means no price has been entered, and
	/// Touch_Button_AuctionItemEnrollment then refuses to register.
	/// </summary>
	private ulong					m_AuctionItemPrice;
	/// <summary>
	/// Count of the hero's current listings from "auction_now_num". Create_Regisered_AuctionItems
	/// builds one row per listing, and CheckItemSaleCount compares it with the limit.
	/// </summary>
	private int						m_Registered_AuctionItemAmount;

	/// <summary>
	/// Caches every UI component by object name, so each name must exist in the page hierarchy.
	/// Set_InventoryItemSlot is called only after the slot arrays are filled, because it subscribes
	/// to each of them.
	/// </summary>
	void Awake()
	{
		epicKeyPadController = new EpicKeyPadController();

		m_Button_AuctionSelectedItem 			= Util.FindComponent<tk2dButton>(this.gameObject, "03_Button_AuctionSelectedItem");
		m_Text_Enrollmented_Count				= Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Enrollmented_Count");
		m_Text_AuctonSelectedItemSell_Gold 		= Util.FindComponent<tk2dTextMesh>(this.gameObject, "02_Text_AuctonSelectedItemSell_Gold");
		m_Text_AuctonSelectedItemLowPrice_Gold 	= Util.FindComponent<tk2dTextMesh>(this.gameObject, "04_Text_AuctonSelectedItemLowPrice_Gold");
		m_Text_AuctonSelectedItemCommition_Gold	= Util.FindComponent<tk2dTextMesh>(this.gameObject, "06_Text_AuctonSelectedItemCommition_Gold");
		m_Text_AuctionBaseCommition_PerCount		= Util.FindComponent<tk2dTextMesh>(this.gameObject,"08_Text_AuctionBaseCommition_PerCount");
		m_Text_AuctionDownCommition_PerCount 	= Util.FindComponent<tk2dTextMesh>(this.gameObject, "10_Text_AuctionDownCommition_PerCount");
		m_Text_AuctionResultCommition_PerCount	= Util.FindComponent<tk2dTextMesh>(this.gameObject, "12_Text_AuctionResultCommition_PerCount");
		m_RegisteredItem_List					= Util.FindComponent<GameObject>(this.gameObject, "06_RegisteredItem_List");
		m_Button_InputSellPrice					= Util.FindComponent<tk2dButton>(this.gameObject, "13_Button_InputSellPrice");
		m_Sell_Item_Level						= Util.FindComponent<tk2dSprite>(this.gameObject, "07_Sell_Item_Level");

		button_IconScale = new Vector3( 1.2f, 1.2f, 0f );
		
		m_Text_Input_ItemName		= Util.FindComponent<UILabel>(this.gameObject, "Text_Input_ItemName");
		m_Text_SetItemKind			= Util.FindComponent<tk2dTextMesh>(this.gameObject, "04_Text_SetItemKind");
		m_Text_SetItemGrade			= Util.FindComponent<tk2dTextMesh>(this.gameObject, "04_Text_SetItemGrade");
		m_Text_PageNumber			= Util.FindComponent<tk2dTextMesh>(this.gameObject, "02_Text_PageNumber");


		m_ItemImageList			= new tk2dSprite[AUCTIONITEMCOUNT];
		m_ItemButtonList		= new tk2dButton[AUCTIONITEMCOUNT];
		m_ItemGradeList			= new tk2dTextMesh[AUCTIONITEMCOUNT];
		m_ItemNameList			= new tk2dTextMesh[AUCTIONITEMCOUNT];
		m_ItemPriceList			= new tk2dTextMesh[AUCTIONITEMCOUNT];
		m_ItemAmountList		= new tk2dTextMesh[AUCTIONITEMCOUNT];
		m_Buy_Item_Level		= new tk2dSprite[AUCTIONITEMCOUNT];


		// Row objects carry a two-digit prefix, for example index 0 finds "01_Img_ItemIcon".
		// Touch_AuctionItem later turns that prefix back into the row number.
		for( int index = 0; index < AUCTIONITEMCOUNT; index++ )
		{
			m_ItemImageList[index]			= Util.FindComponent<tk2dSprite>(this.gameObject, Util.StringBuild((index + 1).ToString("00"),"_Img_ItemIcon"));
			m_ItemButtonList[index]			= Util.FindComponent<tk2dButton>(this.gameObject, Util.StringBuild((index + 1).ToString("00"),"_Img_ItemIcon"));
			m_ItemGradeList[index]			= Util.FindComponent<tk2dTextMesh>(this.gameObject, Util.StringBuild((index + 1).ToString("00"),"_Text_ItemGrade"));
			m_ItemNameList[index]			= Util.FindComponent<tk2dTextMesh>(this.gameObject, Util.StringBuild((index + 1).ToString("00"),"_Text_ItemName"));
			m_ItemPriceList[index]			= Util.FindComponent<tk2dTextMesh>(this.gameObject, Util.StringBuild((index + 1).ToString("00"),"_Text_ItemCost"));
			m_ItemAmountList[index]			= Util.FindComponent<tk2dTextMesh>(this.gameObject, Util.StringBuild((index + 1).ToString("00"),"_Text_ItemCount"));
			m_Buy_Item_Level[index]			= Util.FindComponent<tk2dSprite>(this.gameObject, Util.StringBuild((index + 1).ToString("00"),"_Buy_Item_Level"));
			m_ItemButtonList[index].ButtonPressedEvent += Touch_AuctionItem;
		}
		
		m_ItemBuy_Button	= this.FindComponent<tk2dButton>("02_ItemBuy_Button");
		m_ItemSell_Button	= this.FindComponent<tk2dButton>("03_ItemSell_Button");
		
		m_Auction_Buy		= this.FindComponent<GameObject>("Auction_Buy");
		m_Auction_Sell		= this.FindComponent<GameObject>("Auction_Sell");
		mRegButton			= Util.FindComponent<GameObject>(m_Auction_Sell,"04_Enrollment_Button");
		
		m_Button_Inventory_Items		= new tk2dButton[INVENTORYSLOTCOUNT];
		m_Sprite_Inventory_Items		= new tk2dSprite[INVENTORYSLOTCOUNT];
		m_Item_Slots					= new tk2dButton[INVENTORYSLOTCOUNT];
		m_ItemCounts					= new tk2dTextMesh[INVENTORYSLOTCOUNT];
		m_Item_Level					= new tk2dSprite[INVENTORYSLOTCOUNT];
		
		// Inventory slots "01" to "18". The same prefix is parsed in Touch_InventoryItemSlot_Begin
		// to index the shown bag list.
		for(int index = 0; index < INVENTORYSLOTCOUNT; index++)
		{
			m_Button_Inventory_Items[index] = this.FindComponent<tk2dButton>(Util.StringBuild((index + 1).ToString("00"),"_Button_Inventory_Item"));
			m_Sprite_Inventory_Items[index] = this.FindComponent<tk2dSprite>(Util.StringBuild((index + 1).ToString("00"),"_Button_Inventory_Item"));
			m_Item_Slots[index]				= this.FindComponent<tk2dButton>(Util.StringBuild((index + 1).ToString("00"),"_Item_Slot"));
			m_ItemCounts[index]				= this.FindComponent<tk2dTextMesh>(Util.StringBuild((index + 1).ToString("00") , "_ItemCount"));
			m_Item_Level[index]				= this.FindComponent<tk2dSprite>(Util.StringBuild((index + 1).ToString("00"),"_Item_Level"));
		}

		m_Button_BagIcon					= new tk2dButton[BAGCOUNT];
		m_Sprite_BagIcon					= new tk2dSprite[BAGCOUNT];
		m_Button_BagIconSelected			= new tk2dButton[BAGCOUNT];
		m_Text_BagItemAmount				= new tk2dTextMesh[BAGCOUNT];
		
		// Bag objects "01" to "03"; Touch_InventoryBag and Set_PaymentWindow parse this prefix as
		// the bag number.
		for(int index = 0; index < BAGCOUNT; index++)
		{
			m_Button_BagIcon[index] 		= this.FindComponent<tk2dButton>(Util.StringBuild((index + 1).ToString("00"),"_BagIcon_Button"));
			m_Sprite_BagIcon[index]			= this.FindComponent<tk2dSprite>(Util.StringBuild((index + 1).ToString("00"),"_BagIcon_Button"));
			m_Button_BagIconSelected[index] = this.FindComponent<tk2dButton>(Util.StringBuild((index + 1).ToString("00"),"_BagIcon_Selected"));
			m_Text_BagItemAmount[index] 	= this.FindComponent<tk2dTextMesh>(Util.StringBuild((index + 1).ToString("00"),"_Text_ItemNumber"));
		}
		
		Set_InventoryItemSlot();

		mScroller		= Util.AddComponent<Scroller>(gameObject,"06_RegisteredItem_List");
		Camera_Control	= AddComponent<CameraControl>("05_Camera_Scroll");
		Dumy_TouchArea	= FindComponent<GameObject>("03_Scroll_TouchArea");
		m_NoRegisteredItem = FindComponent<GameObject>("07_NoRegisteredItem");
		
		// Scrolling of the registered list stays off until Set_ItemSellTab sets it up and turns it
		// on.
		Camera_Control.Enable	( false );
		mScroller.enable	= false;
		
		m_NoRegisteredItem.SetActiveRecursively(false);


		tk2dButton InputItemName_Button		= FindComponent<tk2dButton>("02_InputItemName_Button");
		// The keyboard writes typed text into the search label; Set_RequestAuctionText reads that
		// label each time it builds a request.
		mKeyboardControl = gameObject.AddComponent("KeyboardControl") as KeyboardControl;
		mKeyboardControl.SetReceiver (m_Text_Input_ItemName,InputItemName_Button,m_Text_Input_ItemName.color,string.Empty);
	}

	void Start()
	{
	}
	
	/// <summary>
	/// Runs two polls each frame: the long-press timer and a comparison of the price label with the
	/// stored price.
	/// </summary>
	void Update() 
	{
		Check_PresedInventoryItem();
		Check_InputAuctionSellItemPrice();
	}
	
	/// <summary>
	/// Opens the item detail popup once a slot has been held for more than 0.8 seconds, then clears
	/// the press so it fires only once per hold.
	/// </summary>
	void Check_PresedInventoryItem()
	{
		if(m_isButtonPressed)
		{
			m_CheckTime += Time.deltaTime;

			if(m_CheckTime > 0.8f)
			{
				Touch_InventoryItem_DetailInfoButton();
				
				m_CheckTime = 0.0f;
				m_isButtonPressed = false;
			}
		}
	}

	/// <summary>
	/// Picks up a price typed on the keypad by reading the label each frame. Commas are removed
	/// before parsing, so "12,500" gives 12500. A commission is computed only when that value is
	/// nonzero and differs from the stored one; Touch_Button_InputSellPrice resets the stored price
	/// to 0 so that re-entering the same price still triggers an update.
	/// </summary>
	void Check_InputAuctionSellItemPrice()
	{
		ulong checkingAuctionItemPrice = ulong.Parse(m_Text_AuctonSelectedItemSell_Gold.text.Replace(",",string.Empty));

		if(m_AuctionItemPrice != checkingAuctionItemPrice && checkingAuctionItemPrice != 0)
		{
			m_AuctionItemPrice = checkingAuctionItemPrice;

			Update_ItemSellCommition();
		}
	}

	/// <summary>
	/// Sends a combined data request before the page is shown, so the lists read in willAppear are
	/// filled.
	/// </summary>
	public override void Post_Before_Appear()
	{
		WWWForm form = Util.Post("request", Util.StringBuild("inEH:herosummary:ebsL:inS:ebbL-1----" ));
		gm.URL( form );
	}

	/// <summary>
	/// Always opens on the buy tab with filters, search text and page reset, and with the sell
	/// tab's scrolling turned off.
	/// </summary>
	public override void willAppear()
	{
		Camera_Control.Enable	( false );
		mScroller.enable	= false;

		MoveButton_ActiveButton(m_ItemBuy_Button);
		MoveButton_DeactiveButton(m_ItemSell_Button);

		m_Auction_Sell.SetActiveRecursively(false);
		StartSet_AuctionBuy();

		SoundManager.SoundPlay_ByName("Auction_View");

		mIsSelectedItemToSale = false;
	}
	
	/// <summary>
	/// Turns the scroll camera off so it does not handle touches while the page is hidden.
	/// </summary>
	public override void disappear()
	{
		Camera_Control.Enable	( false );
		StatusData.IsTryPostTrue("PageAuction");
	}



	/// <summary>
	/// Resets the filters to "全体" and clears the search before building the request keys.
	/// Set_AuctionItemList and Set_AuctionPageNumber then read HeroData with those keys for page 1.
	/// </summary>
	public void StartSet_AuctionBuy()
	{
		m_AuctionNowPage = 1;
		Set_ItemKindAll();
		Set_ItemGradeAll();
		Clear_SearchBar();

		Set_RequestAuctionText();
		Set_AuctionItemList();
		Set_AuctionPageNumber();
		
	}

	/// <summary>
	/// Refresh after a page or buy response. CheckNowPage clamps the page first, then the keys are
	/// rebuilt so the list and page counter read data for the clamped page.
	/// </summary>
	public void UpdateAuctionBuy()
	{
		CheckNowPage();
		Set_RequestAuctionText();
		Set_AuctionItemList();
		Set_AuctionPageNumber();
	}


	/// <summary>
	/// Shows details for the held slot. An empty slot or kind "종류없음" shows nothing; "일반아이템" opens
	/// the normal item popup, and "무기및방어구아이템" opens the equipment popup.
	/// </summary>
	private void Touch_InventoryItem_DetailInfoButton()
	{
		if(m_Current_InventorySelectedSlot_ItemNumber == 0)
		{
			return;
		}

		string 	itemNum 			= EventManager.Item_NumberCountDelete(m_Current_InventorySelectedSlot_ItemNumber).ToString();
		string 	itemKind			= TableData.select("item", itemNum, "kind"); 
		int		itemAmount			= EventManager.Item_Amount(m_Current_InventorySelectedSlot_ItemNumber);
		string	inventoryKind 		= EventManager.Item_InventoryKind(itemKind);

		if(inventoryKind.Equals("종류없음")) 
		{
			return;
		}

		if(inventoryKind.Equals("일반아이템"))
		{
			PopItemNormal itemNormalInfoWindow = (PopItemNormal)GMPop.Get("PopItemNormal");
			
			if(itemNormalInfoWindow != null)
			{
				itemNormalInfoWindow.m_ItemNum = m_Current_InventorySelectedSlot_ItemNumber;
				gm.ShowPopUp("PopItemNormal");
				itemNormalInfoWindow.m_Button_Confirm.SetActiveRecursively(true);
			}
		}
		else if(inventoryKind.Equals("무기및방어구아이템"))
		{
			PopItem_WeaponAmor_Default itemWeaponAmorWindow = (PopItem_WeaponAmor_Default)GMPop.Get("PopItem_WeaponAmor_Default");
			
			itemWeaponAmorWindow.m_ItemNum = m_Current_InventorySelectedSlot_ItemNumber;
			gm.ShowPopUp("PopItem_WeaponAmor_Default");
		}
	}

	/// <summary>
	/// Opens the buy popup for a listing row. The row comes from the sender's name, so
	/// "03_Img_ItemIcon" reads index 2 of the lists filled by Set_AuctionItemList. Any kind other
	/// than "일반아이템" uses the equipment popup. Both popups' confirm buttons are routed to
	/// Request_TouchAuctionItem.
	/// </summary>
	private void Touch_AuctionItem(tk2dButton sender)
	{
		int auctionItmenSlotNumber 	= int.Parse(sender.name.Remove(2));
		int auctionItemNumber		= int.Parse(m_ItemNumberList[auctionItmenSlotNumber - 1]);
		string	itemKind			= TableData.select("item", auctionItemNumber, "kind");
		string	itemPrice 			= m_ItemPriceTextList[auctionItmenSlotNumber - 1];
		int 	itemAmount			= int.Parse(m_ItemPriceAmountTextList[auctionItmenSlotNumber - 1]);

		AuctionNumber	= int.Parse(m_ItemAuctionNumberList[auctionItmenSlotNumber - 1]);
		
		itemKind = EventManager.Item_InventoryKind(itemKind);
		
		if( !itemKind.Equals("일반아이템") )
		{
			PopItem_WeaponAmor_Default itemWeaponAmorWindow = (PopItem_WeaponAmor_Default)GMPop.Get("PopItem_WeaponAmor_Default");

			itemWeaponAmorWindow.m_ItemNum = auctionItemNumber;
			itemWeaponAmorWindow.price = int.Parse(itemPrice);
			itemWeaponAmorWindow.State = "isItemBuy";
			
			Set_IetmBuyButton(itemWeaponAmorWindow.Button_Blue);
			gm.ShowPopUp("PopItem_WeaponAmor_Default");
		}
		else
		{
			PopItem_Auction_Buy itemPopIemBuy = (PopItem_Auction_Buy)GMPop.Get("PopItem_Auction_Buy");
			
			itemPopIemBuy.ItemNum 		= auctionItemNumber;
			itemPopIemBuy.ItemPorice 	= ulong.Parse(itemPrice);
			itemPopIemBuy.ItemAmount	= itemAmount;

			Set_IetmBuyButton(itemPopIemBuy.m_Button_Sell);
			gm.ShowPopUp("PopItem_Auction_Buy");
		}
	}

	/// <summary>
	/// Points the popup's button at this page by message name, so pressing it calls
	/// Request_TouchAuctionItem here.
	/// </summary>
	private void Set_IetmBuyButton(tk2dButton buyButton)
	{
		buyButton.targetObject = this.gameObject;
		buyButton.messageName = "Request_TouchAuctionItem";
	}

	private void Touch_SelectCategoryButton()
	{
		Pop_Auction_ItemKind popAuctionCategory = (Pop_Auction_ItemKind)GMPop.Get("Pop_Auction_ItemKind");

		gm.ShowPopUp("Pop_Auction_ItemKind");
	}
	
	private void Touch_SelectItemGradeButton()
	{
		Pop_Auction_ItemGrade popAuctionItemGrade = (Pop_Auction_ItemGrade)GMPop.Get("Pop_Auction_ItemGrade");
		
		gm.ShowPopUp("Pop_Auction_ItemGrade");
	}

	/// <summary>
	/// Switches to the buy tab and clears the rows, then requests the current page. The rows are
	/// filled again when the Request_MoveRightPage response arrives.
	/// </summary>
	private void Touch_ItemBuyButton()
	{
		MoveButton_ActiveButton(m_ItemBuy_Button);
		MoveButton_DeactiveButton(m_ItemSell_Button);
		m_Auction_Buy.SetActiveRecursively(true);
		m_Auction_Sell.SetActiveRecursively(false);

		Initialization_AuctionItemList();
		Set_RequestAuctionText();
		Request_MoveRight();
	}
	
	/// <summary>
	/// Does nothing while the sell tab is already shown. Otherwise it asks the server for sell
	/// data, and Set_BaseSellTab builds the tab when the reply comes.
	/// </summary>
	private void Touch_ItemSellButton()
	{
		if(m_Auction_Sell.active)
		{
			return;
		}

		mIsSelectedItemToSale = false;
		Request_BaseInformation();
	}

	/// <summary>
	/// Clears the stored price before the tab is built, so a price from an earlier visit cannot
	/// carry over.
	/// </summary>
	private void Set_BaseSellTab()
	{
		m_AuctionItemPrice =  0;
		MoveButton_ActiveButton(m_ItemSell_Button);
		MoveButton_DeactiveButton(m_ItemBuy_Button);
		m_Auction_Buy.SetActiveRecursively(false);
		m_Auction_Sell.SetActiveRecursively(true);

		Set_ItemSellTab();
	}


	/// <summary>
	/// The four page buttons change the page without bounds. The request goes out with that value,
	/// and clamping to 1..total happens in UpdateAuctionBuy after the reply.
	/// </summary>
	private void Touch_LeftMove()
	{
		m_AuctionNowPage--;
		Set_RequestAuctionText();
		Request_MoveRight();
	}

	private void Touch_LeftLargeMove()
	{
		m_AuctionNowPage -= 10;
		Set_RequestAuctionText();
		Request_MoveRight();
	}

	private void Touch_RightMove()
	{
		m_AuctionNowPage++;
		Set_RequestAuctionText();
		Request_MoveRight();
	}
	
	private void Touch_RightLargeMove()
	{
		m_AuctionNowPage += 10;
		Set_RequestAuctionText();
		Request_MoveRight();
	}
	
	private void Touch_AuctionSearchButton()
	{
		Set_RequestAuctionText();
		Request_MoveRight();
	}

	/// <summary>
	/// Opens the keypad on the price label, but only when a slot is selected and the listing limit
	/// has not been reached. The commission label and stored price are reset to 0, so
	/// Check_InputAuctionSellItemPrice computes again from the new entry.
	/// </summary>
	private void Touch_Button_InputSellPrice()
	{
		if( m_Current_InventorySelectedSlot_ItemNumber == 0 )
		{
			return;
		}
		
		if(!CheckItemSaleCount())
		{
			return;
		}

		epicKeyPadController.m_editInputData = m_Text_AuctonSelectedItemSell_Gold;
		epicKeyPadController.m_MaxAmount = AUCTIONMAXPRICE;
		epicKeyPadController.CallKeyPad();

		EventManager.Change_TextMesh(m_Text_AuctonSelectedItemCommition_Gold, "0");
		m_AuctionItemPrice = 0;
	}

	/// <summary>
	/// Registration needs a selected item, a free listing place and a nonzero price. Only then does
	/// the target popup open, with Request_Enrollment_AuctionItem as its confirm callback.
	/// </summary>
	private void Touch_Button_AuctionItemEnrollment()
	{
		if(!mIsSelectedItemToSale)
		{
			return;
		}

		if(!CheckItemSaleCount())
		{
			return;
		}


		if(m_AuctionItemPrice == 0)
		{
			PopAnnouncement_Small_AuctionPriceZero();
			return;
		}

		PopManager pop = GMPop.Get("PopAuctionTarget");
		pop.confirm_delegate  = new Confirm_Delegate( Request_Enrollment_AuctionItem );
		gm.ShowPopUp("PopAuctionTarget");
	}

	/// <summary>
	/// Blocks a sale when the current count has reached "auction_max_num" or when that limit is 0.
	/// For example, 5 listed with a limit of 5 shows the alert and returns false.
	/// </summary>
	private bool CheckItemSaleCount()
	{
		int auctionMaxNum = int.Parse( HeroData.select("auction_max_num") );

		if( m_Registered_AuctionItemAmount >= auctionMaxNum || auctionMaxNum == 0 )
		{
			GMPop.Get("PopAlert").content = "在城市 [魔法师之塔]->[改善拍卖制度]";
			gm.ShowAlert();
			
			return false;
		}

		return true;
	}

	private void Commit_Special_Buyer()
	{

	}

	/// <summary>
	/// Commission is the price times the hero's "auction_free_%" rate, rounded up. A price of 999
	/// at rate 5 gives 49.95, shown as 50.
	/// </summary>
	private void Update_ItemSellCommition()
	{
		float ratesCommiton = HeroData.select_float("auction_free_%");
		float auctionItemPrice = m_AuctionItemPrice;
		m_PriceCommition = (ulong)Mathf.Ceil(auctionItemPrice * (ratesCommiton * 0.01f));
		EventManager.Change_TextMesh(m_Text_AuctonSelectedItemCommition_Gold, m_PriceCommition.ToString("###,###"));
	}


	/// <summary>
	/// Marks a tab button as active by placing it at y 63.75 and z 7.5 with white text; the
	/// deactivate variant uses y 51.75, z 37.5 and gray text. Each variant keeps the x position and
	/// the label's existing text.
	/// </summary>
	private void MoveButton_ActiveButton(tk2dButton button)
	{
		button.transform.localPosition = new Vector3(button.transform.localPosition.x, 63.75f, 7.5f);

		string	button_TextName;
	
		tk2dTextMesh temp			= button.transform.FindChild("Text_ButtonName").GetComponent<tk2dTextMesh>();
		button_TextName 			= temp.text;

		EventManager.Change_TextMesh(temp, button_TextName, Color.white);
	}
	
	private void MoveButton_DeactiveButton(tk2dButton button)
	{
		button.transform.localPosition = new Vector3(button.transform.localPosition.x, 51.75f, 37.5f);
		
		string button_TextName;
		
		tk2dTextMesh temp			= button.transform.FindChild("Text_ButtonName").GetComponent<tk2dTextMesh>();
		button_TextName 			= temp.text;

		EventManager.Change_TextMesh(temp, button_TextName, Color.gray);
	}

	/// <summary>
	/// Clears both the stored search and the keyboard label, because Set_RequestAuctionText reads
	/// the label and not the stored field.
	/// </summary>
	private void Clear_SearchBar()
	{
		m_ItemSearchName = string.Empty;
		m_Text_Input_ItemName.text = m_ItemSearchName;
		m_Text_Input_ItemName.Commit();
	}

	
	/// <summary>
	/// Rebuilds the whole sell tab from HeroData and is called after every sell-side response.
	/// Initializate_AuctionSellWindowContents must run before Create_Regisered_AuctionItems because
	/// it loads the listing count used there. Bag 1 is then selected, and the scroll height set by
	/// Create_Regisered_AuctionItems is applied.
	/// </summary>
	private void Set_ItemSellTab()
	{
		m_isButtonPressed = false;
		m_NoRegisteredItem.SetActiveRecursively(false);
		
		Update_AuctionSellTabInformation();
		Update_Bag();

		Initializate_AuctionSellWindowContents();

		Create_Regisered_AuctionItems();
		
		Touch_InventoryBag(m_Button_BagIconSelected[0]);


		Init_Camera_Scroll();
		InitScrollHeight();

		Camera_Control.Enable	( true );
		mScroller.enable	= true;
	}

	/// <summary>
	/// Applies mScrollHeight, which is 112 per registered listing, to the scroller before it is
	/// initialised.
	/// </summary>
	public void InitScrollHeight()
	{
		mScroller.DimensionY= mScrollHeight;
		mScroller.Comit();
		mScroller.init();
	}

	/// <summary>
	/// Rebuilds one prefab row per listing from a flat list of five strings each: state, auction
	/// number, item number, price and amount. Rows are spaced 112 units down from y 244, so index 2
	/// sits at y 20. With no listings, the empty-list notice is shown and the height is 0.
	/// </summary>
	private void Create_Regisered_AuctionItems()
	{
		Destory_AuctionItems();
		
		m_RegistedAuctionItemList = HeroData.select_list("auction_register_list");
		float mScrollHeightTemp =0;
		GameObject m_Prefab_RegisteredAuctionItem;
		
		Object loadObject		= Resources.Load("04_PagePrefab/PageAuction/Registered_AuctionItem");
		
		m_Registered_AuctionItemList = new List<Registered_AuctionItem>();
		
		if(m_Registered_AuctionItemAmount == 0)
		{
			m_NoRegisteredItem.SetActiveRecursively(true);
		}
		
		for(int index = 0; index <  m_Registered_AuctionItemAmount; index++)
		{
			m_Prefab_RegisteredAuctionItem = Object.Instantiate(loadObject) as GameObject;
			
			Registered_AuctionItem registeredAuctionItem = m_Prefab_RegisteredAuctionItem.GetComponent<Registered_AuctionItem>();
			
			if(registeredAuctionItem == null)
			{
				registeredAuctionItem = m_Prefab_RegisteredAuctionItem.AddComponent("Registered_AuctionItem") as Registered_AuctionItem;
			}
			
			m_Registered_AuctionItemList.Add(registeredAuctionItem);

			m_Registered_AuctionItemList[index].transform.parent		= m_RegisteredItem_List.transform;
			m_Registered_AuctionItemList[index].transform.localScale 	= new Vector3( 1f, 1f, 1f );
			m_Registered_AuctionItemList[index].transform.localPosition	= new Vector3( 139, 244 + ( index * -112 ), -28 );
			
			m_Registered_AuctionItemList[index].AuctionItemSituation	= m_RegistedAuctionItemList[index*5 + 0];
			m_Registered_AuctionItemList[index].AuctionNumber			= m_RegistedAuctionItemList[index*5 + 1];
			m_Registered_AuctionItemList[index].ItemNumber				= int.Parse(m_RegistedAuctionItemList[index*5 + 2]);
			m_Registered_AuctionItemList[index].ItemPrice				= ulong.Parse(m_RegistedAuctionItemList[index*5 + 3]);
			m_Registered_AuctionItemList[index].ItemAmount				= m_RegistedAuctionItemList[index*5 + 4];
			
			m_Registered_AuctionItemList[index].StartClass();
			mScrollHeightTemp = m_Registered_AuctionItemAmount * 112;
		}
		mScrollHeight = mScrollHeightTemp;
	}

	/// <summary>
	/// Destroys the row objects from the previous build; before the first build the list is null
	/// and nothing happens.
	/// </summary>
	private void Destory_AuctionItems()
	{
		if(m_Registered_AuctionItemList == null)
		{
			return;
		}

		foreach(Registered_AuctionItem registerdItem in m_Registered_AuctionItemList)
		{
			Object.Destroy(registerdItem.gameObject);
		}
	}

	/// <summary>
	/// Resets the sell form: no selected slot, zero prices and a hidden item icon. It reloads the
	/// listing count and fills the commission lines; a free rate of 15 gives "20.00%", "5.00%" and
	/// "15.00%".
	/// </summary>
	private void Initializate_AuctionSellWindowContents()
	{
		m_Current_InventorySelectedSlot_ItemNumber = 0;
		
		m_Registered_AuctionItemAmount = int.Parse( HeroData.select("auction_now_num") );
		string auctionMaxAmount = HeroData.select("auction_max_num");
		string Text_Enrollmented_Count;

		Text_Enrollmented_Count = Util.StringBuild("添加个数 : ", m_Registered_AuctionItemAmount.ToString(), " / ", auctionMaxAmount);
	            
		string commitionNormal = Util.StringBuild(AUCTIONCOMMITION.ToString("0.00"),"%");
		string commitionDown = Util.StringBuild((AUCTIONCOMMITION - float.Parse(HeroData.select("auction_free_%"))).ToString("0.00"),"%");
		string commitionResult = Util.StringBuild(float.Parse(HeroData.select("auction_free_%")).ToString("0.00"),"%");

		m_Button_AuctionSelectedItem.GetComponent<tk2dSprite>().color = new Color(0,0,0,0);

		m_Sell_Item_Level.gameObject.SetActiveRecursively(false);

		EventManager.Change_TextMesh( m_Text_Enrollmented_Count, Text_Enrollmented_Count );
		EventManager.Change_TextMesh( m_Text_AuctonSelectedItemSell_Gold, "0" );
		EventManager.Change_TextMesh( m_Text_AuctonSelectedItemLowPrice_Gold, "0" );
		EventManager.Change_TextMesh( m_Text_AuctonSelectedItemCommition_Gold, "0" );

		EventManager.Change_TextMesh( m_Text_AuctionBaseCommition_PerCount, commitionNormal );
		EventManager.Change_TextMesh( m_Text_AuctionDownCommition_PerCount, commitionDown );
		EventManager.Change_TextMesh( m_Text_AuctionResultCommition_PerCount, commitionResult );
	}
	
	/// <summary>
	/// A slot press has three parts: down starts the long-press timer and selects, up stops the
	/// timer, and a completed press asks the server for the low price.
	/// </summary>
	private void Set_InventoryItemSlot()
	{
		foreach( tk2dButton inventorySlot in m_Item_Slots )
		{
			inventorySlot.ButtonDownEvent 	+= Touch_InventoryItemSlot_Begin;
			inventorySlot.ButtonUpEvent 	+= Touch_InventorySlot_End;
			inventorySlot.ButtonPressedEvent+= Touch_InventorySlot_Pressed;
		}
	}

	/// <summary>
	/// For an empty slot the sell form is reset and no request is sent.
	/// </summary>
	private void Touch_InventorySlot_Pressed(tk2dButton sender)
	{
		if(Selected_EmptyItemSlot())
		{
			return;
		}

		Request_SelectedAuctionItemLowCost();
	}

	/// <summary>
	/// Runs after the low-price reply: shows the selected item's icon and grade, and formats the
	/// hero's "ebL" value with separators, so 12500 becomes "12,500".
	/// </summary>
	private void Update_AuctionItemWIndow_Information()
	{
		tk2dSprite auctionItemSellButtonImage							= m_Button_AuctionSelectedItem.GetComponent<tk2dSprite>();
		auctionItemSellButtonImage.color								= new Color( 1, 1, 1, 1 );

		string selectedItemNumber	= EventManager.Item_NumberCountDelete(m_Current_InventorySelectedSlot_ItemNumber).ToString();
		string itemFileName			= TableData.select("item", selectedItemNumber, "filename");
		string lowPrice				= HeroData.select("ebL");
		
		EventManager.Change_2DTKIMG_ByName(m_Button_AuctionSelectedItem.transform.transform.gameObject, itemFileName);
		EventManager.Change_TextMesh( m_Text_AuctonSelectedItemLowPrice_Gold, int.Parse(lowPrice).ToString("###,##0"));
		
		EventManager.Change_Item_Level(m_Sell_Item_Level, TableData.select("item", selectedItemNumber, "grade"), itemFileName);
	}

	/// <summary>
	/// Returns true and clears any selection marks when the selected slot holds 0.
	/// </summary>
	private bool Selected_EmptyItemSlot()
	{
		bool isEmptySlot = false;
		
		if(m_Current_InventorySelectedSlot_ItemNumber == 0)
		{
			Deactive_AllInventoryIconSelectImage();
			Initializate_AuctionSellWindowContents();
			isEmptySlot = true;
		}

		return isEmptySlot;
	}

	private void Touch_InventorySlot_End(tk2dButton sender)
	{
		m_isButtonPressed = false;
		m_CheckTime = 0;
	}

	/// <summary>
	/// The name prefix selects both the slot number and the raw value from the shown bag list;
	/// "05_Item_Slot" reads entry 4.
	/// </summary>
	private void Touch_InventoryItemSlot_Begin(tk2dButton sender)
	{
		m_isButtonPressed = true;
		
		m_Current_InventorySelectedSlot_ItemNumber = int.Parse(m_CurrentInventory_ItemNumberList[ int.Parse(sender.name.Remove(2)) - 1 ]);
		m_Current_InventorySelectedSlot_Number = int.Parse(sender.name.Remove(2));
		
		Active_InventoryIconSelectImage(sender);
	}

	/// <summary>
	/// Reloads all three bag lists; Update_Bag and Touch_InventoryBag read from these copies.
	/// </summary>
	private void Update_AuctionSellTabInformation()
	{
		m_Bag01_ItemNumberList = HeroData.select_list("bag/1");
		m_Bag02_ItemNumberList = HeroData.select_list("bag/2");
		m_Bag03_ItemNumberList = HeroData.select_list("bag/3");
	}
	
	/// <summary>
	/// A bag with an empty list is shown as locked and opens the purchase window; otherwise it
	/// shows how many slots are filled.
	/// </summary>
	private void Update_Bag()
	{
		if( m_Bag01_ItemNumberList.Count == 0 )
		{
			Set_LockBag(0);
		}
		else
		{
			Set_NormalBag(0, m_Bag01_ItemNumberList);
		}

		if( m_Bag02_ItemNumberList.Count == 0 )
		{
			Set_LockBag(1);
		}
		else
		{
			Set_NormalBag(1, m_Bag02_ItemNumberList);
		}
		
		if( m_Bag03_ItemNumberList.Count == 0 )
		{
			Set_LockBag(2);
		}
		else
		{
			Set_NormalBag(2, m_Bag03_ItemNumberList);
		}
	}
	
	/// <summary>
	/// Removing the handler before adding it keeps exactly one subscription across repeated
	/// rebuilds.
	/// </summary>
	private void Set_LockBag(int bagNumber)
	{
		EventManager.Change_TextMesh(m_Text_BagItemAmount[bagNumber], string.Empty);
		EventManager.Change_2DTKIMG_ByName(m_Sprite_BagIcon[bagNumber].transform.transform.gameObject, "01_Inven_itembox_lock");
		
		m_Button_BagIconSelected[bagNumber].ButtonPressedEvent -= Set_PaymentWindow;
		m_Button_BagIconSelected[bagNumber].ButtonPressedEvent += Set_PaymentWindow;
	}

	/// <summary>
	/// Counts entries other than "0", so a bag holding [0, 12, 0, 7] shows 2. The purchase handler
	/// is removed and the bag-select handler is re-added exactly once.
	/// </summary>
	private void Set_NormalBag(int bagNumber, List<string> itemNumberList)
	{
		int bagAmount = 0;
		
		foreach( string itemNumber in itemNumberList )
		{
			if(!itemNumber.Equals("0"))
			{
				bagAmount++;
			}
		}
		
		EventManager.Change_TextMesh(m_Text_BagItemAmount[bagNumber], bagAmount.ToString());
		EventManager.Change_2DTKIMG_ByName(m_Sprite_BagIcon[bagNumber].transform.transform.gameObject, "01_Inven_itemboxicon");

		m_Button_BagIconSelected[bagNumber].ButtonPressedEvent -= Set_PaymentWindow;
		m_Button_BagIconSelected[bagNumber].ButtonDownEvent -= Touch_InventoryBag;
		m_Button_BagIconSelected[bagNumber].ButtonDownEvent += Touch_InventoryBag;
	}

	/// <summary>
	/// Shows the touched bag's slots and makes its list the one slot touches index into. Any
	/// previous slot highlight is cleared; names outside "01" to "03" change only the highlight.
	/// </summary>
	private void Touch_InventoryBag(tk2dButton sender)
	{
		m_CurrentInventory_ItemNumberList 	= new List<string>();
		int bagNumber						= int.Parse(sender.name.Remove(2));
		
		m_Current_BagSelectedSlot_Number 	= bagNumber;
		m_Current_ActiveBagSlot_Number = bagNumber;
		
		Active_BagSelectImage(sender);
		Deactive_AllInventoryIconSelectImage();

		switch(bagNumber)
		{
		case 1:
		{
			Update_InventoryItemContents(m_Bag01_ItemNumberList);
			m_CurrentInventory_ItemNumberList = m_Bag01_ItemNumberList;
			
			break;
		}
		case 2:
		{
			Update_InventoryItemContents(m_Bag02_ItemNumberList);
			m_CurrentInventory_ItemNumberList = m_Bag02_ItemNumberList;
			
			break;
		}
		case 3:
		{
			Update_InventoryItemContents(m_Bag03_ItemNumberList);
			m_CurrentInventory_ItemNumberList = m_Bag03_ItemNumberList;
			
			break;
		}
		default:{break;}
		}
	}

	/// <summary>
	/// Moves the given amount from the selected slot into the first empty slot of bags 1, 2, then
	/// 3, using zero-based bag and slot numbers. For example, active bag 2, slot 5, first free slot
	/// 3 of bag 1 and amount 10 give "p,s-1-4,s-0-3,10". When every bag is full, an alert is shown
	/// and nothing is sent.
	/// </summary>
	public void Division_ItemAmount(int item_DivisionAmount)
	{
		popItemDivision = GameObject.FindGameObjectWithTag("PopItemDivision").GetComponent<PopItemDivision>();
		popItemDivision.close();

		int emptySlot_BagNumber1 	= Return_Number_EmptySlot(m_Bag01_ItemNumberList);
		int emptySlot_BagNumber2 	= Return_Number_EmptySlot(m_Bag02_ItemNumberList);
		int emptySlot_BagNumber3 	= Return_Number_EmptySlot(m_Bag03_ItemNumberList);
		
		int inventoryNumber		= m_Current_ActiveBagSlot_Number - 1;
		int actionSlotNumber 	= m_Current_InventorySelectedSlot_Number -1;
		
		string divisionCommand_Inventory_ActionInventory = Util.StringBuild("s-", inventoryNumber.ToString(),"-", actionSlotNumber.ToString());

		if(emptySlot_BagNumber1 < m_Bag01_ItemNumberList.Count)
		{
			string divisionCommand_EmptySlotInventory = Util.StringBuild("s-", "0","-",emptySlot_BagNumber1.ToString());
			string severLanguage					  = Util.StringBuild("p,", divisionCommand_Inventory_ActionInventory, ",",divisionCommand_EmptySlotInventory, ",", item_DivisionAmount.ToString());
			Request_DevisionItem_ToSever("inS", severLanguage);
		}
		else if(emptySlot_BagNumber2 < m_Bag02_ItemNumberList.Count)
		{
			string divisionCommand_EmptySlotInventory = Util.StringBuild("s-", "1","-",emptySlot_BagNumber2.ToString());
			string severLanguage					  = Util.StringBuild("p,", divisionCommand_Inventory_ActionInventory, ",",divisionCommand_EmptySlotInventory, ",", item_DivisionAmount.ToString());
			Request_DevisionItem_ToSever("inS", severLanguage);
		}
		else if(emptySlot_BagNumber3 < m_Bag03_ItemNumberList.Count)
		{
			string divisionCommand_EmptySlotInventory = Util.StringBuild("s-", "2","-",emptySlot_BagNumber3.ToString());
			string severLanguage					  = Util.StringBuild("p,", divisionCommand_Inventory_ActionInventory, ",",divisionCommand_EmptySlotInventory, ",", item_DivisionAmount.ToString());
			Request_DevisionItem_ToSever("inS", severLanguage);
		}
		else
		{
			PopAnnouncement_Small_AllBagFull();
			return;
		}
	}

	void PopAnnouncement_Small_AuctionPriceZero()
	{
		popAnnouncement_Small = (PopAnnouncement_Small)GMPop.Get("PopAnnouncement_Small");
		popAnnouncement_Small.m_Text_Title = "拍卖";
		popAnnouncement_Small.m_Text_Contents = "请输入出售价格.";
		gm.ShowPopUp("PopAnnouncement_Small", false);
	}

	void PopAnnouncement_Small_AllBagFull()
	{
		popAnnouncement_Small = (PopAnnouncement_Small)GMPop.Get("PopAnnouncement_Small");
		popAnnouncement_Small.m_Text_Title = "背包";
		popAnnouncement_Small.m_Text_Contents = "背包已满";
		gm.ShowPopUp("PopAnnouncement_Small", false);
	}

	/// <summary>
	/// Returns the index of the first "0" entry, or the list's Count when there is none, which is
	/// why callers test for less than Count.
	/// </summary>
	private int Return_Number_EmptySlot(List<string> BagList)
	{
		int temp = 0;
		
		foreach(string slotNumber in BagList)
		{
			if(slotNumber.Equals("0"))
			{
				return temp;
			}
			
			temp++;
		}

		return temp;
	}

	/// <summary>
	/// Highlights the touched slot with a short scale bounce and marks an item as chosen for sale;
	/// an empty selection leaves everything unchanged.
	/// </summary>
	private void Active_InventoryIconSelectImage(tk2dButton sender)	
	{
		if(m_Current_InventorySelectedSlot_ItemNumber == 0)
		{
			return;
		}

		tk2dSprite selectedImage = sender.GetComponent<tk2dSprite>();

		Deactive_AllInventoryIconSelectImage();

		selectedImage.color 			= new Color(1, 1, 1, 1);
		sender.transform.localScale 	= button_IconScale;
		
		SoundManager.SoundPlay_ByName("button_Touch");

		iTween.ScaleTo(sender.transform.transform.gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", "easeOutCirc"));

		mIsSelectedItemToSale = true;
	}

	private void Deactive_AllInventoryIconSelectImage()
	{
		foreach(tk2dButton button in m_Item_Slots)
		{
			tk2dSprite sprite = button.GetComponent<tk2dSprite>();
			
			sprite.color = new Color(0, 0, 0, 0);
		}
	}

	/// <summary>
	/// Hides every bag highlight, then shows and bounces only the touched one.
	/// </summary>
	private void Active_BagSelectImage(tk2dButton sender)	
	{
		tk2dSprite selectedImage = sender.GetComponent<tk2dSprite>();

		foreach(tk2dButton button in m_Button_BagIconSelected)
		{
			tk2dSprite sprite = button.GetComponent<tk2dSprite>();

			sprite.color = new Color(0, 0, 0, 0);
		}
		selectedImage.color = new Color(1, 1, 1, 1);
		
		sender.transform.localScale = button_IconScale;
		
		SoundManager.SoundPlay_ByName("button_Touch");
		
		iTween.ScaleTo(sender.transform.transform.gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", "easeOutCirc"));
	}
	
	/// <summary>
	/// Clears the sale choice, then draws each of the 18 slots from the given list's icon, count
	/// and grade; the list needs at least 18 entries.
	/// </summary>
	private void Update_InventoryItemContents(List<string> itemNumberList)
	{
		mIsSelectedItemToSale = false;
		
		for(int index = 0; index < INVENTORYSLOTCOUNT; index++)
		{
			int occupiedSlotItemNum = EventManager.Item_NumberCountDelete(int.Parse(itemNumberList[index]));
			int occupiedSlotItemCount = EventManager.Item_Amount(int.Parse(itemNumberList[index]));
			string occupiedSlotItemFileName = TableData.select("item", occupiedSlotItemNum.ToString(), "filename");
			string occupiedSlotItemGrade = TableData.select("item", occupiedSlotItemNum.ToString(), "grade");
			
			Change_InventoryItemImage(m_Sprite_Inventory_Items[index], m_Item_Slots[index].GetComponent<tk2dSprite>(), occupiedSlotItemFileName);
			Update_IconAmountText(m_ItemCounts[index], occupiedSlotItemCount.ToString());
			EventManager.Change_Item_Level(m_Item_Level[index], occupiedSlotItemGrade, occupiedSlotItemFileName);
		}
	}

	/// <summary>
	/// Hides the icon when the table gives no file name, so empty slots show nothing.
	/// </summary>
	private void Change_InventoryItemImage(tk2dSprite inventoryIcon, tk2dSprite selectedImage, string itemFileName)
	{
		if(string.IsNullOrEmpty(itemFileName))
		{
			inventoryIcon.color = new Color(0, 0, 0, 0);
		}
		else
		{
			inventoryIcon.color = new Color(1, 1, 1, 1);
			EventManager.Change_2DTKIMG_ByName(inventoryIcon.transform.transform.gameObject, itemFileName);
		}
	}

	/// <summary>
	/// Counts of 0 and 1 are shown as blank; only stacks of 2 or more show a number.
	/// </summary>
	private void Update_IconAmountText(tk2dTextMesh itemCounts, string itemAmount)
	{
		itemAmount = itemAmount.Equals("1") ? string.Empty : itemAmount;
		itemAmount = itemAmount.Equals("0") ? string.Empty : itemAmount;

		EventManager.Change_TextMesh(itemCounts, itemAmount);
	}

	/// <summary>
	/// Opens the details for a registered listing, choosing the popup by inventory kind as
	/// Touch_InventoryItem_DetailInfoButton does. For equipment, state "3" routes the gold button
	/// and other states route the blue button.
	/// </summary>
	public void Pop_RegisteredAuctionItem()
	{
		string	itemNumber 			= EventManager.Item_NumberCountDelete(int.Parse(SelecteRegisteredItemNumber)).ToString();
		string	itemKind				= TableData.select("item", itemNumber, "kind");
		
		string	inventoryKind 	= EventManager.Item_InventoryKind(itemKind);

		if(inventoryKind.Equals("종류없음")) 
		{
			return;
		}

		if(inventoryKind.Equals("일반아이템"))
		{
			PopItemNormal_Auction_Registered itemNormalInfoWindow = (PopItemNormal_Auction_Registered)GMPop.Get("PopItemNormal_Auction_Registered");
			
			if(itemNormalInfoWindow != null)
			{
				itemNormalInfoWindow.m_ItemNum = int.Parse(SelecteRegisteredItemNumber);
				itemNormalInfoWindow.ItemPrice = SelecteRegisteredItemPrice;
				itemNormalInfoWindow.AuctionNumber = SelecteRegisteredItemAuctionNumber;
				itemNormalInfoWindow.AuctionSituation = SelecteRegisteredItemSutiation;
				itemNormalInfoWindow.AuctionAmount = SelecteRegisteredItemAmount;
				gm.ShowPopUp("PopItemNormal_Auction_Registered");
			}
		}
		else if(inventoryKind.Equals("무기및방어구아이템"))
		{
			PopItem_WeaponAmor_Default itemWeaponAmorWindow = (PopItem_WeaponAmor_Default)GMPop.Get("PopItem_WeaponAmor_Default");

			itemWeaponAmorWindow.m_ItemNum = int.Parse(SelecteRegisteredItemNumber);
			itemWeaponAmorWindow.price = int.Parse(SelecteRegisteredItemPrice);
			itemWeaponAmorWindow.AuctionSituation = SelecteRegisteredItemSutiation;
			itemWeaponAmorWindow.State = "isAuctionRegistered";
		
			if(SelecteRegisteredItemSutiation.Equals("3"))
			{
				Set_RecoveryItem(itemWeaponAmorWindow.Button_Gold);
			}
			else
			{
				Set_RecoveryItem(itemWeaponAmorWindow.Button_Blue);
			}

			gm.ShowPopUp("PopItem_WeaponAmor_Default");
		}
	}

	/// <summary>
	/// Bag 2 shows its own pair of prices. Bag 3 can only be bought after bag 2 is unlocked,
	/// otherwise it returns without showing anything. The pay buttons call
	/// Request_Payment_Gold_BuyBag or Request_Payment_Crystal_BuyBag on this page by name.
	/// </summary>
	private void Set_PaymentWindow(tk2dButton sender)
	{
		Util.Log(sender.name);
		m_Current_BagSelectedSlot_Number = int.Parse(sender.name.Remove(2));
		Pop_PurchaseWindow		payCheck = (Pop_PurchaseWindow)GMPop.Get("Pop_PurchaseWindow");

		if( sender.name.Equals("02_BagIcon_Selected") && m_Sprite_BagIcon[1].spriteId == m_Sprite_BagIcon[1].GetSpriteIdByName("01_Inven_itembox_lock"))
		{
			payCheck.m_Text_GoldCost 	= TableData.select("pr", "2001", "value");
			payCheck.m_Text_CrystalCost = TableData.select("pr", "2002", "value");
		}
		else if( sender.name.Equals("03_BagIcon_Selected") && m_Sprite_BagIcon[2].spriteId == m_Sprite_BagIcon[2].GetSpriteIdByName("01_Inven_itembox_lock"))
		{
			if( m_Sprite_BagIcon[1].spriteId == m_Sprite_BagIcon[1].GetSpriteIdByName("01_Inven_itembox_lock"))
			{
				return;
			}

			payCheck.m_Text_GoldCost 	= TableData.select("pr", "2003", "value");
			payCheck.m_Text_CrystalCost = TableData.select("pr", "2004", "value");
		}
		payCheck.m_TargetObject = this.gameObject;
		payCheck.m_Text_WindowTitle = "扩充背包";
		payCheck.m_Text_Explan = "确定扩充背包?";
		payCheck.m_Button_Crystal.messageName = "Request_Payment_Crystal_BuyBag";
		payCheck.m_Button_Gold.messageName = "Request_Payment_Gold_BuyBag";
		payCheck.m_Paycheck_Explanation_Gold = "消耗金币\n扩充道具栏位";
		payCheck.m_Paycheck_Explanation_Cryatal = "消耗水晶\n扩充道具栏位";
		gm.ShowPopUp("Pop_PurchaseWindow");
	}


	public void	Set_ItemkindText()
	{
		EventManager.Change_TextMesh(m_Text_SetItemKind, m_itemKind);
	}
	
	/// <summary>
	/// The grade label is shortened by CutTextAndAddDot with a length of 3.
	/// </summary>
	public void	Set_ItemGradeText()
	{
		string gradeIndent = EventManager.CutTextAndAddDot(m_itemGrade, 3);
		EventManager.Change_TextMesh(m_Text_SetItemGrade, gradeIndent);
	}
	
	public void Set_ItemKindAll()
	{
		m_itemKind = "全体";
		EventManager.Change_TextMesh(m_Text_SetItemKind, m_itemKind);
	}
	
	public void Set_ItemGradeAll()
	{
		m_itemGrade = "全体";
		EventManager.Change_TextMesh(m_Text_SetItemGrade, m_itemGrade);
	}

	/// <summary>
	/// Fills the buy rows from a flat list of four strings per listing: auction number, item
	/// number, price and amount. Ten strings give two rows, and leftover strings are ignored. Names
	/// longer than 9 characters are cut to 7 with a dot, and an amount of 1 is shown blank. The
	/// four side lists keep the raw strings in row order for Touch_AuctionItem.
	/// </summary>
	public 	void	Set_AuctionItemList()
	{
		Initialization_AuctionItemList();
		
		m_ItemAuctionNumberList = new List<string>();
		m_ItemNumberList = new List<string>();
		m_ItemPriceTextList = new List<string>();
		m_ItemPriceAmountTextList = new List<string>();
		
		List<string> activeItemList = HeroData.select_list(m_HeroRequestAuctionListText);
		for(int index = 0; index < activeItemList.Count / 4; index++)
		{
			string itemFileName 	= TableData.select("item", activeItemList[(index * 4) + 1], "filename");
			string itemName			= TableData.select("item", activeItemList[(index * 4) + 1], "name");
			string itemGrade		= TableData.select("item", activeItemList[(index * 4) + 1], "grade");
			string itemPrice		= activeItemList[(index * 4) + 2];
			string itemAmount		= activeItemList[(index * 4) + 3];
			string convertedItemGrade = TableData.select("grade", itemGrade, "grade");
			string convertedItemAmount = itemAmount.Equals("1") ? string.Empty : itemAmount;
			string itemgradeIndetn = itemName.Length > 9 ?  EventManager.CutTextAndAddDot(itemName, 7) : itemName;
			
			m_ItemImageList[index].gameObject.SetActiveRecursively(true);
			EventManager.Change_2DTKIMG_ByName(m_ItemImageList[index].gameObject, itemFileName);
			EventManager.Change_TextMesh_Grade(m_ItemNameList[index], itemgradeIndetn, int.Parse(itemGrade));
			EventManager.Change_TextMesh_Grade(m_ItemGradeList[index], convertedItemGrade, int.Parse(itemGrade));
			EventManager.Change_TextMesh(m_ItemPriceList[index], int.Parse(itemPrice).ToString("###,###"));
			EventManager.Change_TextMesh(m_ItemAmountList[index], convertedItemAmount);
			EventManager.Change_Item_Level(m_Buy_Item_Level[index], itemGrade, itemName);
			m_ItemNumberList.Add(activeItemList[(index * 4) + 1]);
			m_ItemPriceTextList.Add(activeItemList[(index * 4) + 2]);
			m_ItemPriceAmountTextList.Add(activeItemList[(index * 4) + 3]);
			m_ItemAuctionNumberList.Add(activeItemList[(index * 4) + 0]);
		}
	}
	
	/// <summary>
	/// Hides all eight rows and blanks their text, so rows beyond the new list stay empty.
	/// </summary>
	private void Initialization_AuctionItemList()
	{
		for(int index = 0; index < AUCTIONITEMCOUNT; index++)
		{
			m_ItemImageList[index].gameObject.SetActiveRecursively(false);
			m_Buy_Item_Level[index].gameObject.SetActiveRecursively(false);
			EventManager.Change_TextMesh(m_ItemNameList[index], string.Empty);
			EventManager.Change_TextMesh(m_ItemGradeList[index], string.Empty);
			EventManager.Change_TextMesh(m_ItemPriceList[index], string.Empty);
			EventManager.Change_TextMesh(m_ItemAmountList[index], string.Empty);
		}
	}
	
	/// <summary>
	/// Shows "page &gt;&gt; total", reading the total with the key built by Set_RequestAuctionText.
	/// </summary>
	public	void	Set_AuctionPageNumber()
	{
		m_AuctionTotalPage		= int.Parse(HeroData.select(m_HeroRequestTotalPageNumberText));
		string pageText			= Util.StringBuild(m_AuctionNowPage.ToString()," >> ", m_AuctionTotalPage.ToString());
		EventManager.Change_TextMesh(m_Text_PageNumber, pageText );
	}

	/// <summary>
	/// Builds the two HeroData keys and the request string from one snapshot of the filters. Search
	/// text "red potion" becomes "red%potion". With page 3, kind "全体" and grade 2 the request
	/// becomes "ebbL-3--2-red%potion".
	/// </summary>
	public void Set_RequestAuctionText()
	{
		string itemName = m_ItemSearchName = m_Text_Input_ItemName.text.Trim().Replace(" ","%");
		
		ItemGradeTranslateNumber();
		ItemKindTranslateNumber();

		m_HeroRequestTotalPageNumberText	= Util.StringBuild("auction_list_total_page/", m_itemKind, "/", m_itemGradeNumber, "/", m_ItemSearchName);
		m_HeroRequestAuctionListText		= Util.StringBuild("auction_list/", m_itemKind, "/", m_itemGradeNumber, "/", m_ItemSearchName, "/", m_AuctionNowPage.ToString());
		m_RequestAuctionText				= Util.StringBuild("ebbL-", m_AuctionNowPage.ToString(), "-", m_itemKind, "-",m_itemGradeNumber,"-", itemName);
	}

	/// <summary>
	/// Clamps the page into 1..total; page 0 becomes 1 and page 15 with 12 pages becomes 12. When
	/// total is 0 the page ends up 0.
	/// </summary>
	private void CheckNowPage()
	{
		m_AuctionTotalPage		= int.Parse(HeroData.select(m_HeroRequestTotalPageNumberText));
		
		m_AuctionNowPage = (m_AuctionNowPage < 1) ? 1 : m_AuctionNowPage;
		m_AuctionNowPage = (m_AuctionNowPage > m_AuctionTotalPage) ? m_AuctionTotalPage : m_AuctionNowPage;
	}

	/// <summary>
	/// Turns the "全体" kind into an empty string, which the keys use as no kind filter.
	/// </summary>
	private void ItemKindTranslateNumber()
	{
		itemKind = itemKind.Equals("全体") ? string.Empty : itemKind;
	}

	/// <summary>
	/// Grade part of the request keys: empty for "全体", otherwise the grade number 1 to 8.
	/// </summary>
	public string m_itemGradeNumber;
	/// <summary>
	/// Finds the table grade among rows 1 to 8 whose text equals the chosen grade. When none match,
	/// m_itemGradeNumber keeps its previous value.
	/// </summary>
	private void ItemGradeTranslateNumber()
	{
		if(m_itemGrade.Equals("全体"))
		{
			m_itemGradeNumber = string.Empty;
			return;
		}
		
		for(int index = 0; index < 8; index++)
		{
			string gradeText = TableData.select("grade", index + 1, "grade");

			if(m_itemGrade.Equals(gradeText))
			{
				m_itemGradeNumber = (index + 1).ToString();
				return;
			}
		}
	}

	/// <summary>
	/// State "1" sends a cancel, while "3", "4" and "5" send a collect. Any other state leaves the
	/// button's message name unchanged.
	/// </summary>
	private void Set_RecoveryItem(tk2dButton button)
	{
		button.targetObject = this.gameObject;

		if(SelecteRegisteredItemSutiation.Equals("1"))
		{
			button.messageName = "Request_CancleEnrollment";
		}

		if(SelecteRegisteredItemSutiation.Equals("3"))
		{
			button.messageName = "Request_Recevery_RegisteredAuctionItem";
		}

		if(SelecteRegisteredItemSutiation.Equals("4") || SelecteRegisteredItemSutiation.Equals("5"))
		{
			button.messageName = "Request_Recevery_RegisteredAuctionItem";
		}
	}

	/// <summary>
	/// Rebuilds the request text first, so the buy response also returns the current page and
	/// UpdateAuctionBuy can redraw it.
	/// </summary>
	public void Request_TouchAuctionItem()
	{
		Set_RequestAuctionText();

		WWWForm form = Util.Post("do", "auction", "cmd", Util.StringBuild("buy:", AuctionNumber.ToString()), "request", Util.StringBuild("ebsL:inS:gold:", m_RequestAuctionText));
		gm.URL( form );
		severCommunication = SeverCommunication.Command_ItemBuy;
	}

	/// <summary>
	/// Asks for the page currently set in m_RequestAuctionText; the reply is handled as
	/// Request_MoveRightPage.
	/// </summary>
	private void Request_MoveRight()
	{
		WWWForm form = Util.Post("request", m_RequestAuctionText);
		gm.URL( form );
		severCommunication = SeverCommunication.Request_MoveRightPage;
	}

	/// <summary>
	/// Asks for the lowest price of the selected slot, using one-based bag and slot numbers.
	/// </summary>
	private void Request_SelectedAuctionItemLowCost()
	{
		WWWForm form = Util.Post("do", "auction", "cmd", Util.StringBuild("ebL:", m_Current_ActiveBagSlot_Number.ToString(), ":", m_Current_InventorySelectedSlot_Number.ToString()));
		gm.URL( form );
		severCommunication = SeverCommunication.Request_SelectedAuctionItemLowSellPrice;
	}

	/// <summary>
	/// Sends the price as 0 when the commission label still reads "0". The target hero chosen in
	/// the popup goes with the register command.
	/// </summary>
	private void Request_Enrollment_AuctionItem()
	{
		if(m_Text_AuctonSelectedItemCommition_Gold.text.Equals("0"))
		{
			m_AuctionItemPrice = 0;
		}

		PopAuctionTarget auctionTarget = GMPop.Get("PopAuctionTarget") as PopAuctionTarget;

		WWWForm form = Util.Post("do", "auction", "cmd", Util.StringBuild("register:", m_Current_ActiveBagSlot_Number.ToString(), ":", m_Current_InventorySelectedSlot_Number.ToString(), ":", m_AuctionItemPrice.ToString()), "request", "ebsL:inS:gold", "th", auctionTarget.TargetHero);
		gm.URL( form );
		severCommunication = SeverCommunication.Command_AuctionItemEnrollment;
	}

	/// <summary>
	/// Unlike the other senders, this one records its kind before the call.
	/// </summary>
	private void Request_DevisionItem_ToSever(string requestString, string severLanguage)
	{
		severCommunication = SeverCommunication.Command_DivisionItem;
		string request = requestString;

		WWWForm form = Util.Post("do", "inventory", "cmd", severLanguage, "request", request);
		gm.URL( form );
	}

	private void Request_Payment_Gold_BuyBag()
	{
		WWWForm form = Util.Post("do", "inventory", "cmd", "b,1", "request", "inS:gold");
		gm.URL( form );
		severCommunication = SeverCommunication.Command_BuyBag;
	}

	private void Request_Payment_Crystal_BuyBag()
	{
		WWWForm form = Util.Post("do", "inventory", "cmd", "b,2", "request", "inS:crystal");
		gm.URL( form );
		severCommunication = SeverCommunication.Command_BuyBag;
	}

	public void Request_Recevery_RegisteredAuctionItem()
	{
		WWWForm form = Util.Post("do", "auction", "cmd", Util.StringBuild("collect:", SelecteRegisteredItemAuctionNumber), "request", "ebsL:inS:gold");
		gm.URL( form );
		severCommunication = SeverCommunication.Command_Recovery_AuctionItem;
	}

	/// <summary>
	/// Shares the Command_Recovery_AuctionItem kind with collecting, so both replies rebuild the
	/// sell tab.
	/// </summary>
	public void Request_CancleEnrollment()
	{
		WWWForm form = Util.Post("do", "auction", "cmd", Util.StringBuild("cancel:", SelecteRegisteredItemAuctionNumber), "request", "ebsL:inS:gold");
		gm.URL( form );
		severCommunication = SeverCommunication.Command_Recovery_AuctionItem;
	}

	private void Request_BaseInformation()
	{
		WWWForm form = Util.Post("request", "ebsL");
		gm.URL( form );
		severCommunication = SeverCommunication.Request_BaseSellInformation;
	}

	/// <summary>
	/// Dispatches on the kind of the last request sent; only that one field is kept, so the most
	/// recent request decides how a reply is handled. Buy-side replies refresh the page list, and
	/// every sell-side reply except the low-price query rebuilds the whole sell tab.
	/// </summary>
	public override void success_Recv_Data()
	{
		switch(severCommunication)
		{
		case SeverCommunication.Request_MoveRightPage:
		{
			UpdateAuctionBuy();
			break;
		}
		case SeverCommunication.Command_ItemBuy:
		{
			gm.HidePopUp(true);
			UpdateAuctionBuy();
			break;
		}
		case SeverCommunication.Command_DivisionItem:
		{
			Set_ItemSellTab();
			break;
		}
		case SeverCommunication.Request_SelectedAuctionItemLowSellPrice:
		{
			Update_AuctionItemWIndow_Information();
			break;
		}
		case SeverCommunication.Command_AuctionItemEnrollment:
		{
			Set_ItemSellTab();
			break;
		}
		case SeverCommunication.Command_Recovery_AuctionItem:
		{
			Set_ItemSellTab();
			break;
		}
		case SeverCommunication.Command_BuyBag:
		{
			Set_ItemSellTab();
			gm.HidePopUp(true);
			break;
		}
		case SeverCommunication.Request_BaseSellInformation:
		{
			Set_BaseSellTab();
			break;
		}
		default:{break;}
		}
	}

	/// <summary>
	/// Passes the placeholder touch area to the scroller and camera, then destroys it and nulls the
	/// field, so only the first call has any effect.
	/// </summary>
	private void Init_Camera_Scroll()
	{
		if(Dumy_TouchArea != null)
		{
			mScroller.touchArea		= Dumy_TouchArea;
			mScroller.Delegate		= this;
			Camera_Control.viewArea	= Dumy_TouchArea;

			Object.Destroy(Dumy_TouchArea);
			Dumy_TouchArea = null;
		}
	}

	
	public int m_AuctionTotalPage;
	private int m_rightMovePageNumber;
	
	/// <summary>
	/// Parallel lists filled by Set_AuctionItemList in row order; index n belongs to row n+1.
	/// </summary>
	private List<string> m_ItemAuctionNumberList;
	private List<string> m_ItemNumberList;
	private List<string> m_ItemPriceTextList;
	private List<string> m_ItemPriceAmountTextList;
	private int m_AuctionNumber;

	/// <summary>
	/// Flat registered-listing data, five strings per listing, read by
	/// Create_Regisered_AuctionItems.
	/// </summary>
	private List<string>			m_RegistedAuctionItemList;

	private UILabel					m_Text_Input_ItemName;
	private tk2dTextMesh			m_Text_SetItemKind;
	private tk2dTextMesh			m_Text_SetItemGrade;
	private tk2dTextMesh			m_Text_PageNumber;
	
	private tk2dSprite[]			m_ItemImageList;
	private tk2dButton[]			m_ItemButtonList;
	private tk2dTextMesh[]			m_ItemGradeList;
	private tk2dTextMesh[]			m_ItemNameList;
	private tk2dTextMesh[]			m_ItemPriceList;
	private tk2dTextMesh[]			m_ItemAmountList;
	private tk2dSprite[]			m_Buy_Item_Level;
	
	private tk2dButton				m_ItemBuy_Button;
	private tk2dButton				m_ItemSell_Button;
	
	private GameObject				m_Auction_Buy;
	private GameObject				m_Auction_Sell;

	private Scroller				mScroller;
	private GameObject				Dumy_TouchArea;
	/// <summary>
	/// Height of the registered list: the listing count times 112.
	/// </summary>
	private float mScrollHeight;
	public CameraControl 	Camera_Control;
	
	private tk2dButton[]	m_Button_Inventory_Items;
	private tk2dSprite[]	m_Sprite_Inventory_Items;
	
	private tk2dButton[]	m_Item_Slots;
	private tk2dTextMesh[] 	m_ItemCounts;
	private tk2dSprite[] 	m_Item_Level;

	private tk2dButton[]	m_Button_BagIcon;
	private tk2dSprite[]	m_Sprite_BagIcon;
	private tk2dButton[]	m_Button_BagIconSelected;
	private tk2dTextMesh[]	m_Text_BagItemAmount;
	
	private tk2dButton       m_Button_AuctionSelectedItem;
	private tk2dSprite		 m_Sell_Item_Level;
	private tk2dTextMesh     m_Text_Enrollmented_Count;
	private tk2dTextMesh     m_Text_AuctonSelectedItemSell_Gold;
	private tk2dTextMesh     m_Text_AuctonSelectedItemLowPrice_Gold;
	private tk2dTextMesh     m_Text_AuctonSelectedItemCommition_Gold;
	private tk2dTextMesh     m_Text_AuctionBaseCommition_PerCount;
	private tk2dTextMesh     m_Text_AuctionDownCommition_PerCount;
	private tk2dTextMesh     m_Text_AuctionResultCommition_PerCount;
	private tk2dButton       m_Button_InputSellPrice;
	private GameObject       m_RegisteredItem_List;
	private GameObject		 m_NoRegisteredItem;

	/// <summary>
	/// True only after an item slot has been highlighted and before the shown bag is redrawn;
	/// registration needs it.
	/// </summary>
	private bool 				mIsSelectedItemToSale;
	
	/// <summary>
	/// Raw slot values of each bag; "0" marks an empty slot, and an empty list marks a locked bag.
	/// </summary>
	private List<string>		m_Bag01_ItemNumberList;
	private List<string>		m_Bag02_ItemNumberList;
	private List<string>		m_Bag03_ItemNumberList;
	
	private KeyboardControl		mKeyboardControl;
	private PopItemDivision 	popItemDivision;
	private PopAnnouncement_Small popAnnouncement_Small;
	private List<Registered_AuctionItem>	m_Registered_AuctionItemList;

	private GameObject			mRegButton;


	private string m_itemKind;
	private string m_itemGrade;

	


	/// <summary>
	/// Set by each Request_ method and read by success_Recv_Data.
	/// </summary>
	private SeverCommunication	severCommunication;
}
