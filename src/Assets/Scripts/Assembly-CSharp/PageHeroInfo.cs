/*
 * Drives a hero detail page that shows one hero's stats, portrait, up to three ally buff icons and
 * two rows of nine equipped items. HeroName must be set before the page appears.
 * Post_Before_Appear sends a request naming that hero, and willAppear then reads the hero's
 * summary and two inventory lists from HeroData and fills every widget from them. Touching an item
 * slot maps the button's number to an item id and opens a popup chosen by the item's kind. A buff
 * icon works in two steps: its ButtonDownEvent records which collider was hit and which buff timer
 * applies, then the button's message makes Popup_SkillBuff open the buff popup for that icon.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageHeroInfo : PageManager
{
    //--------------------------------------------------------------------------------------------------
    #region ....:::::: Declaration
    //--------------------------------------------------------------------------------------------------
    #region ..::::: Variable
    string              m_HeroName;
	
    /// <summary>
    /// Item id strings for the quest row, read from "hero_inventory_0_list/"; Create_ItemFileList
    /// indexes entries 0 to 8, so the list needs at least nine entries.
    /// </summary>
    List<string>        m_Hero_Quest_WearingWeaponAndArmorList;
    /// <summary>
    /// Item id strings for the king row, read from "hero_inventory_1_list/", with the same
    /// nine-entry need as the quest list.
    /// </summary>
    List<string>        m_Hero_Lord_WearingWeaponAndArmorList;
    /// <summary>
    /// Summary values as this code reads them: index 0 picks the portrait, 1 to 3 are HP, attack
    /// and defense, and 4 to 6 are the three buff ids.
    /// </summary>
    List<string>        m_Hero_Summary_List;

    string              m_HeroBuff_First_Id;
    string              m_HeroBuff_Second_Id;
    string              m_HeroBuff_Third_Id;
    tk2dSprite          m_Img_Portrait;
    GameObject          m_Text_Hero_Name;
    tk2dTextMesh        m_Text_Hero_Hp;
    tk2dTextMesh        m_Text_Hero_Attack;
    tk2dTextMesh        m_Text_Hero_DEF;

    tk2dButton          m_Img_AllanceBuff_First_Hero_Button;
    tk2dSprite          m_Img_AllanceBuff_First_Hero_Sprite;
    tk2dButton          m_Img_AllanceBuff_Second_Hero_Button;
    tk2dSprite          m_Img_AllanceBuff_Second_Hero_Sprite;
    tk2dButton          m_Img_AllanceBuff_Third_Hero_Button;
    tk2dSprite          m_Img_AllanceBuff_Third_Hero_Sprite;

    tk2dSprite[]        m_Sprite_QuestItems;
    tk2dButton[]        m_Button_QuestItems;
    /// <summary>
    /// Level badges for the quest row. Awake fills indices 0 to 8 with the objects named
    /// "01_Item_Level" to "09_Item_Level".
    /// </summary>
    public tk2dSprite[] m_Quest_Item_Level = new tk2dSprite[10];
    tk2dSprite[]        m_Sprite_KingtItems;
    tk2dButton[]        m_Button_KingtItems;
    /// <summary>
    /// Level badges for the king row. Awake fills indices 0 to 8 with the objects named
    /// "10_Item_Level" to "18_Item_Level".
    /// </summary>
    public tk2dSprite[] m_Load_Item_Level = new tk2dSprite[10];
    /// <summary>
    /// Holds the quest buttons and then the king buttons. Its order matches m_ItemNumberList, so
    /// both lists can be read with the same slot index.
    /// </summary>
    List<tk2dButton>    m_ItemButtonList;
    /// <summary>
    /// Item ids parsed to int, quest row first and then king row. With nine entries per row, index
    /// 0 to 8 is quest and 9 to 17 is king.
    /// </summary>
    List<int>           m_ItemNumberList;

    string              m_TouchButton_SkillId;
    /// <summary>
    /// Name of the collider last hit by the raycast in Extraction_SkillButtonNumber;
    /// Popup_SkillBuff compares it with the three buff object names.
    /// </summary>
    string              m_TouchButton_Name;
	
    List<string>        m_QuestFileNameList;
    List<string>        m_KingFileNameList;
    List<string>        m_QuestLevelList;
    List<string>        m_LoadLevelList;
	
    string              m_ItemKind;
    int                 m_ItemNum;
    /// <summary>
    /// Stays true after the first willAppear so that Touch_ItemButton is subscribed only once, even
    /// though the page appears many times.
    /// </summary>
    bool                mIsSetButtonEvent;
    #endregion
    //--------------------------------------------------------------------------------------------------
    #region ..::::: Properties
    //--------------------------------------------------------------------------------------------------
    public string HeroName
    {
        get { return m_HeroName; }
        set { m_HeroName = value; }
    }
    #endregion
    //--------------------------------------------------------------------------------------------------
    #region ..::::: Initialize
    //--------------------------------------------------------------------------------------------------
	private void Awake ()
    {
		m_Img_Portrait                          = this.FindComponent<tk2dSprite>("01_Img_Illustration_Frame");
		m_Text_Hero_Name                        = this.FindComponent<GameObject>("02_Text_Hero_Name");
		m_Text_Hero_Hp                          = this.FindComponent<tk2dTextMesh>("03_Text_Hero_Hp");
        m_Text_Hero_Attack                      = this.FindComponent<tk2dTextMesh>("04_Text_Hero_Attack");
		m_Text_Hero_DEF                         = this.FindComponent<tk2dTextMesh>("05_Text_Hero_DEF");

		// Each buff slot takes both its button and its sprite from the same child object name.
		m_Img_AllanceBuff_First_Hero_Button     = Util.FindComponent<tk2dButton>(base.gameObject, "01_Img_AllanceBuff_First", false);
		m_Img_AllanceBuff_First_Hero_Sprite     = Util.FindComponent<tk2dSprite>(base.gameObject, "01_Img_AllanceBuff_First", false);
		m_Img_AllanceBuff_Second_Hero_Button    = Util.FindComponent<tk2dButton>(base.gameObject, "02_Img_AllanceBuff_Second", false);
		m_Img_AllanceBuff_Second_Hero_Sprite    = Util.FindComponent<tk2dSprite>(base.gameObject, "02_Img_AllanceBuff_Second", false);
		m_Img_AllanceBuff_Third_Hero_Button     = Util.FindComponent<tk2dButton>(base.gameObject, "03_Img_AllanceBuff_Third", false);
		m_Img_AllanceBuff_Third_Hero_Sprite     = Util.FindComponent<tk2dSprite>(base.gameObject, "03_Img_AllanceBuff_Third", false);

		m_Sprite_QuestItems                     = new tk2dSprite[]{
			                                                            this.FindComponent<tk2dSprite>("01_Item_Gloves_Quest"),         this.FindComponent<tk2dSprite>("02_Item_Helmet_Quest"), 
			                                                            this.FindComponent<tk2dSprite>("03_Item_Necklace_Quest"),       this.FindComponent<tk2dSprite>("04_Item_Weapon_Quest"),
			                                                            this.FindComponent<tk2dSprite>("05_Item_Armor_Quest"),          this.FindComponent<tk2dSprite>("06_Item_Cloak_Quest"),
			                                                            this.FindComponent<tk2dSprite>("07_Item_Shild_Quest"),          this.FindComponent<tk2dSprite>("08_Item_Shoes_Quest"), 
			                                                            this.FindComponent<tk2dSprite>("09_Item_Ring_Quest")
			                                                        };
		
		m_Sprite_KingtItems                     = new tk2dSprite[]{
			                                                            this.FindComponent<tk2dSprite>("10_Item_Gloves_King"),         this.FindComponent<tk2dSprite>("11_Item_Helmet_King"), 
			                                                            this.FindComponent<tk2dSprite>("12_Item_Necklace_King"),       this.FindComponent<tk2dSprite>("13_Item_Weapon_King"),
			                                                            this.FindComponent<tk2dSprite>("14_Item_Armor_King"),          this.FindComponent<tk2dSprite>("15_Item_Cloak_King"),
			                                                            this.FindComponent<tk2dSprite>("16_Item_Shild_King"),          this.FindComponent<tk2dSprite>("17_Item_Shoes_King"), 
			                                                            this.FindComponent<tk2dSprite>("18_Item_Ring_King")
			                                                        };
		m_Button_QuestItems                     = new tk2dButton[]{
			                                                            this.FindComponent<tk2dButton>("01_Item_Gloves_Quest"),        this.FindComponent<tk2dButton>("02_Item_Helmet_Quest"), 
			                                                            this.FindComponent<tk2dButton>("03_Item_Necklace_Quest"),      this.FindComponent<tk2dButton>("04_Item_Weapon_Quest"),
			                                                            this.FindComponent<tk2dButton>("05_Item_Armor_Quest"),         this.FindComponent<tk2dButton>("06_Item_Cloak_Quest"),
			                                                            this.FindComponent<tk2dButton>("07_Item_Shild_Quest"),         this.FindComponent<tk2dButton>("08_Item_Shoes_Quest"), 
			                                                            this.FindComponent<tk2dButton>("09_Item_Ring_Quest")
			                                                        };
		
		m_Button_KingtItems                     = new tk2dButton[]{
			                                                            this.FindComponent<tk2dButton>("10_Item_Gloves_King"),          this.FindComponent<tk2dButton>("11_Item_Helmet_King"), 
                                                                        this.FindComponent<tk2dButton>("12_Item_Necklace_King"),        this.FindComponent<tk2dButton>("13_Item_Weapon_King"),
			                                                            this.FindComponent<tk2dButton>("14_Item_Armor_King"),           this.FindComponent<tk2dButton>("15_Item_Cloak_King"),
																        this.FindComponent<tk2dButton>("16_Item_Shild_King"),           this.FindComponent<tk2dButton>("17_Item_Shoes_King"), 
                                                                        this.FindComponent<tk2dButton>("18_Item_Ring_King")
			                                                        };
        
        // The loop builds child names from the index. For loc_i = 0 the format "00" gives "01" for
        // the quest badge, and loc_i + 10 gives "10" for the king badge, so the two rows come out
        // as 01–09 and 10–18.
        for (int loc_i = 0; loc_i < 9; loc_i++)
        {
            m_Quest_Item_Level[loc_i] = this.FindComponent<tk2dSprite>(Util.StringBuild((loc_i + 1).ToString("00"), "_Item_Level"));
            m_Load_Item_Level[loc_i]  = this.FindComponent<tk2dSprite>(Util.StringBuild((loc_i + 10).ToString("00"), "_Item_Level"));

            // Badges start hidden, and Create_ItemIcon turns on only those for filled slots.
            m_Quest_Item_Level[loc_i].gameObject.SetActiveRecursively(false);
            m_Load_Item_Level[loc_i].gameObject.SetActiveRecursively(false);
        }
	}  
    void Start()
    {}
    #endregion
    //--------------------------------------------------------------------------------------------------
    #region ..::::: Operation
    //--------------------------------------------------------------------------------------------------
    void Update()
    {

    }
    //=================================================================    
    void MoveToBack()
    {
        // A true result from MoveTo_PrePagename means the back move was already handled, so the
        // manager's default back navigation is skipped.
        if (MoveTo_PrePagename()) return;
        
        gm.MoveToBack();
    }
    public override void Post_Before_Appear()
    {
        // Posts one "request" field made of a fixed prefix and the hero name, so m_HeroName has to
        // be set before this runs.
        WWWForm urlArray = Util.Post(
            "request", Util.StringBuild("inEH:udinfo-", m_HeroName)
        );
        
        gm.URL(urlArray);
    }
	public override void willAppear()
	{
		// Order matters here. Create_DataInformation must run before every later step, since they
		// read the summary and inventory lists it loads, and Create_ItemFileList must come before
		// Create_ItemIcon, which reads the file and level lists.
		Init_Item_Level();
		
		Create_DataInformation();
		
		Create_ItemButtonList();
		
		Display_HeroInformation();
		
		Change_HeroPortrait();
		
		Create_HeroBuffIcon();
		
		Create_ItemFileList();

		Create_ItemIcon();
	
	}//willAppear:E
	
    /// <summary>
    /// Hides all eighteen badges first so that a badge left over from a previously shown hero does
    /// not stay visible on a slot that is now empty.
    /// </summary>
    void Init_Item_Level()
    {
        for (int loc_i = 0; loc_i < 9; loc_i++)
        {
            m_Quest_Item_Level[loc_i].gameObject.SetActiveRecursively(false);
            m_Load_Item_Level[loc_i].gameObject.SetActiveRecursively(false);
        }
    }
	//===================================
	void Create_ItemButtonList()
	{
		// Both lists are rebuilt on every appearance, so they always match the hero now shown.
		m_ItemButtonList = new List<tk2dButton>();
		m_ItemNumberList = new List<int>() ;
		
		foreach(var item in m_Button_QuestItems)
		{
			m_ItemButtonList.Add(item);
		}
		
		foreach(var item in m_Button_KingtItems)
		{
			m_ItemButtonList.Add(item);
		}

		foreach(string item in m_Hero_Quest_WearingWeaponAndArmorList)
		{
			m_ItemNumberList.Add(int.Parse(item));	
		}

		foreach(string item in m_Hero_Lord_WearingWeaponAndArmorList)
		{
			m_ItemNumberList.Add(int.Parse(item));
		}
		
		// Buttons keep their handlers between appearances, so subscribing again would make one
		// touch run Touch_ItemButton several times.
		if(!mIsSetButtonEvent)
		{
			mIsSetButtonEvent = true;
			
			foreach(var item in m_ItemButtonList)
			{
			item.ButtonPressedEvent += Touch_ItemButton;	
			}
		}
		
	}

	void Touch_ItemButton(tk2dButton sender)
	{
		// Gets the slot number from the sender through EventManager with argument 2.
		// Extraction_TouchedSlotItemInfomation subtracts one, so button number 1 reads index 0 and
		// 10 reads the first king entry.
		int slotNumber = EventManager.Extraction_ObjectNumber<tk2dButton>(sender, 2);

		Extraction_TouchedSlotItemInfomation(slotNumber);
		
		Touch_DetailInfoButton();
	}

	void Extraction_TouchedSlotItemInfomation(int slotNumber)
	{
        // Example: slot 12 reads m_ItemNumberList[11], which is the third king item when each row
        // holds nine. The kind is then looked up in the "item" table by that id.
        m_ItemNum   = m_ItemNumberList[slotNumber - 1];
		m_ItemKind  = TableData.select("item", m_ItemNum, "kind");
	}
	
	void Touch_DetailInfoButton()
	{
        SoundManager.SoundPlay_ByName("button_Touch");
		
		// EventManager turns the raw table kind into an inventory category label. One label ends
		// the handler with no popup, and two others choose which popup opens.
		string itemKind  = EventManager.Item_InventoryKind(m_ItemKind);

		if(itemKind.Equals("종류없음")) return;
		
		if(itemKind.Equals("일반아이템"))
		{
			PopItemNormal p = 	GMPop.Get("PopItemNormal") as PopItemNormal;
			
			if(p != null) 
			{
				// The item id is set on the popup before ShowPopUp so that the popup can read it
				// when it opens.
				p.m_ItemNum = m_ItemNum;
			
				gm.ShowPopUp("PopItemNormal", false, null);

				// The confirm button is switched on after the popup is shown.
				p.m_Button_Confirm.SetActiveRecursively(true);
			}
			
			
		}
		else if(itemKind.Equals("무기및방어구아이템"))
		{	
			// Weapon and armor items use their own popup, and the item id is handed over in the
			// same way as for normal items.
			PopItem_WeaponAmor_Default p = 	GMPop.Get("PopItem_WeaponAmor_Default") as PopItem_WeaponAmor_Default;

			p.m_ItemNum = m_ItemNum;

			gm.ShowPopUp("PopItem_WeaponAmor_Default", false, null);	
			
		}	
	
	}
	
	void Create_ItemIcon()
	{
		// Both rows are filled in one pass. Index i reaches the sprite, badge, file name and level
		// lists together, so all four must stay in the same order.
		for(int i = 0; i < 9; i++)
		{
			
			// A slot counts as filled when its table filename is not empty. The icon is then shown
			// in opaque white with that sprite, and its badge is set from the grade.
			if(!string.IsNullOrEmpty(m_QuestFileNameList[i]))
			{
				m_Sprite_QuestItems[i].transform.gameObject.SetActiveRecursively(true);
				
				m_Sprite_QuestItems[i].color = new Color(1, 1, 1, 1);
				
				m_Sprite_QuestItems[i].spriteId = 
				m_Sprite_QuestItems[i].GetSpriteIdByName(m_QuestFileNameList[i]);
				
				EventManager.Change_Item_Level(m_Quest_Item_Level[i], m_QuestLevelList[i], m_QuestFileNameList[i]);
			}
			else
			{
				// An empty slot is hidden and also made fully transparent.
				m_Sprite_QuestItems[i].transform.gameObject.SetActiveRecursively(false);
				m_Sprite_QuestItems[i].color = new Color(0, 0, 0, 0);
			}
			
			if(!string.IsNullOrEmpty(m_KingFileNameList[i]))
			{
				m_Sprite_KingtItems[i].transform.gameObject.SetActiveRecursively(true);
				
				m_Sprite_KingtItems[i].color = new Color(1, 1, 1, 1);
				
				m_Sprite_KingtItems[i].spriteId = 
				m_Sprite_KingtItems[i].GetSpriteIdByName(m_KingFileNameList[i]);
				
				EventManager.Change_Item_Level(m_Load_Item_Level[i], m_LoadLevelList[i], m_KingFileNameList[i]);
			}
			else
			{
				m_Sprite_KingtItems[i].transform.gameObject.SetActiveRecursively(false);
				m_Sprite_KingtItems[i].color = new Color(0, 0, 0, 0);
			}
		}
	}

	/// <summary>
	/// For each slot 0 to 8, reads the item's "grade" and "filename" from the "item" table by its
	/// id string. The results are stored in lists with the same index as the sprites.
	/// </summary>
	void Create_ItemFileList()
	{
		m_KingFileNameList    = new List<string>() ;
		m_QuestFileNameList   = new List<string>() ;
		
		m_QuestLevelList      = new List<string>();
		m_LoadLevelList       = new List<string>();
		
		for (int i = 0; i < 9 ; i++)
		{
			string loc_QuestFileName, loc_QuestLevel;
			string loc_LoadFileName, loc_LoadLevel;
			
			loc_QuestLevel    = TableData.select("item", m_Hero_Quest_WearingWeaponAndArmorList[i], "grade");
			loc_LoadLevel     = TableData.select("item", m_Hero_Lord_WearingWeaponAndArmorList[i], "grade");
			
			loc_QuestFileName = TableData.select("item", m_Hero_Quest_WearingWeaponAndArmorList[i], "filename");
			loc_LoadFileName  = TableData.select("item", m_Hero_Lord_WearingWeaponAndArmorList[i], "filename");		
			
			m_QuestFileNameList.Add(loc_QuestFileName);
			m_KingFileNameList.Add(loc_LoadFileName);
			
			m_QuestLevelList.Add(loc_QuestLevel);
			m_LoadLevelList.Add(loc_LoadLevel);
		}
	}
	
    void Display_HeroInformation()
    {
		UILabel heroNameLabel               = m_Text_Hero_Name.GetComponent<UILabel>();
		heroNameLabel.text                  = m_HeroName;

        // The custom format "###,###" adds group separators, so 12345 shows as "12,345", while 0
        // gives an empty string and only the label appears.
        EventManager.Change_TextMesh(m_Text_Hero_Hp, 
                                            Util.StringBuild("HP : ", 
                                                                int.Parse(m_Hero_Summary_List[1]).ToString("###,###")));
        
        EventManager.Change_TextMesh(m_Text_Hero_Attack, 
                                            Util.StringBuild("攻击力 : ", 
                                                                int.Parse(m_Hero_Summary_List[2]).ToString("###,###")));
        
        EventManager.Change_TextMesh(m_Text_Hero_DEF, 
                                           Util.StringBuild("防御力 : ", 
                                                                int.Parse(m_Hero_Summary_List[3]).ToString("###,###")));
    }
    //=====================================
    void Change_HeroPortrait()
    {
		// A value of "1" picks the first portrait sprite, and any other value picks the second.
		string heroSex                      = m_Hero_Summary_List[0];
        string spriteName;
		
		if(heroSex.Equals("1"))
        {
            spriteName = "01_Meunimage_Whitemale";
        }
        else
        {
            spriteName = "01_Meunimage_Blackfemale";
        }
		
		m_Img_Portrait.spriteId             = m_Img_Portrait.GetSpriteIdByName(spriteName);
    }
    //==========================================================================================
	void Create_DataInformation()
	{
        // All three lists are keyed by the hero name, so they reload whenever HeroName changes.
        m_Hero_Summary_List                 = HeroData.select_list(Util.StringBuild("hero_summary_list/", m_HeroName), false);

        m_Hero_Quest_WearingWeaponAndArmorList   = HeroData.select_list(Util.StringBuild("hero_inventory_0_list/", m_HeroName), false);
        
        m_Hero_Lord_WearingWeaponAndArmorList    = HeroData.select_list(Util.StringBuild("hero_inventory_1_list/", m_HeroName), false);
	}    
    //===================================
    void Create_HeroBuffIcon()
    {
        m_HeroBuff_First_Id                 = m_Hero_Summary_List[4];
        m_HeroBuff_Second_Id                = m_Hero_Summary_List[5];
        m_HeroBuff_Third_Id                 = m_Hero_Summary_List[6];
        
        // Only the first id is checked. When it is "0" all three icons are hidden. Otherwise all
        // three are shown, and the second and third go through Display_AllyBuff whatever their
        // value.
        if(m_HeroBuff_First_Id.Equals("0"))
        {
            m_Img_AllanceBuff_First_Hero_Button.gameObject.SetActiveRecursively(false);
            m_Img_AllanceBuff_Second_Hero_Button.gameObject.SetActiveRecursively(false);
            m_Img_AllanceBuff_Third_Hero_Button.gameObject.SetActiveRecursively(false);
        }
        else
        {
            Display_AllyBuff(m_Img_AllanceBuff_First_Hero_Button, m_Img_AllanceBuff_First_Hero_Sprite, m_HeroBuff_First_Id);

            Display_AllyBuff(m_Img_AllanceBuff_Second_Hero_Button, m_Img_AllanceBuff_Second_Hero_Sprite, m_HeroBuff_Second_Id);

            Display_AllyBuff(m_Img_AllanceBuff_Third_Hero_Button, m_Img_AllanceBuff_Third_Hero_Sprite, m_HeroBuff_Third_Id);
        }
    }
    
    void Display_AllyBuff(tk2dButton allyBuff_Button, tk2dSprite allyBuff_Sprite, string skillFileId)
    {
        // One filename from the "skill_buff" table serves as the button's up, down and pressed
        // sprite and as the separate icon sprite.
        string fileName                     = TableData.select("skill_buff", skillFileId, "filename");

        PopSkillBuff p                      = GMPop.Get("PopSkillBuff") as PopSkillBuff;
        
        allyBuff_Button.gameObject.SetActiveRecursively(true);
        // When pressed, the button sends the message "Popup_SkillBuff" to this object, and that is
        // how Popup_SkillBuff gets called.
        allyBuff_Button.targetObject        = this.gameObject;
        allyBuff_Button.messageName         = "Popup_SkillBuff";
        allyBuff_Button.buttonUpSprite      = fileName;
        allyBuff_Button.buttonPressedSprite = fileName;
        allyBuff_Button.buttonDownSprite    = fileName;
        // Removing the handler before adding it leaves exactly one subscription, even though this
        // method runs on every appearance.
        allyBuff_Button.ButtonDownEvent    -= Extraction_SkillButtonNumber;
        allyBuff_Button.ButtonDownEvent    += Extraction_SkillButtonNumber;
        allyBuff_Button.UpdateSpriteIds();
        
        allyBuff_Sprite.spriteId            = allyBuff_Sprite.GetSpriteIdByName(fileName);
        
    }
    
    /// <summary>
    /// Runs on button down, before the button's message reaches Popup_SkillBuff, and records which
    /// buff slot was touched.
    /// </summary>
    void Extraction_SkillButtonNumber(tk2dButton sender)
    {
        SoundManager.SoundPlay_ByName("button_Touch");

		// Casts a ray from the mouse position through the main camera with a very long reach. The
		// hit collider's name identifies the pressed icon. When nothing is hit, the name from the
		// previous touch stays.
		Ray ray     = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit rayHit;
		if (Physics.Raycast(ray, out rayHit, 1e+08f))
		{
			m_TouchButton_Name = rayHit.collider.name;
		}

        // Compares the shown hero with the player's own hero name. For the player's own hero only
        // the timer kind is set. For another hero, that hero's name is stored as well.
        if(m_HeroName.Equals(HeroData.select("name", false)))
        {
            PopSkillBuff.whatKindSkillBuffTimer = "MyHeroBuffTime";
        }
        else
        {
            PopSkillBuff.whatKindSkillBuffTimer = "OtherHeroBuffTIme";
            PopSkillBuff.whoseSkillBuffTimer = m_HeroName;
        }
    }
    //========================================================================================
    void Popup_SkillBuff()
    {
        PopSkillBuff p       = GMPop.Get("PopSkillBuff") as PopSkillBuff;
        
        // Matches the recorded collider name against the three buff object names. If none match,
        // the id from the previous touch stays.
        if(m_TouchButton_Name.Equals("01_Img_AllanceBuff_First"))
        {
            m_TouchButton_SkillId       = m_HeroBuff_First_Id;
        }
        else if(m_TouchButton_Name.Equals("02_Img_AllanceBuff_Second"))
        {
            m_TouchButton_SkillId       = m_HeroBuff_Second_Id;
        }
        else if(m_TouchButton_Name.Equals("03_Img_AllanceBuff_Third"))
        {
            m_TouchButton_SkillId       = m_HeroBuff_Third_Id;
        }

        // The stored id string is parsed to int and given to the popup before it is shown.
        p.m_SkillID         = int.Parse(m_TouchButton_SkillId);

        gm.ShowPopUp("PopSkillBuff", false, null);
    }
    //========================================================================================
    #endregion
    //--------------------------------------------------------------------------------------------------
    #region ..::::: DisAppear
    //--------------------------------------------------------------------------------------------------
    public override void disappear()
    {  
        // Calls StatusData.IsTryPostTrue with this page's name when the page goes away.
        StatusData.IsTryPostTrue("PageHeroInfo"); 
    }
    #endregion
    #endregion
}
