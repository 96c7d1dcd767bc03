/*
 * Shows one page of ten shop items for the shop chosen in the static selected_Shop, and opens a
 * detail popup when a slot is touched. Awake caches each slot's icon, grade, name, price and
 * grade-sprite widgets and hooks every icon button to one handler. willAppear builds that shop's
 * hard-coded list of item numbers, or reuses the cached one, then draws the current page by
 * looking each number up in the item and grade tables. The current page is stored per shop in
 * m_NowPage, so the paging handlers only change that counter and redraw. The touch handler turns
 * slot plus page back into a list index, so willAppear must run before any paging or touch
 * handler.
 */
using UnityEngine;
using System.Collections.Generic;


public class PageItemList : PageManager
{
    /// <summary>
    /// Slots per page. It sizes every per-slot array, sets the page stride in the paging
    /// arithmetic, and is also passed as the length argument when names are shortened.
    /// </summary>
    private const int ITEMNUMBER = 10;
    /// <summary>
    /// The five arrays below run in parallel: index i in each belongs to the same on-screen slot i,
    /// from 0 to 9.
    /// </summary>
    private tk2dButton[]   m_ItemButtonImage;
    private tk2dTextMesh[] m_ItemTextGrade;
    private tk2dTextMesh[] m_ItemTextName;
    private tk2dTextMesh[] m_ItemTextPrice;
    private tk2dSprite[]   m_ItemImageGrade;

    /// <summary>
    /// Shows the page indicator, formatted as current page, " &gt;&gt; ", total pages.
    /// </summary>
    private tk2dTextMesh m_Text_PageNumber;

    /// <summary>
    /// Shop kinds. The enum order is not the storage order: Make_ShopItemList maps WeaponShop to 0,
    /// ArmorShop to 1, EtcShop to 2, RandomWeaponShop to 3 and RandomArmorShop to 4.
    /// </summary>
    public enum Selected_Shop
    {
        /// <summary>
        /// No case in Make_ShopItemList handles None, so m_ShopIndex keeps whatever value it last
        /// had.
        /// </summary>
        None = 0,
        WeaponShop,
        RandomWeaponShop,
        ArmorShop,
        RandomArmorShop,
        EtcShop,
        /// <summary>
        /// Counts the entries before it, giving 6, which sizes m_ItemList; only indices 0 to 4 are
        /// ever filled.
        /// </summary>
        MaxShop,
    }
    /// <summary>
    /// Static and shared by every instance. Other code must set it before the page appears, because
    /// Make_ShopItemList reads it on every willAppear.
    /// </summary>
    public static Selected_Shop selected_Shop;

    /// <summary>
    /// Points to the m_ItemList entry for the current shop and is reassigned on every
    /// Make_ShopItemList call. All drawing, paging and touch lookups index into it.
    /// </summary>
    private List<string> m_ShopItemNumberList;
    /// <summary>
    /// Per-shop cache indexed by m_ShopIndex. Each entry stays null until that shop is first shown,
    /// then is built once and kept for the life of this component.
    /// </summary>
    private List<string>[] m_ItemList = new List<string>[(int)Selected_Shop.MaxShop]; 

    private int currentShop_SlotNumber;
    private string currentShop_SlotItemNumber;
    private string currentShop_SlotInitializationItemNumber;

    private string m_ItemKind;
    private string m_ItemNum;

    /// <summary>
    /// Ceiling of list count divided by ITEMNUMBER for the current shop. Set_TotalPage recomputes
    /// it whenever the page indicator is redrawn.
    /// </summary>
    private int m_TotalPage;
    /// <summary>
    /// One-based current page for each shop index, so switching shops and coming back restores that
    /// shop's page.
    /// </summary>
    private int[] m_NowPage;
    /// <summary>
    /// Which m_ItemList and m_NowPage entry is active. Only Make_ShopItemList sets it.
    /// </summary>
    int m_ShopIndex;

