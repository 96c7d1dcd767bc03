/*
 * Drives the buy tab of the auction: it shows up to eight listings per page, filtered by item
 * kind, grade and a search name, and opens a purchase popup when a listing is tapped. StartClass
 * and UpdateClass run Set_RequestAuctionText first, because it builds the HeroData keys that
 * Set_AuctionItemList and Set_AuctionPageNumber read, plus the request string kept on the
 * PageAuction base. Set_AuctionItemList also fills four per-slot lists that Touch_AuctionItem
 * later reads back by slot index.
 */
using System;
using System.Net.Json;
using UnityEngine;

public class Auction_Buy : PageAuction
{
	/// <summary>
	/// Number of listing slots shown per page.
	/// </summary>
	private const int AUCTIONITEMCOUNT = 8;

	/// <summary>
	/// Selected kind filter; once Set_RequestAuctionText has run, a "전체" value here has been
	/// replaced by an empty string.
	/// </summary>
	private string m_itemKind;

	/// <summary>
	/// Selected grade filter as display text; ItemGradeTranslateNumber maps it to m_itemGradeNumber
	/// for the request strings.
	/// </summary>
	private string m_itemGrade;

	private tk2dTextMesh m_Text_Input_ItemName;

	private tk2dTextMesh m_Text_SetItemKind;

	private tk2dTextMesh m_Text_SetItemGrade;

	private tk2dTextMesh m_Text_PageNumber;

	private tk2dSprite[] m_ItemImageList;

	private tk2dButton[] m_ItemButtonList;

	private tk2dTextMesh[] m_ItemGradeList;

	private tk2dTextMesh[] m_ItemNameList;

	private tk2dTextMesh[] m_ItemPriceList;

	private tk2dTextMesh[] m_ItemAmountList;

	private int m_rightMovePageNumber;

	/// <summary>
	/// Per-slot values from the last Set_AuctionItemList call, kept in slot order across these four
	/// lists and read back by Touch_AuctionItem at index slot - 1.
	/// </summary>
	private System.Collections.Generic.List<string> m_ItemAuctionNumberList;

	private System.Collections.Generic.List<string> m_ItemNumberList;

	private System.Collections.Generic.List<string> m_ItemPriceTextList;

	private System.Collections.Generic.List<string> m_ItemPriceAmountTextList;

	/// <summary>
	/// HeroData key for the total page count under the current filter, shaped
	/// "auction_list_total_page/&lt;kind&gt;/&lt;grade&gt;/&lt;name&gt;".
	/// </summary>
	private string m_HeroRequestTotalPageNumberText = string.Empty;

	/// <summary>
	/// HeroData key for the current page's listings: the same filter segments followed by the page
	/// number.
	/// </summary>
	private string m_HeroRequestAuctionListText = string.Empty;

	public string itemKind
	{
		get
		{
			return this.m_itemKind;
		}
		set
		{
			this.m_itemKind = value;
		}
	}

	public string itemGrade
	{
		get
		{
			return this.m_itemGrade;
		}
		set
		{
			this.m_itemGrade = value;
		}
	}

