/*
 * Displays one party slot in one of three states set by Lock, Open or Join. Each state
 * reconfigures the name, level, button sprite and caption, hero portrait, experience gauge and
 * background. Join caches the shown hero id and experience, so repeated calls redo table lookups
 * and gauge work only when something changed. Lock and Open clear the hero cache. Taps on the
 * portrait and on the manage button are forwarded with the slot's index to Delegate_HeroInfo and
 * Delegate_Modify.
 */
using UnityEngine;

public class PartySlot : MonoBehaviour {
    
    public IntValue_Delegate Delegate_HeroInfo;
    public IntValue_Delegate Delegate_Modify;

    /// <summary>
    /// Full-gauge value passed to Util.GageY along with each experience fraction.
    /// </summary>
    private static readonly int MAX_FULL_SIZE = 206;

    // Label Object
    private tk2dTextMesh Text_Name;
    private tk2dTextMesh Text_Level;
    public tk2dTextMesh Text_Button;

    private tk2dSprite Sprite_BG;           // · 슬롯의 배경 (이미지 변경)
    private tk2dSprite Sprite_Hero;         // · 있을 경우, 해당 슬롯의 영웅 초상화
    private tk2dSprite Sprite_Manage_Button;// · 선택 슬롯의 버튼 (텍스트 변경)
    private tk2dSlicedSprite Sliced_Exp_Gage;
    private GameObject Group_Lock;          // · 잠긴 슬롯일 때, 텍스트의 처리

    private tk2dSprite Sprite_Crystal;
    private tk2dTextMesh Text_Crystal;

    // Delegate..
    private PageManager mDelegate;
    public PageManager Delegate { set { mDelegate = value; } }

    // Delegate parameter
    private int mIndex;
    public int Index { set { mIndex = value; } }

    // SubHero 와 상관없이, 현재 배치 상태
    private string mState = "none";
    /// <summary>
    /// Starts as none and becomes lock, open or join as those methods run.
    /// </summary>
    public string State { get { return mState; } }

    // Expbar Update 중복 방지 
    private int mSubHeroID;
    /// <summary>
    /// A hero id of 0 means none is cached, and an mExp of -1 makes the next Join redraw the gauge.
    /// </summary>
    private long mExp = -1;

    // Hero Statistics
    public string HeroName;
    public string HeroLevel;
    public Color GradeColor;

    public int SlotNum;

    #region iOS 6, iPhone 5 devoted Slot...

    private void set_crystal_price(bool is_set)
    {
        // True moves the button label up and sets the button sprite's position and scale for the
        // price layout, then shows the crystal icon and count. False restores the plain layout and
        // hides them.
        if (is_set)
        {
            //활성화
            Text_Button.transform.localPosition = new Vector3(0.0f, 9.76f, -20.0f);
            Text_Button.scale = new Vector3(0.75f, 0.75f, 1.0f);

            Sprite_Manage_Button.transform.localPosition = new Vector3(3.367264f, -78.75784f, -20.0f);
            Sprite_Manage_Button.scale = new Vector3(1.0f, 1.15f, 1.0f);

            // Both crystal objects are toggled only when the count label was found.
            if (Text_Crystal)
            {
                Text_Crystal.gameObject.SetActive(true);
                Sprite_Crystal.gameObject.SetActive(true);
            }
        }
        else
        {
            //비활성화 
            Text_Button.transform.localPosition = new Vector3(0.0f, 0.0f, -20.0f);
            Text_Button.scale = new Vector3(0.85f, 0.85f, 1.0f);

            Sprite_Manage_Button.transform.localPosition = new Vector3(0.0f, -88.71118f, -20.0f);
            Sprite_Manage_Button.scale = new Vector3(1.0f, 0.95f, 1.0f);

            if (Text_Crystal)
            {
                Text_Crystal.gameObject.SetActive(false);
                Sprite_Crystal.gameObject.SetActive(false);
            }
        }
    }
    #endregion

    void Awake()
    {
		#region iOS 6, iPhone 5 devoted Slot...
		Sprite_BG = this.gameObject.GetComponent<tk2dSprite>();
		#endregion
		
        Sprite_Manage_Button = Util.FindComponent<tk2dSprite>(gameObject, "06_Manage_Button", false);
        Sprite_Hero = Util.FindComponent<tk2dSprite>(gameObject, "05_Sprite_Hero", false);
        Sprite_Crystal = Util.FindComponent<tk2dSprite>(gameObject, "02_Sprite_Crystal", false);

        Text_Name = Util.FindComponent<tk2dTextMesh>(gameObject, "01_Text_Name", false);
        Text_Level = Util.FindComponent<tk2dTextMesh>(gameObject, "02_Text_Level", false);
        Text_Button = Util.FindComponent<tk2dTextMesh>(gameObject, "01_Text_Button", false);
        Text_Crystal = Util.FindComponent<tk2dTextMesh>(gameObject, "02_Text_Crystal", false);


        // The portrait child carries both the sprite and the button that opens hero info.
        tk2dButton heroButton = Util.FindComponent<tk2dButton>(gameObject, "05_Sprite_Hero", false);
        heroButton.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(ButtonUpEvent_HeroInfo);


        tk2dButton manageButton = Util.FindComponent<tk2dButton>(gameObject, "06_Manage_Button", false);
        manageButton.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(ButtonUpEvent_Modify);

        Sliced_Exp_Gage = Util.FindComponent<tk2dSlicedSprite>(gameObject, "03_Exp_Gage", false);

        Group_Lock = Util.FindComponent<GameObject>(gameObject, "00_Block", false);

    }

