/*
 * Shows a ten-slot exchange shop whose entries come from a hard-coded item-number list and a
 * parallel price list, paid for with achievement points. willAppear rebuilds the lists and fills
 * every slot, then works out the page count and repaints the current page through Reset_ItemList.
 * m_NowPage and m_ShopIndex decide which ten list entries the slots show. Touching a slot records
 * the selection and opens either a confirm pop-up for the "buff" entry or an item detail pop-up,
 * and both routes buy through Touch_ItemBuyButton. success_Recv_Data then either reports the
 * reward and requests achievement data again, or refreshes the score text.
 */
using System.Collections.Generic;
using UnityEngine;


public class PageExchangeItemList : PageManager
{
    #region Const
    /// <summary>
    /// Slots per page and the page stride; the large page moves also use it as the number of pages
    /// to jump, and item names are truncated to this length.
    /// </summary>
    private const int ITEMNUMBER				= 10;
    #endregion

    #region Parameter
    /// <summary>
    /// Slot arrays indexed 0 to ITEMNUMBER-1, sized and filled in Awake before any other method
    /// reads them.
    /// </summary>
    private tk2dButton[] m_ItemButtonImage;
    private tk2dTextMesh[] m_ItemTextGrade;
    private tk2dTextMesh[] m_ItemTextName;
    private tk2dTextMesh[] m_ItemTextPrice;
    private tk2dSprite[] m_ItemImageGrade;

    private tk2dTextMesh m_Text_PageNumber;
    private tk2dTextMesh m_Text_Score;

    /// <summary>
    /// Item numbers of the shop entries, in the same order as m_ShopItemPrice; the string "buff"
    /// marks the one entry that is not looked up in the item table.
    /// </summary>
    private List<string> m_ShopItemNumberList;
    private List<string> m_ShopItemPrice;

    private int currentShop_SlotNumber;
    private string currentShop_SlotItemNumber;
    private string currentShop_SlotInitializationItemNumber;
    
    private string m_ItemKind;
    private string m_ItemNum;

    private int m_SelectNum;

    private int m_TotalPage;
    /// <summary>
    /// One-based current page per shop, all five starting at 1; m_ShopIndex picks the entry the
    /// paging code reads and writes, and with its default of 0 that is the first.
    /// </summary>
    private int[] m_NowPage;

    int m_ShopIndex;
    /// <summary>
    /// Set after a purchase request so that the next server reply goes down the purchase-result
    /// branch of success_Recv_Data instead of the score refresh.
    /// </summary>
    bool isRefresh;
    #endregion
    		
	public PageExchangeItemList()
    {
    }

    private void Awake()
    {
        m_ItemButtonImage = new tk2dButton[ITEMNUMBER];
        m_ItemTextGrade = new tk2dTextMesh[ITEMNUMBER];
        m_ItemTextName = new tk2dTextMesh[ITEMNUMBER];
        m_ItemTextPrice = new tk2dTextMesh[ITEMNUMBER];
        m_ItemImageGrade = new tk2dSprite[ITEMNUMBER];
        m_NowPage = new int[] { 1, 1, 1, 1, 1 };

        m_Text_PageNumber = Util.FindComponent<tk2dTextMesh>(gameObject, "02_Text_PageNumber");
        m_Text_Score = Util.FindComponent<tk2dTextMesh>(gameObject, "07_Text_Score");

        for (int i = 0; i < ITEMNUMBER; i++)
        {
            // Child names are built from the slot index, so slot 3 looks for "03_Img_ItemIcon",
            // "03_Text_ItemGrade" and so on.
            m_ItemButtonImage[i] = FindComponent<tk2dButton>("0" + i + "_Img_ItemIcon");
            m_ItemTextGrade[i] = FindComponent<tk2dTextMesh>("0" + i + "_Text_ItemGrade");
            m_ItemTextName[i] = FindComponent<tk2dTextMesh>("0" + i + "_Text_ItemName");
            m_ItemTextPrice[i] = FindComponent<tk2dTextMesh>("0" + i + "_Text_ItemCost");            
            m_ItemImageGrade[i] = FindComponent<tk2dSprite>("0" + i + "_Buy_Item_Level");
            // Grade badges start hidden until a Display_ItemGradeImage call sets them.
            m_ItemImageGrade[i].gameObject.SetActiveRecursively(false);

            // All ten buttons share one handler, which works out the touched slot from the sender.
            m_ItemButtonImage[i].ButtonPressedEvent += Touch_ItemButton;
        }        
    }

	private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Order matters: Set_ItemList creates the lists that Set_PageNumber and Reset_ItemList then
    /// read.
    /// </summary>
    public override void willAppear()
    {
        Initialize_ItemGradeImage();
        Set_ItemList();
        Set_PageNumber();

        m_Text_Score.text = "成就积分:" + AchievementManager.select("sum_cpoint");
    }
			