    /// <summary>
    /// Slot widgets are looked up here once. Every later method assumes all five arrays are fully
    /// filled, so a missing child object would surface as a null reference on first use.
    /// </summary>
    void Awake()
    {
        m_ItemButtonImage = new tk2dButton[ITEMNUMBER];
        m_ItemTextGrade = new tk2dTextMesh[ITEMNUMBER];
        m_ItemTextName = new tk2dTextMesh[ITEMNUMBER];
        m_ItemTextPrice = new tk2dTextMesh[ITEMNUMBER];
        m_ItemImageGrade = new tk2dSprite[ITEMNUMBER];

        // Five entries, one per shop index 0 to 4, each starting on page 1.
        m_NowPage = new int[] { 1, 1, 1, 1, 1 };

        m_Text_PageNumber = Util.FindComponent<tk2dTextMesh>(gameObject, "02_Text_PageNumber", false);

        //-------------------------------------------------

        for(int i = 0 ; i < ITEMNUMBER ; i++)
        {
            // Each slot's object name is built from the parts "0", the slot index and a suffix
            // passed to Util.SB, so slot 3 looks for its own "03" set of children.
            m_ItemButtonImage[i] = FindComponent<tk2dButton>(Util.SB(new string[]{"0",i.ToString(),"_Img_ItemIcon"}));
            m_ItemTextGrade[i] = FindComponent<tk2dTextMesh>(Util.SB(new string[]{"0",i.ToString(),"_Text_ItemGrade"}));
            m_ItemTextName[i] = FindComponent<tk2dTextMesh>(Util.SB(new string[]{"0",i.ToString(),"_Text_ItemName"}));
            m_ItemTextPrice[i] = FindComponent<tk2dTextMesh>(Util.SB(new string[]{"0",i.ToString(),"_Text_ItemCost"}));
            m_ItemImageGrade[i] = FindComponent<tk2dSprite>(Util.SB(new string[]{"0",i.ToString(),"_Buy_Item_Level"}));

            // Grade sprites start hidden. Initailize_ItemList switches them back on when a page is
            // drawn.
            m_ItemImageGrade[i].gameObject.SetActiveRecursively(false);

            // All ten buttons share one handler. Touch_ItemButton works out which slot was pressed
            // from the sender itself.
            m_ItemButtonImage[i].ButtonPressedEvent += new tk2dButton.ButtonHandlerDelegate(Touch_ItemButton);
        }
    }

	// Use this for initialization
	void Start()
    {

	}
	
	// Update is called once per frame
	void Update()
    {
	}

    /// <summary>
    /// The order matters. Set_ItemList calls Make_ShopItemList, which sets m_ShopIndex and
    /// m_ShopItemNumberList, and Set_PageNumber needs both for its page count and redraw.
    /// </summary>
    public override void willAppear()
    {
        // Hides grade sprites before the redraw. Reset_ItemList later reactivates every slot
        // through Initailize_ItemList.
        Initialize_ItemGradeImage();
        Set_ItemList();
        Set_PageNumber();
    }