    public void SetRedButton()
    {
        Sprite_Manage_Button.spriteId = Sprite_Manage_Button.GetSpriteIdByName("01_Inven_perfrom03");
    }

    public void SetBlueButton()
    {
        Sprite_Manage_Button.spriteId = Sprite_Manage_Button.GetSpriteIdByName("01_Inven_perfrom02");
    }

    public void SetGreenButton()
    {
        Sprite_Manage_Button.spriteId = Sprite_Manage_Button.GetSpriteIdByName("01_Inven_perfrom04");
    }

    public void Lock(string crystal_count)
    {
        mState = "lock";
        // Clearing the cached hero makes the next Join reload the name, level and portrait, even
        // for the same id.
        mSubHeroID = 0;

        if (Group_Lock != null)
            Group_Lock.SetActiveRecursively(true);

        // LockSlot Text..
        Text_Name.text = string.Empty;
        Text_Name.Commit();

        SetGreenButton();
        set_crystal_price(true);

        // Only the exact string 0 selects the first caption; the price label shows X followed by
        // the count either way.
        if (crystal_count.Equals("0"))
            Util.Text(Text_Button, "免费开启");
        else
            Util.Text(Text_Button, "解除锁定");
        
        Util.Text(Text_Level, string.Empty);
        if (Text_Crystal)
        {
            Util.Text(Text_Crystal, "X " + crystal_count);
        }

        // Portrait and gauge are hidden in both the lock and open states.
        Sprite_Hero.gameObject.SetActiveRecursively(false);
        Sliced_Exp_Gage.gameObject.SetActiveRecursively(false);

        Sprite_BG.spriteId = Sprite_BG.GetSpriteIdByName("02_Party_explain01");
    }

    public void Open()
    {
        mState = "open";
        mSubHeroID = 0;

        set_crystal_price( false );

        if (Group_Lock != null)
            Group_Lock.SetActiveRecursively(false);

        Text_Name.text = "安排";
        Text_Name.color = Color.green;
        Text_Name.Commit();

        Util.Text(Text_Button, "组成");
        Util.Text(Text_Level, string.Empty);

        SetBlueButton();

        Sprite_Hero.gameObject.SetActiveRecursively(false);
        Sliced_Exp_Gage.gameObject.SetActiveRecursively(false);

        Sprite_BG.spriteId = Sprite_BG.GetSpriteIdByName("02_Party_explain01");
    }

    public void Join(int subHeroId, long exp, bool isRealJoin = true)
    {
        mState = "join";

        set_crystal_price(false);

        if (Group_Lock != null)
            Group_Lock.SetActiveRecursively(false);

        Sliced_Exp_Gage.gameObject.SetActiveRecursively(true);
        Sprite_Hero.gameObject.SetActiveRecursively(true);

        // isRealJoin only picks the active or the plain background; all other setup is the same.
        if (isRealJoin)
            Sprite_BG.spriteId = Sprite_BG.GetSpriteIdByName("02_Party_explain01_active");
        else
            Sprite_BG.spriteId = Sprite_BG.GetSpriteIdByName("02_Party_explain01");

        // Skips the table lookups when the same hero is already shown; a new hero resets mExp to
        // -1 so the gauge below is redrawn.
        if (mSubHeroID != subHeroId)
        {
            mSubHeroID = subHeroId;
            // Get hero infomation
            int level = TableData.select_int("subhero", subHeroId, "level");
            int grade = TableData.select_int("subhero", subHeroId, "grade");
            HeroLevel = level.ToString();
            HeroName = TableData.select("subhero", subHeroId, "name");
            GradeColor = EventManager.Color_Grade(grade);

            Text_Name.text = HeroName;
            Text_Name.color = GradeColor;
            Text_Name.Commit();

            Util.Text(Text_Level, ("Lv. " + level));
            Util.Text(Text_Button, "变更");
            
            SetBlueButton();
            Sprite_Hero.spriteId = Sprite_Hero.GetSpriteIdByName(TableData.select("subhero", subHeroId, "filename"));
            mExp = -1;
        }

        // The fraction is the experience past the previous level's needExp over the span up to
        // this level's needExp. E.g. at level 3, with needExp 100 at level 2 and 300 at level 3,
        // an exp of 200 gives 0.5.
        if (mExp != exp)
        {
            mExp = exp;
            int level = TableData.select_int("subhero", subHeroId, "level");
            long nowLevelExp = TableData.select_long("level_sub", level, "needExp");
            long prevLevelExp = 0;
            // Level 1 has no previous row, so its span starts at 0.
            if (level != 1)
                prevLevelExp = TableData.select_long("level_sub", level - 1, "needExp");
            Util.GageY(Sliced_Exp_Gage, (float)(exp - prevLevelExp) / (float)(nowLevelExp - prevLevelExp), MAX_FULL_SIZE, 0.0f);
        }
    }

    private void ButtonUpEvent_HeroInfo(tk2dButton sender)
    {
        // mIndex comes from the Index setter and stays 0 if it was never set.
        if (Delegate_HeroInfo != null)
            Delegate_HeroInfo( mIndex );
    }

    private void ButtonUpEvent_Modify(tk2dButton sender)
    {
        if (Delegate_Modify != null)
            Delegate_Modify( mIndex );
    }
}