	private void Initialize_ItemGradeImage()
    {
        for (int i = 0; i < ITEMNUMBER; i++)
        {
            m_ItemImageGrade[i].gameObject.SetActiveRecursively(false);
        }
    }
    
    private void Make_ShopItemList()
    {
        // Both lists must keep the same length and order, because a slot's price is read with the
        // same index as its item number.
        m_ShopItemNumberList = new List<string>() { "1093", "9039", "10039", "11039", "12039", "13039", "14039", "2050000", "2050200", "buff" };        
        m_ShopItemPrice = new List<string>() { "1000", "800", "800", "800", "800", "800", "800", "15", "10", "10" };                
    }

    /// <summary>
    /// Every Display_ helper receives the raw list string and, for anything other than "buff",
    /// converts it with Item_NumberCountDelete before looking it up in the table.
    /// </summary>
    private void Display_ItemImage(int slotNumber, string itemNumber)
    {
        tk2dBaseSprite itemButtonImage = m_ItemButtonImage[slotNumber].GetComponent<tk2dBaseSprite>();
        itemButtonImage.transform.gameObject.SetActiveRecursively(true);

        if (itemNumber.Equals("buff"))
        {
            itemButtonImage.spriteId = itemButtonImage.GetSpriteIdByName("89_God_bless");
        }
        else
        {
            itemNumber = EventManager.Item_NumberCountDelete(int.Parse(itemNumber)).ToString();
            itemButtonImage.spriteId = itemButtonImage.GetSpriteIdByName(TableData.select("item", itemNumber, "filename"));
        }
    }

    private void Display_ItemTextGrade(int number, string itemNumber)
    {
        if (itemNumber.Equals("buff"))
        {
            EventManager.Change_TextMesh_Grade(m_ItemTextGrade[number], "BUFF", 5);
        }
        else
        {
            itemNumber = EventManager.Item_NumberCountDelete(int.Parse(itemNumber)).ToString();
            string itemTextGradeNumber = TableData.select("item", itemNumber, "grade");
            string itemTextGradeText = TableData.select("grade", itemTextGradeNumber, "grade");
            EventManager.Change_TextMesh_Grade(m_ItemTextGrade[number], itemTextGradeText, int.Parse(itemTextGradeNumber));
        }
    }

    private void Display_ItemTextName(int number, string itemNumber)
    {
        if (itemNumber.Equals("buff"))
        {
            EventManager.Change_TextMesh_Grade(m_ItemTextName[number], "1日同盟BUFF", 5);
        }
        else
        {
            itemNumber = EventManager.Item_NumberCountDelete(int.Parse(itemNumber)).ToString();
            string tmpText = TableData.select("item", itemNumber, "name");
            string itemTextNameGradeNumber = TableData.select("item", itemNumber, "grade");            

            // ITEMNUMBER (10) is passed as the length limit for CutTextAndAddDot.
            tmpText = EventManager.CutTextAndAddDot(tmpText, ITEMNUMBER);            
            EventManager.Change_TextMesh_Grade(m_ItemTextName[number], tmpText, int.Parse(itemTextNameGradeNumber));
        }
    }

    private void Display_ItemPrice(int number, string itemNumber)
    {
        if (itemNumber.Equals("buff"))
        {
            // The buff price text comes from the literal 10, not from m_ShopItemPrice. The
            // "###,###" pattern adds group separators, so 10 prints as "10" and 1000 as "1,000".
            EventManager.Change_TextMesh_Grade(m_ItemTextPrice[number], string.Format("{0:###,###,###,###,###,###}", 10.0f), 1);
        }
        else
        {
            ulong currentGold = ulong.Parse(HeroData.select("gold", false));
            itemNumber = EventManager.Item_NumberCountDelete(int.Parse(itemNumber)).ToString();
            // The price is read by slot number without a page offset.
            double tmpNumber = double.Parse(m_ShopItemPrice[number]);

            EventManager.Change_TextMesh_Grade(m_ItemTextPrice[number], string.Format("{0:###,###,###,###,###,###}", tmpNumber), 1);
        }
    }

    private void Display_ItemGradeImage(string itemNumber, tk2dSprite ItemLevel)
    {
        if (itemNumber.Equals("buff"))
        {
            EventManager.Change_Item_Level(ItemLevel, TableData.select("item", "1", "grade"),
                TableData.select("item", "1", "filename"));
        }
        else
        {
            itemNumber = EventManager.Item_NumberCountDelete(int.Parse(itemNumber)).ToString();
            EventManager.Change_Item_Level(ItemLevel, TableData.select("item", itemNumber, "grade"),
                TableData.select("item", itemNumber, "filename"));
        }
    }