	private void Awake()
	{
		this.m_Text_Input_ItemName = base.FindComponent<tk2dTextMesh>("Text_Input_ItemName");
		this.m_Text_SetItemKind = base.FindComponent<tk2dTextMesh>("04_Text_SetItemKind");
		this.m_Text_SetItemGrade = base.FindComponent<tk2dTextMesh>("04_Text_SetItemGrade");
		this.m_Text_PageNumber = base.FindComponent<tk2dTextMesh>("02_Text_PageNumber");
		this.m_ItemImageList = new tk2dSprite[8];
		this.m_ItemButtonList = new tk2dButton[8];
		this.m_ItemGradeList = new tk2dTextMesh[8];
		this.m_ItemNameList = new tk2dTextMesh[8];
		this.m_ItemPriceList = new tk2dTextMesh[8];
		this.m_ItemAmountList = new tk2dTextMesh[8];
		for (int i = 0; i < 8; i++)
		{
			// Child objects carry a two-digit slot prefix, so i = 0 looks up "01_Img_ItemIcon".
			// The sprite and the button both come from that same object, and Touch_AuctionItem
			// reads the slot back from the prefix.
			this.m_ItemImageList[i] = base.FindComponent<tk2dSprite>((i + 1).ToString("00") + "_Img_ItemIcon");
			this.m_ItemButtonList[i] = base.FindComponent<tk2dButton>((i + 1).ToString("00") + "_Img_ItemIcon");
			this.m_ItemGradeList[i] = base.FindComponent<tk2dTextMesh>((i + 1).ToString("00") + "_Text_ItemGrade");
			this.m_ItemNameList[i] = base.FindComponent<tk2dTextMesh>((i + 1).ToString("00") + "_Text_ItemName");
			this.m_ItemPriceList[i] = base.FindComponent<tk2dTextMesh>((i + 1).ToString("00") + "_Text_ItemCost");
			this.m_ItemAmountList[i] = base.FindComponent<tk2dTextMesh>((i + 1).ToString("00") + "_Text_ItemCount");
			this.m_ItemButtonList[i].ButtonPressedEvent += new tk2dButton.ButtonHandlerDelegate(this.Touch_AuctionItem);
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnGUI()
	{
	}

	private void Touch_AuctionItem(tk2dButton sender)
	{
		// The first two characters of the button name give the slot. For example,
		// "03_Img_ItemIcon" gives 3, which is index 2 in the per-slot lists.
		int slotNumber = int.Parse(sender.name.Remove(2));
		int itemNumber = int.Parse(this.m_ItemNumberList[slotNumber - 1]);
		string inventoryKind = TableData.select("item", itemNumber, "kind");
		string itemPrice = this.m_ItemPriceTextList[slotNumber - 1];
		int itemAmount = int.Parse(this.m_ItemPriceAmountTextList[slotNumber - 1]);
		int auctionNumber = int.Parse(this.m_ItemAuctionNumberList[slotNumber - 1]);
		// The kind is normalized by EventManager.Item_InventoryKind. Any kind other than "일반아이템"
		// opens the single-count popup with the price parsed to ulong; that kind opens the potion
		// popup with the price kept as text.
		inventoryKind = EventManager.Item_InventoryKind(inventoryKind);
		// Stored on the PageAuction base before either popup opens.
		base.AuctionNumber = auctionNumber;
		if (!inventoryKind.Equals("일반아이템"))
		{
			PopItemBuy_ItemCountOne popItemBuy_ItemCountOne = (PopItemBuy_ItemCountOne)GMPop.Get("PopItemBuy_ItemCountOne");
			popItemBuy_ItemCountOne.m_ItemNum = itemNumber;
			popItemBuy_ItemCountOne.m_ItemPrice = ulong.Parse(itemPrice);
			popItemBuy_ItemCountOne.m_Item_Amount = itemAmount;
			this.Set_IetmBuyButton(popItemBuy_ItemCountOne.m_Button_ItemBuy);
			this.gm.ShowPopUp("PopItemBuy_ItemCountOne", false, null);
		}
		else
		{
			PopItemBuy_ItemPotion popItemBuy_ItemPotion = (PopItemBuy_ItemPotion)GMPop.Get("PopItemBuy_ItemPotion");
			popItemBuy_ItemPotion.ItemNum = itemNumber;
			popItemBuy_ItemPotion.ItemBuyPrice = itemPrice;
			popItemBuy_ItemPotion.Item_Amount = itemAmount;
			this.Set_IetmBuyButton(popItemBuy_ItemPotion.Button_ItemBuy);
			this.gm.ShowPopUp("PopItemBuy_ItemPotion", false, null);
		}
	}

	private void Set_IetmBuyButton(tk2dButton buyButton)
	{
		// Points the popup's buy button at this object, so pressing it sends the
		// "Request_TouchAuctionItem" message here.
		buyButton.targetObject = base.gameObject;
		buyButton.messageName = "Request_TouchAuctionItem";
	}

	private void Touch_SearchItemNameTab()
	{
		// Only locks all buttons through the game manager; nothing in this class unlocks them.
		this.gm.isLockAllButtons = true;
	}

	private void Touch_SelectCategoryButton()
	{
		Pop_Auction_ItemKind pop_Auction_ItemKind = (Pop_Auction_ItemKind)GMPop.Get("Pop_Auction_ItemKind");
		this.gm.ShowPopUp("Pop_Auction_ItemKind", false, null);
	}

	private void Touch_SelectItemGradeButton()
	{
		Pop_Auction_ItemGrade pop_Auction_ItemGrade = (Pop_Auction_ItemGrade)GMPop.Get("Pop_Auction_ItemGrade");
		this.gm.ShowPopUp("Pop_Auction_ItemGrade", false, null);
	}

	public void StartClass()
	{
		// Resets to page 1, sets both filters to "전체" and clears the search. It then builds the
		// request keys before the list and the page label, since both read HeroData through those
		// keys.
		base.m_AuctionNowPage = 1;
		this.Set_ItemKindAll();
		this.Set_ItemGradeAll();
		this.Clear_SearchBar();
		this.Set_RequestAuctionText();
		this.Set_AuctionItemList();
		this.Set_AuctionPageNumber();
	}

	public void UpdateClass()
	{
		// The page is clamped before the keys are rebuilt, so the total it checks comes from the
		// key built by the previous Set_RequestAuctionText call.
		this.CheckNowPage();
		this.Set_RequestAuctionText();
		this.Set_AuctionItemList();
		this.Set_AuctionPageNumber();
	}

	private void Clear_SearchBar()
	{
		base.m_ItemSearchName = string.Empty;
		EventManager.Change_TextMesh(this.m_Text_Input_ItemName, base.m_ItemSearchName);
	}

	public void Set_ItemkindText()
	{
		EventManager.Change_TextMesh(this.m_Text_SetItemKind, this.itemKind);
	}

	public void Set_ItemGradeText()
	{
		// The grade text is shortened with CutTextAndAddDot at length 3 before it is shown.
		string str = EventManager.CutTextAndAddDot(this.itemGrade, 3);
		EventManager.Change_TextMesh(this.m_Text_SetItemGrade, str);
	}

	public void Set_ItemKindAll()
	{
		this.m_itemKind = "전체";
		EventManager.Change_TextMesh(this.m_Text_SetItemKind, this.m_itemKind);
	}

	public void Set_ItemGradeAll()
	{
		this.m_itemGrade = "전체";
		EventManager.Change_TextMesh(this.m_Text_SetItemGrade, this.m_itemGrade);
	}

	public void Set_AuctionItemList()
	{
		// Every slot is hidden and blanked first, so slots past the returned listing count stay
		// empty.
		this.Initialization_AuctionItemList();
		this.m_ItemAuctionNumberList = new System.Collections.Generic.List<string>();
		this.m_ItemNumberList = new System.Collections.Generic.List<string>();
		this.m_ItemPriceTextList = new System.Collections.Generic.List<string>();
		this.m_ItemPriceAmountTextList = new System.Collections.Generic.List<string>();
		// Flat list holding four strings per listing: auction number, item number, price and
		// amount. Count / 4 drops any trailing partial group.
		System.Collections.Generic.List<string> list = HeroData.select_list(this.m_HeroRequestAuctionListText, false);
		for (int i = 0; i < list.Count / 4; i++)
		{
			string directory = TableData.select("item", list[i * 4 + 1], "filename");
			string itemName = TableData.select("item", list[i * 4 + 1], "name");
			string gradeNumber = TableData.select("item", list[i * 4 + 1], "grade");
			string priceText = list[i * 4 + 2];
			string amountText = list[i * 4 + 3];
			string gradeText = TableData.select("grade", gradeNumber, "grade");
			// An amount of "1" is shown blank. Names longer than 9 characters are cut to 7 with
			// CutTextAndAddDot.
			string amountDisplay = amountText.Equals("1") ? string.Empty : amountText;
			string displayName = (itemName.Length <= 9) ? itemName : EventManager.CutTextAndAddDot(itemName, 7);
			this.m_ItemImageList[i].gameObject.SetActiveRecursively(true);
			EventManager.Change_2DTKIMG_ByName(this.m_ItemImageList[i].gameObject, directory);
			EventManager.Change_TextMesh(this.m_ItemNameList[i], displayName);
			EventManager.Change_TextMesh_Grade(this.m_ItemGradeList[i], gradeText, int.Parse(gradeNumber));
			// "###,###" groups thousands, so 1234567 shows as "1,234,567", while 0 shows as an
			// empty string.
			EventManager.Change_TextMesh(this.m_ItemPriceList[i], int.Parse(priceText).ToString("###,###"));
			EventManager.Change_TextMesh(this.m_ItemAmountList[i], amountDisplay);
			// Added in slot order, so list index i matches slot i + 1.
			this.m_ItemNumberList.Add(list[i * 4 + 1]);
			this.m_ItemPriceTextList.Add(list[i * 4 + 2]);
			this.m_ItemPriceAmountTextList.Add(list[i * 4 + 3]);
			this.m_ItemAuctionNumberList.Add(list[i * 4]);
		}
	}

	private void Initialization_AuctionItemList()
	{
		for (int i = 0; i < 8; i++)
		{
			this.m_ItemImageList[i].gameObject.SetActiveRecursively(false);
			EventManager.Change_TextMesh(this.m_ItemNameList[i], string.Empty);
			EventManager.Change_TextMesh(this.m_ItemGradeList[i], string.Empty);
			EventManager.Change_TextMesh(this.m_ItemPriceList[i], string.Empty);
			EventManager.Change_TextMesh(this.m_ItemAmountList[i], string.Empty);
		}
	}

	public void Set_AuctionPageNumber()
	{
		base.m_AuctionTotalPage = int.Parse(HeroData.select(this.m_HeroRequestTotalPageNumberText, false));
		// The label reads "current >> total", for example "2 >> 5".
		string textValue = string.Concat(new string[]
		{
			base.m_AuctionNowPage.ToString(),
			" >> ",
			base.m_AuctionTotalPage.ToString()
		});
		EventManager.Change_TextMesh(this.m_Text_PageNumber, textValue);
	}

	public void Set_RequestAuctionText()
	{
		// Spaces become "%" only in the base request string; both HeroData keys use
		// m_ItemSearchName as entered.
		string searchText = base.m_ItemSearchName.Trim().Replace(" ", "%");
		// Both translations must run before the strings are built: the grade one sets
		// m_itemGradeNumber, and the kind one overwrites m_itemKind. All three strings use both
		// values.
		this.ItemGradeTranslateNumber();
		this.ItemKindTranslateNumber();
		this.m_HeroRequestTotalPageNumberText = string.Concat(new string[]
		{
			"auction_list_total_page/",
			this.m_itemKind,
			"/",
			this.m_itemGradeNumber,
			"/",
			base.m_ItemSearchName
		});
		this.m_HeroRequestAuctionListText = string.Concat(new string[]
		{
			"auction_list/",
			this.m_itemKind,
			"/",
			this.m_itemGradeNumber,
			"/",
			base.m_ItemSearchName,
			"/",
			base.m_AuctionNowPage.ToString()
		});
		// Base request string, shaped "ebbL-<page>-<kind>-<grade number>-<search>".
		base.m_RequestAuctionText = string.Concat(new string[]
		{
			"ebbL-",
			base.m_AuctionNowPage.ToString(),
			"-",
			this.m_itemKind,
			"-",
			this.m_itemGradeNumber,
			"-",
			searchText
		});
	}

	private void CheckNowPage()
	{
		base.m_AuctionTotalPage = int.Parse(HeroData.select(this.m_HeroRequestTotalPageNumberText, false));
		// Clamps the page to 1..total. Page 5 with a total of 3 becomes 3. A total of 0 ends at
		// page 0, because the upper clamp runs last.
		base.m_AuctionNowPage = ((base.m_AuctionNowPage >= 1) ? base.m_AuctionNowPage : 1);
		base.m_AuctionNowPage = ((base.m_AuctionNowPage <= base.m_AuctionTotalPage) ? base.m_AuctionNowPage : base.m_AuctionTotalPage);
	}

	private void ItemKindTranslateNumber()
	{
		// Changes the field itself, so the "전체" value is gone until Set_ItemKindAll runs again,
		// while the kind label still shows it.
		this.itemKind = (this.itemKind.Equals("전체") ? string.Empty : this.itemKind);
	}

	private void ItemGradeTranslateNumber()
	{
		if (this.m_itemGrade.Equals("전체"))
		{
			this.m_itemGradeNumber = string.Empty;
			return;
		}
		// Compares the grade text against grade ids 1 to 8 and keeps the first match as a string;
		// if none matches, m_itemGradeNumber keeps its previous value.
		for (int i = 0; i < 8; i++)
		{
			string b = TableData.select("grade", i + 1, "grade");
			if (this.m_itemGrade.Equals(b))
			{
				this.m_itemGradeNumber = (i + 1).ToString();
				return;
			}
		}
	}
}