    //---------------Display node -------------------
    //======初期化系======
    //アイテムのランク画像を初期化
    private void Initialize_ItemGradeImage()
    {
        // Runs over all ten slots, whether or not the current page fills them.
        for(int i = 0 ; i < ITEMNUMBER ; i++)
            m_ItemImageGrade[i].gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// Chooses the list for selected_Shop and stores its index in m_ShopIndex. The list is built
    /// only when the cache slot is null, so later visits reuse the same List object.
    /// </summary>
    private void Make_ShopItemList()
    {
        // Each case sets m_ShopIndex first, because the null check and the final assignment both
        // index with it.
        switch(selected_Shop)
        {
            // Stored at index 0, even though the enum value of WeaponShop is 1.
            case Selected_Shop.WeaponShop:
                m_ShopIndex = 0;
                // Skips building on repeat visits, so items from earlier views persist.
                if(m_ItemList[m_ShopIndex] == null)
                {
                    m_ItemList[m_ShopIndex] = new List<string>
                    {
                        "1",
                        "10",
                        "19",
                        "46",
                        "55",
                        "64",
                        "73",
                        "1001",
                        "1028",
                        "1037",
                        "1046",
                        "1055",
                        "1064",
                        "1100",
                        "1109",
                        "2001",
                        "2010",
                        "2019",
                        "2046",
                        "2055",
                        "2073",
                        "2082",
                        "1136",
                        "1145",
                        "2109",
                        "2118",
                        "2127",
                    };
                }
            // The breaks matter: without them the cases would run on and overwrite m_ShopIndex.
            break;
        // Stored at index 1.
        case Selected_Shop.ArmorShop:
            m_ShopIndex = 1;
            if(m_ItemList[m_ShopIndex] == null)
            {
                m_ItemList[m_ShopIndex] = new List<string>
                {
                        "3001",
                        "3010",
                        "3019",
                        "3028",
                        "3037",
                        "3046",
                        "3055",
                        "3064",
                        "3073",
                        "3082",
                        "3091",
                        "3100",
                        "3109",
                        "3118",
                        "3127",
                        "3136",
                        "3145",
                        "3154",
                        "3163",
                        "3172",
                        "3181",
                        "3190",
                        "3199",
                        "3208",
                        "9001",
                        "9010",
                        "9019",
                        "9028",
                        "9064",
                        "9073",
                        "9082",
                        "9091",
                        "9100",
                        "9109",
                        "9118",
                        "9127",
                        "4001",
                        "4010",
                        "4019",
                        "4046",
                        "4055",
                        "4064",
                        "4091",
                        "4100",
                        "4109",
                        "4118",
                        "4127",
                        "4154",
                        "4163",
                        "4172",
                        "4181",
                        "4190",
                        "4199",
                        "4208",
                        "10001",
                        "10010",
                        "10019",
                        "10028",
                        "10064",
                        "10073",
                        "10082",
                        "10091",
                        "10100",
                        "10109",
                        "10118",
                        "10127",
                        "5001",
                        "5010",
                        "5019",
                        "5046",
                        "5055",
                        "5064",
                        "5091",
                        "5100",
                        "5109",
                        "5118",
                        "5127",
                        "5154",
                        "5163",
                        "5172",
                        "5181",
                        "5190",
                        "5199",
                        "5208",
                        "11001",
                        "11010",
                        "11019",
                        "11028",
                        "11064",
                        "11073",
                        "11082",
                        "11091",
                        "11100",
                        "11109",
                        "11118",
                        "11127",
                        "6001",
                        "6010",
                        "6019",
                        "6046",
                        "6055",
                        "6064",
                        "6091",
                        "6100",
                        "6109",
                        "6118",
                        "6127",
                        "6154",
                        "6163",
                        "6172",
                        "6181",
                        "6190",
                        "6199",
                        "6208 ",
                        "12001",
                        "12010",
                        "12019",
                        "12028",
                        "12064",
                        "12073",
                        "12082",
                        "12091",
                        "12100",
                        "12109",
                        "12118",
                        "12127",
                        "7001",
                        "7010",
                        "7019",
                        "7046",
                        "7055",
                        "7064",
                        "7091",
                        "7100",
                        "7109",
                        "7118",
                        "7127",
                        "7154",
                        "7163",
                        "7172",
                        "7181",
                        "7190",
                        "7199",
                        "7208",
                        "13001",
                        "13010",
                        "13019",
                        "13028",
                        "13064",
                        "13073",
                        "13082",
                        "13091",
                        "13100",
                        "13109",
                        "13118",
                        "13127",
                        "8001",
                        "8010",
                        "8019",
                        "8046",
                        "8055",
                        "8064",
                        "8091",
                        "8100",
                        "8109",
                        "8118",
                        "8127",
                        "8154",
                        "8163",
                        "8172",
                        "8181",
                        "8190",
                        "8199",
                        "8208",
                        "14001",
                        "14010",
                        "14019",
                        "14028",
                        "14064",
                        "14073",
                        "14082",
                        "14091",
                        "14100",
                        "14109",
                        "14118",
                        "14127",
                        "9190",
                        "9199",
                        "9208",
                        "9217",
                        "9226",
                        "10190",
                        "10199",
                        "10208",
                        "10217",
                        "10226",
                        "11190",
                        "11199",
                        "11208",
                        "11217",
                        "11226",
                        "12190",
                        "12199",
                        "12208",
                        "12217",
                        "12226",
                        "13190",
                        "13199",
                        "13208",
                        "13217",
                        "13226",
                        "14190",
                        "14199",
                        "14208",
                        "14217",
                        "14226",
                };
            }
            break;
        // Stored at index 2. These item numbers are longer than those of the other shops, but they
        // follow the same lookup path.
        case Selected_Shop.EtcShop:
            m_ShopIndex = 2;
            if (m_ItemList[m_ShopIndex] == null)
            {
                m_ItemList[m_ShopIndex] = new List<string>
                {
                    "2010001",
                    "2010002",
                    "2010003",
                    "2010004",
                    "2010005",
                    "2010008",
                    "2010011",
                    "2010014",
                    "2010017",
                    "2010020",
                    "2010023",
                    "2010026",
                    "2010029",
                    "2010032",
                    "2010035",
                    "2010038",
                    "2010044",
                    "2010047",
                    "2020001",
                    "2020004",
                    "2020007",
                    "2020010",
                    "2020013",
                    "2020016",
                    "2020019",
                    "2020022",
                    "2020025",
                    "2020028",
                    "2020031",
                    "2020034",
                    "2020037",
                    "2020040",
                    "2020043",
                    "2030002",
                    "2030402",
                    "2030802",
                    "2031202",
                    "2031602",
                    "2032002",
                    "2032402",
                    "2032802",
                    "2033202",
                    "2033602",
                    "2034002",
                    "2034402",
                    "2034802",
                    "2035202",
                    "2035602",
                    "2036002",
                    "2036402",
                    "2036802",
                    "2037202",
                    "2037602",
                    "2038002",
                    "2038402",
                    "2038802",
                    "2039202",
                    "2039602",
                    "2040002",
                    "2040402",
                    "2040802",
                    "2041202",
                    "2041602",
                    "2042002",
                    "2042402",
                    "2042802",
                    "2043202\t",
                    "2043602",
                    "2044002",
                    "2044402",
                    "2044802",
                    "2045202",
                    "2045602",
                    "2046002",
                    "2046402",
                    "2046802",
                    "2047202",
                    "2047602",
                    "2048002",
                    "2048402",
                    "2050002",
                    "2050202",
                };
            }
            break;
        // Stored at index 3, after EtcShop, even though it comes second in the enum.
        case Selected_Shop.RandomWeaponShop:
            m_ShopIndex = 3;
            if (m_ItemList[m_ShopIndex] == null)
            {
                m_ItemList[m_ShopIndex] = new List<string>
                {
                "1",
                "10",
                "19",
                "46",
                "55",
                "64",
                "73",
                "82",
                "91",
                "1001",
                "1028",
                "1037",
                "1046",
                "1055",
                "1064",
                "1100",
                "1109",
                "1118",
                "1127",
                "2001",
                "2010",
                "2019",
                "2046",
                "2055",
                "2073",
                "2082",
                "2091",
                "2100",
                "1136",
                "1145",
                "2109",
                "2118",
                "2127",
                };
            }
            break;
        // Stored at index 4.
        case Selected_Shop.RandomArmorShop:
            m_ShopIndex = 4;
            if (m_ItemList[m_ShopIndex] == null)
            {
                m_ItemList[m_ShopIndex] = new List<string>()
                {
                "3001",
                "3010",
                "3019",
                "3046",
                "3055",
                "3064",
                "3091",
                "3100",
                "3109",
                "3118",
                "3127",
                "3154",
                "3163",
                "3181",
                "3190",
                "3199",
                "3208",
                "3217",
                "3226",
                "3235",
                "9001",
                "9010",
                "9019",
                "9028",
                "9064",
                "9073",
                "9082",
                "9091",
                "9100",
                "9109",
                "9118",
                "9127",
                "9136",
                "9145",
                "9154",
                "9163",
                "9172",
                "9181",
                "4001",
                "4010",
                "4019",
                "4046",
                "4055",
                "4064",
                "4091",
                "4100",
                "4118",
                "4127",
                "4154",
                "4163",
                "4172",
                "4181",
                "4190",
                "4199",
                "4208",
                "4217",
                "4226",
                "4235",
                "10001",
                "10010",
                "10019",
                "10028",
                "10064",
                "10073",
                "10082",
                "10091",
                "10100",
                "10109",
                "10118",
                "10127",
                "10136",
                "10145",
                "10154",
                "10163",
                "10172",
                "10181",
                "5001",
                "5010",
                "5019",
                "5046",
                "5055",
                "5064",
                "5091",
                "5100",
                "5109",
                "5118",
                "5127",
                "5154",
                "5163",
                "5181",
                "5190",
                "5199",
                "5208",
                "5217",
                "5226",
                "5235",
                "11001",
                "11010",
                "11019",
                "11028",
                "11064",
                "11073",
                "11082",
                "11091",
                "11100",
                "11109",
                "11118",
                "11127",
                "11136",
                "11145",
                "11154",
                "11163",
                "11172",
                "11181",
                "6001",
                "6010",
                "6019",
                "6046",
                "6055",
                "6064",
                "6091",
                "6100",
                "6109",
                "6118",
                "6127",
                "6154",
                "6163",
                "6181",
                "6190",
                "6199",
                "6208",
                "6217",
                "6226",
                "6235",
                "12001",
                "12010",
                "12019",
                "12028",
                "12064",
                "12073",
                "12082",
                "12091",
                "12100",
                "12109",
                "12118",
                "12127",
                "12136",
                "12145",
                "12154",
                "12163",
                "12172",
                "12181",
                "7001",
                "7010",
                "7019",
                "7046",
                "7055",
                "7064",
                "7091",
                "7100",
                "7109",
                "7118",
                "7127",
                "7154",
                "7163",
                "7181",
                "7190",
                "7199",
                "7208",
                "7217",
                "7226",
                "7235",
                "13001",
                "13010",
                "13019",
                "13028",
                "13064",
                "13073",
                "13082",
                "13091",
                "13100",
                "13109",
                "13118",
                "13127",
                "13136",
                "13145",
                "13154",
                "13163",
                "13172",
                "13181",
                "8001",
                "8010",
                "8019",
                "8046",
                "8055",
                "8064",
                "8091",
                "8100",
                "8109",
                "8118",
                "8127",
                "8154",
                "8163",
                "8181",
                "8190",
                "8199",
                "8208",
                "8217",
                "8226",
                "8235",
                "14001",
                "14010",
                "14019",
                "14028",
                "14064",
                "14073",
                "14082",
                "14091",
                "14100",
                "14109",
                "14118",
                "14127",
                "14136",
                "14145",
                "14154",
                "14163",
                "14172",
                "14181",
                "10190",
                "10199",
                "10208",
                "10217",
                "10226",
                "11190",
                "11199",
                "11208",
                "11217",
                "11226",
                "12190",
                "12199",
                "12208",
                "12217",
                "12226",
                "13190",
                "13199",
                "13208",
                "13217",
                "13226",
                "14190",
                "14199",
                "14208",
                "14217",
                "14226"
                };
            }
            break;
        }
        // Runs even when no case matched. In that case it picks whichever list the previous
        // m_ShopIndex points to, which may still be null.
        m_ShopItemNumberList = m_ItemList[m_ShopIndex];
    }

    
    //======アイテムリストに画面表示系======
    //アイテムの画像を表示
    private void Display_ItemImage(int slotNumber, string itemNumber)
    {
        // The icon is the sprite on the slot's button object, so changing its spriteId changes
        // what the button shows.
        tk2dBaseSprite itemImage = m_ItemButtonImage[slotNumber].GetComponent<tk2dBaseSprite>();
        // The stored list number goes through EventManager.Item_NumberCountDelete before any table
        // lookup, and every Display_ method does the same. int.Parse throws on text that is not an
        // integer.
        itemNumber = EventManager.Item_NumberCountDelete(int.Parse(itemNumber)).ToString();
        // Reactivates the icon in case Reset_ItemList hid this slot on a short last page.
        itemImage.transform.gameObject.SetActiveRecursively(true);
        // Looks up the sprite by the item table's filename column for this item.
        itemImage.spriteId = itemImage.GetSpriteIdByName(TableData.select("item",itemNumber,"filename"));
    }

    /// <summary>
    /// Two lookups are chained. The item table gives a grade key, and the grade table turns that
    /// key into the display text. The numeric grade is also passed so the text can be styled by
    /// grade.
    /// </summary>
    private void Display_ItemTextGrade(int number, string itemNumber)
    {
        itemNumber = EventManager.Item_NumberCountDelete(int.Parse(itemNumber)).ToString();
        string grade = TableData.select("item", itemNumber, "grade");
        string gradeName = TableData.select("grade", grade, "grade");
        EventManager.Change_TextMesh_Grade(m_ItemTextGrade[number], gradeName, int.Parse(grade));
    }

    /// <summary>
    /// The name is shortened with ITEMNUMBER (10) as the length argument, then styled by the item's
    /// numeric grade, just as the grade text is.
    /// </summary>
    private void Display_ItemTextName(int number, string itemNumber)
    {
        itemNumber = EventManager.Item_NumberCountDelete(int.Parse(itemNumber)).ToString();
        string simpleName = TableData.select("item", itemNumber, "name");
        string grade = TableData.select("item", itemNumber, "grade");
        simpleName = EventManager.CutTextAndAddDot(simpleName, ITEMNUMBER);
        EventManager.Change_TextMesh_Grade(m_ItemTextName[number], simpleName, int.Parse(grade));
    }

    /// <summary>
    /// The price is read from the item table as a double and shown with fixed style 1, not the
    /// item's grade.
    /// </summary>
    private void Display_ItemPrice(int number, string itemNumber)
    {
        ulong myGold = ulong.Parse(HeroData.select("gold",false));
        itemNumber = EventManager.Item_NumberCountDelete(int.Parse(itemNumber)).ToString();
        double itemPrice = double.Parse(TableData.select("item", itemNumber, "price"));
        // Every # placeholder group adds thousands separators, so 12500 shows as "12,500". A price
        // of 0 gives an empty string, because # shows no digit for zero.
        EventManager.Change_TextMesh_Grade(m_ItemTextPrice[number], string.Format("{0:###,###,###,###,###,###}", itemPrice), 1);
    }

    /// <summary>
    /// Takes the slot's grade sprite and passes it the item's grade and filename. Its arguments
    /// come in a different order from the other Display_ methods.
    /// </summary>
    private void Display_ItemGradeImage(string itemNumber, tk2dSprite ItemLevel)
    {
        itemNumber = EventManager.Item_NumberCountDelete(int.Parse(itemNumber)).ToString();
        EventManager.Change_Item_Level(ItemLevel, TableData.select("item", itemNumber, "grade"),TableData.select("item",itemNumber,"filename"));
    }

    /// <summary>
    /// Fills slots 0 to 9 from list indices 0 to 9 whatever the current page is, which assumes the
    /// list holds at least ten entries. willAppear then calls Set_PageNumber, which redraws the
    /// stored page over this.
    /// </summary>
    private void Set_ItemList()
    {
        // Must come first, because m_ShopItemNumberList is not set for the chosen shop until it
        // runs.
        Make_ShopItemList();
        for (int i = 0 ; i < ITEMNUMBER ; i++)
        {
            Display_ItemImage(i, m_ShopItemNumberList[i]);
            Display_ItemTextGrade(i, m_ShopItemNumberList[i]);
            Display_ItemTextName(i, m_ShopItemNumberList[i]);
            Display_ItemPrice(i, m_ShopItemNumberList[i]);
            Display_ItemGradeImage(m_ShopItemNumberList[i],m_ItemImageGrade[i]);
        }
    }

    //アイテムのリストを再描画
    private void Reset_ItemList()
    {
        // One past the last list index on the current page. For page 3 it is 30, so the loop
        // covers indices 20 to 29.
        int nowFiftnumber = m_NowPage[m_ShopIndex] * ITEMNUMBER;
        // The next slot to fill. It advances only for real items, so items always fill slots from
        // 0 in order.
        int setFiftnumber = 0;
        // Turns every slot back on first, so a page that follows a short last page does not keep
        // slots hidden.
        Initailize_ItemList();
        for (int i = (nowFiftnumber - ITEMNUMBER) ; i < nowFiftnumber ; i++)
        {
            // Past the end of the list. With 23 items, page 3 fills slots 0 to 2 from indices 20
            // to 22 and hides slots 3 to 9, because 23 % 10 = 3.
            if(i > m_ShopItemNumberList.Count - 1)
            {
                // i % ITEMNUMBER gives the slot position within the page. It matches
                // setFiftnumber, because the indices in range always come before those out of
                // range.
                m_ItemButtonImage[i % ITEMNUMBER].gameObject.SetActiveRecursively(false);
                m_ItemTextGrade[i % ITEMNUMBER].gameObject.SetActiveRecursively(false);
                m_ItemTextName[i % ITEMNUMBER].gameObject.SetActiveRecursively(false);
                m_ItemTextPrice[i % ITEMNUMBER].gameObject.SetActiveRecursively(false);
                m_ItemImageGrade[i % ITEMNUMBER].gameObject.SetActiveRecursively(false);
            }
            else
            {
                Display_ItemImage(setFiftnumber, m_ShopItemNumberList[i]);
                Display_ItemTextGrade(setFiftnumber, m_ShopItemNumberList[i]);
                Display_ItemTextName(setFiftnumber, m_ShopItemNumberList[i]);
                Display_ItemPrice(setFiftnumber, m_ShopItemNumberList[i]);
                Display_ItemGradeImage(m_ShopItemNumberList[i], m_ItemImageGrade[setFiftnumber]);
                setFiftnumber++;
            }
        }
    }

    //アイテムのリストを初期化
    private void Initailize_ItemList()
    {
        // Activates all five widgets of every slot. Reset_ItemList relies on this to undo the
        // hiding it did on an earlier short page.
        for(int i = 0 ; i < ITEMNUMBER ; i++)
        {
            m_ItemButtonImage[i].gameObject.SetActiveRecursively(true);
            m_ItemTextGrade[i].gameObject.SetActiveRecursively(true);
            m_ItemTextName[i].gameObject.SetActiveRecursively(true);
            m_ItemTextPrice[i].gameObject.SetActiveRecursively(true);
            m_ItemImageGrade[i].gameObject.SetActiveRecursively(true);
        }
    }


    //---------------Touch node -------------------

    //アイテムボタンを押したときの挙動
    private void Touch_ItemButton(tk2dButton sender)
    {
        // Gets the slot index from the pressed button, passing 2 to
        // EventManager.Extraction_ObjectNumber. The result must be a slot position from 0 to 9 for
        // the index arithmetic that follows.
        int slotNumber = EventManager.Extraction_ObjectNumber<tk2dButton>(sender, 2);
        // Sets m_ItemNum and m_ItemKind, which Touch_DetailInfoButton reads next, so the two calls
        // must stay in this order.
        Extraction_TouchedSlotItemInfomation(slotNumber);
        Touch_DetailInfoButton();
    }

    /// <summary>
    /// Turns a slot on the current page into a list index. Slot 4 on page 3 gives 4 + (3 - 1) * 10
    /// = 24.
    /// </summary>
    private void Extraction_TouchedSlotItemInfomation(int slotNumber)
    {
        //スロット番号から、アイテム識別用を文字列化
        m_ItemNum = m_ShopItemNumberList[slotNumber + (m_NowPage[m_ShopIndex] - 1) * ITEMNUMBER];
        // The kind is looked up with the list string as stored. It does not go through
        // Item_NumberCountDelete the way the Display_ methods do.
        m_ItemKind = TableData.select("item", m_ItemNum, "kind");
    }

    private void Touch_DetailInfoButton()
    {
        // The sound plays before the popup is chosen, so it plays on every touch.
        SoundManager.SoundPlay_ByName("button_Touch");

        // EventManager.Item_InventoryKind maps the item kind to a category name. Only an exact
        // match with the literal below leads to the normal-item popup.
        string showPopUp = EventManager.Item_InventoryKind(m_ItemKind);
        if (showPopUp.Equals("일반아이템"))
        {
            // The popup instance comes from GMPop and gets its item number before ShowPopUp, so it
            // has the item when it is shown.
            PopItemNormal popItemNormal = (PopItemNormal)GMPop.Get("PopItemNormal");
            // m_ItemNum is parsed again here. int.Parse throws if the stored string is not an
            // integer.
            popItemNormal.m_ItemNum = int.Parse(m_ItemNum);
            gm.ShowPopUp("PopItemNormal", false, null);
            // Returns early so the weapon and armor popup is not also opened.
            return;
        }

        // Every category other than the matched one, weapons and armor included, uses this default
        // popup.
        PopItem_WeaponAmor_Default popItem = (PopItem_WeaponAmor_Default)GMPop.Get("PopItem_WeaponAmor_Default");

        popItem.m_ItemNum = int.Parse(m_ItemNum);
        gm.ShowPopUp("PopItem_WeaponAmor_Default", false, null);
    }

    //---------------Initialize node -------------------

    private void Set_PageNumber()
    {
        // The total is refreshed before the redraw and the indicator text, so both use the count
        // of the current shop's list.
        Set_TotalPage();
        // Redraws the slots for m_NowPage of the current shop.
        Reset_ItemList();
        // Shows the page as "current >> total", for example "3 >> 9".
        string nowPage = Util.StringBuild(new string[] { m_NowPage[m_ShopIndex].ToString(), " >> ", m_TotalPage.ToString() });
        EventManager.Change_TextMesh(m_Text_PageNumber, nowPage);
    }

    /// <summary>
    /// Rounds up. Twenty-three items give 23 / 10 = 2 plus 1 for the remainder, so 3 pages. Twenty
    /// items give exactly 2. An empty list gives 0.
    /// </summary>
    private int Set_TotalPage()
    {
        m_TotalPage = m_ShopItemNumberList.Count / ITEMNUMBER;
        if (m_ShopItemNumberList.Count % ITEMNUMBER > 0)
            m_TotalPage = m_TotalPage + 1;

        return m_TotalPage;
    }

    /// <summary>
    /// Moves back one page and stops at page 1. Set_PageNumber redraws, and then Reset_ItemList
    /// draws the same page again.
    /// </summary>
    private void Touch_LeftMove()
    {
        //最小ページのエラーハンドリング
        if (m_NowPage[m_ShopIndex] == 1)
            return;

        // Only the entry for the current shop changes, so the other shops keep their pages.
        m_NowPage[m_ShopIndex] = m_NowPage[m_ShopIndex] - 1;
        Set_PageNumber();
        Reset_ItemList();
    }
    /// <summary>
    /// Moves back ITEMNUMBER (10) pages and clamps at 1. Page 7 goes to 1, and page 15 goes to 5.
    /// </summary>
    private void Touch_LeftLargeMove()
    {
        if (m_NowPage[m_ShopIndex] - ITEMNUMBER < 1)
            m_NowPage[m_ShopIndex] = 1;
        else
            m_NowPage[m_ShopIndex] = m_NowPage[m_ShopIndex] - ITEMNUMBER;

        Set_PageNumber();
        Reset_ItemList();
    }
    /// <summary>
    /// Moves forward one page and stops at m_TotalPage, which must already have been computed by
    /// Set_TotalPage when the page was shown.
    /// </summary>
    private void Touch_RightMove()
    {
        // The equality check is the only upper bound here, so the page is assumed never to be past
        // m_TotalPage already.
        if (m_NowPage[m_ShopIndex] == m_TotalPage)
            return;

        m_NowPage[m_ShopIndex] = m_NowPage[m_ShopIndex] + 1;
        Set_PageNumber();
        Reset_ItemList();
    }

    /// <summary>
    /// Moves forward ten pages and clamps at the last page. With 9 pages, page 2 goes to 9; with 25
    /// pages, page 3 goes to 13.
    /// </summary>
    private void Touch_RightLargeMove()
    {
        // Clamping to m_TotalPage keeps the range checks in Reset_ItemList and
        // Extraction_TouchedSlotItemInfomation within the list.
        if (m_NowPage[m_ShopIndex] + ITEMNUMBER > m_TotalPage)
            m_NowPage[m_ShopIndex] = m_TotalPage;
        else
            m_NowPage[m_ShopIndex] = m_NowPage[m_ShopIndex] + ITEMNUMBER;
        
            
        Set_PageNumber();
        Reset_ItemList();
    }



}