    private void Set_ItemList()
    {
        Make_ShopItemList();
        
        for (int i = 0; i < m_ShopItemNumberList.Count; i++)
        {
            Display_ItemImage(i, m_ShopItemNumberList[i]);
            Display_ItemTextGrade(i, m_ShopItemNumberList[i]);
            Display_ItemTextName(i, m_ShopItemNumberList[i]);
            Display_ItemPrice(i, m_ShopItemNumberList[i]);
            Display_ItemGradeImage(m_ShopItemNumberList[i], m_ItemImageGrade[i]);
        }     
    }

    /// <summary>
    /// Maps the current page to a window of list indexes and fills slots in order. Page 1 covers
    /// indexes 0 to 9 and page 2 covers 10 to 19. With the ten entries here, every index on page 2
    /// is past the end, so each slot i % 10 is hidden.
    /// </summary>
    private void Reset_ItemList()
    {
        int tmpNowPage = m_NowPage[m_ShopIndex] * ITEMNUMBER;
        int slotNumber = 0;

        // Every slot is shown first, so slots hidden on an earlier page come back before they are
        // refilled.
        Initailize_ItemList();

        for (int i = tmpNowPage - ITEMNUMBER; i < tmpNowPage; i++)
        {
            if (i > m_ShopItemNumberList.Count - 1)
            {
                m_ItemButtonImage[i % ITEMNUMBER].gameObject.SetActiveRecursively(false);
                m_ItemTextGrade[i % ITEMNUMBER].gameObject.SetActiveRecursively(false);
                m_ItemTextName[i % ITEMNUMBER].gameObject.SetActiveRecursively(false);
                m_ItemTextPrice[i % ITEMNUMBER].gameObject.SetActiveRecursively(false);
                m_ItemImageGrade[i % ITEMNUMBER].gameObject.SetActiveRecursively(false);
            }
            else
            {
                Display_ItemImage(slotNumber, m_ShopItemNumberList[i]);
                Display_ItemTextGrade(slotNumber, m_ShopItemNumberList[i]);
                Display_ItemTextName(slotNumber, m_ShopItemNumberList[i]);
                Display_ItemPrice(slotNumber, m_ShopItemNumberList[i]);
                Display_ItemGradeImage(m_ShopItemNumberList[i], m_ItemImageGrade[slotNumber]);
                // slotNumber counts only filled slots, starting at 0 on every page.
                ++slotNumber;
            }
        }
    }

    private void Initailize_ItemList()
    {
        for (int i = 0; i < ITEMNUMBER; i++)
        {
            m_ItemButtonImage[i].gameObject.SetActiveRecursively(true);
            m_ItemTextGrade[i].gameObject.SetActiveRecursively(true);
            m_ItemTextName[i].gameObject.SetActiveRecursively(true);
            m_ItemTextPrice[i].gameObject.SetActiveRecursively(true);
            m_ItemImageGrade[i].gameObject.SetActiveRecursively(true);
        }
    }

    private void Touch_ItemButton(tk2dButton sender)
    {
        int slotNumber = EventManager.Extraction_ObjectNumber<tk2dButton>(sender, 2);

        Extraction_TouchedSlotItemInfomation(slotNumber);
        Touch_DetailInfoButton();
    }

    private void Extraction_TouchedSlotItemInfomation(int slotNumber)
    {        
        m_SelectNum = slotNumber;

        // The slot is turned back into a list index with the page offset, e.g. slot 3 on page 2
        // gives index 13.
        m_ItemNum = m_ShopItemNumberList[slotNumber + ((m_NowPage[m_ShopIndex] - 1) * ITEMNUMBER)];
        m_ItemKind = TableData.select("item", m_ItemNum, "kind");
    }
    

	private void Touch_DetailInfoButton() 
	{
        SoundManager.SoundPlay_ByName("button_Touch");

        // Slot 9 is where the "buff" entry sits on page 1; the test checks the slot position, not
        // the item number.
        if (m_SelectNum == 9)
        {
            PopNormal.IsAlignementLeft = true;
            PopNormal pn = (PopNormal)GMPop.Get("PopNormal");
            pn.title = "确认支付";

            string msg = " 1日同盟BUFF套餐\n\n" + "消耗积分\n" + "正在购买商品.";
            pn.content = Util.StringBuild(
                msg
            );

            // Buying is offered only when the price is at most the current achievement point sum.
            // Otherwise the confirm action is the empty touch_null and the button is gray.
            if (int.Parse(m_ShopItemPrice[m_SelectNum]) <= int.Parse(AchievementManager.select("sum_cpoint")))
            {
                pn.confirm_delegate = Touch_ItemBuyButton;
                pn.SetGreenButton();
            }
            else
            {
                pn.confirm_delegate = touch_null;
                pn.SetGrayButton();
            }

            gm.ShowPopUp("PopNormal", false);
        }
        else
        {
            string currentShopKind = EventManager.Item_InventoryKind(m_ItemKind);

            PopItem_WeaponAmor_Default itemPopUpScript = (PopItem_WeaponAmor_Default)GMPop.Get("PopItem_WeaponAmor_Default");

            itemPopUpScript.isExchange = true;
            itemPopUpScript.m_ItemNum = int.Parse(m_ItemNum);
            itemPopUpScript.price = int.Parse(m_ShopItemPrice[m_SelectNum]);
            itemPopUpScript.State = "isItemBuy";
            currentShop_SlotItemNumber = m_ItemNum;

            // The blue button reaches Touch_ItemBuyButton by Unity message name, so renaming that
            // method would silently break it.
            Set_IetmBuyButton(itemPopUpScript.Button_Blue);

            gm.ShowPopUp("PopItem_WeaponAmor_Default", false);
        }
    }

    void touch_null()
    {

    }

    private void Set_IetmBuyButton(tk2dButton buyButton)
    {
        buyButton.targetObject = this.gameObject;
        buyButton.messageName = "Touch_ItemBuyButton";
    }

    private void Touch_ItemBuyButton()
    {
        gm.HidePopUp();

        // achievement_id is the slot index plus one, so slot 0 sends "1" and slot 9 sends "10";
        // the page number is not included.
        WWWForm form = Util.Post(new string[]{	"do", "achievement_reward",
                            "achievement_type", "2",
                            "achievement_id", (m_SelectNum+1).ToString(),
						    "request", "inS"							   	 	
						   });

        gm.URL(form, "/index.php");
        // Set after the request is sent, so the reply handler treats the next response as the
        // purchase result.
        isRefresh = true;
    }

    private void Set_PageNumber()
    {
        Set_TotalPage();
        // Set_TotalPage must run first, and Reset_ItemList repaints the slots for the current page
        // before the label is written.
        Reset_ItemList();

        string pageNumberText = Util.StringBuild(
                m_NowPage[m_ShopIndex].ToString(),
                " >> ",
                m_TotalPage.ToString()
                );
        EventManager.Change_TextMesh(m_Text_PageNumber, pageNumberText);
    }

    private int Set_TotalPage()
    {
        // Ceiling division: 10 entries give 1 page, and 11 give 2.
        m_TotalPage = m_ShopItemNumberList.Count / ITEMNUMBER;

        if (m_ShopItemNumberList.Count % ITEMNUMBER > 0)
        {
            ++m_TotalPage;
        }

        return m_TotalPage;
    }

    private void Touch_LeftMove()
    {
        // Single steps stop at page 1 and at m_TotalPage.
        if (m_NowPage[m_ShopIndex] == 1)
            return;

        --m_NowPage[m_ShopIndex];
        Set_PageNumber();
        Reset_ItemList();
    }

    private void Touch_LeftLargeMove()
    {
        // Jumps ITEMNUMBER pages, clamped to page 1, e.g. page 12 goes to 2 and page 5 goes to 1.
        if (m_NowPage[m_ShopIndex] - ITEMNUMBER < 1)
        {
            m_NowPage[m_ShopIndex] = 1;
        }
        else
        {
            m_NowPage[m_ShopIndex] -= ITEMNUMBER;
        }

        Set_PageNumber();
        Reset_ItemList();
    }

    private void Touch_RightMove()
    {
        if (m_NowPage[m_ShopIndex] == m_TotalPage)
            return;

        ++m_NowPage[m_ShopIndex];
        Set_PageNumber();
        Reset_ItemList();
    }

    private void Touch_RightLargeMove()
    {
        // Jumps forward ITEMNUMBER pages, clamped to the last page.
        if (m_NowPage[m_ShopIndex] + ITEMNUMBER > m_TotalPage)
        {
            m_NowPage[m_ShopIndex] = m_TotalPage;
        }
        else
        {
            m_NowPage[m_ShopIndex] += ITEMNUMBER;
        }
        Set_PageNumber();
        Reset_ItemList();
    }

    public override void success_Recv_Data()
    {        
        // After a purchase, shows the server's reward_msg and asks for all achievement data again.
        // Clearing the flag means that reply takes the else branch and updates the score text.
        if (isRefresh)
        {
            string reward_state = AchievementManager.select("reward_state");
            string reward_msg = AchievementManager.select("reward_msg");

            gm.ShowAlert(reward_msg);

            WWWForm form = Util.Post(new string[]{"do", "achievement",
						    "type", "all"
						   });
            gm.URL(form, URLRequest.PHP_ACHIEVEMENT);
            isRefresh = false;
        }
        else
        {
            m_Text_Score.text = "成就积分:" + AchievementManager.select("sum_cpoint");
        }
        
    }
}
