/*
 * Shows the current hero's buffs as tappable icons with countdowns: three ally buffs, plus up to
 * 25 of the hero's own buff slots. Awake caches the UI pieces by name. willAppear, which
 * success_Recv_Data reruns, reads HeroData, lays out the icons and then builds the alarms. Update
 * refreshes every countdown about once a second, and an alarm reaching zero posts a "mybfI"
 * request. A tap first runs Extraction_SkillButtonNumber to record the touched slot, then the
 * button's "Popup_SkillBuff" message opens PopSkillBuff with the matching skill id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// PageManager를 상속하여 Page 패턴화 된 PageSkillBuff.
/// </summary>
public class PageSkillBuff : PageManager
{
	/// <summary>
	/// Buff MaxCount.
	/// </summary>
	private const int MAX_BUFFCOUNT = 25;

	/// <summary>
	/// Buff GameObject.
	/// </summary>
	private GameObject[] m_BuffObjects;

	/// <summary>
	/// Buff Sprite.
	/// </summary>
	private tk2dButton[] skillButton_SkillImages;
	private tk2dButton[] skillButton_ItemImages;

	private tk2dSprite[] skillSprite_SkillImages;
	private tk2dSprite[] skillSprite_ItemImages;

	/// <summary>
	/// Buff_RemainTime.
	/// </summary>
	private tk2dTextMesh[] skillTextMeshs;

	/// <summary>
	/// Hero Name.
	/// </summary>
	private string m_HeroName;

	/// <summary>
	/// HeroBuff GameObject.
	/// </summary>
	private GameObject m_Text_Title_HeroName;
	private tk2dTextMesh m_Text_Alliance_Number;

	/// <summary>
	/// HeroBuff Buff Id.
	/// </summary>
	private string m_HeroBuff_First_Id;
	private string m_HeroBuff_Second_Id;
	private string m_HeroBuff_Third_Id;

	/// <summary>
	/// HeroBuff Buff RemainTime
	/// </summary>
	private tk2dTextMesh m_Text_HeroBuff_Situation_Top;

	/// <summary>
	/// HeroBuff Sprite & Button Sprite.
	/// </summary>
	private tk2dButton m_Img_AllanceBuff_First_Hero_Button;
	private tk2dSprite m_Img_AllanceBuff_First_Hero_Sprite;

	private tk2dButton m_Img_AllanceBuff_Second_Hero_Button;
	private tk2dSprite m_Img_AllanceBuff_Second_Hero_Sprite;

	private tk2dButton m_Img_AllanceBuff_Third_Hero_Button;
	private tk2dSprite m_Img_AllanceBuff_Third_Hero_Sprite;

	/// <summary>
	/// HeroBuff RemainTime.
	/// </summary>
	private tk2dTextMesh m_Img_AllanceBuff_First_Hero_Text;
	private tk2dTextMesh m_Img_AllanceBuff_Second_Hero_Text;
	private tk2dTextMesh m_Img_AllanceBuff_Third_Hero_Text;

	/// <summary>
	/// One-based slot number taken from the first two characters of the touched object's parent
	/// name. For example, "07_HeroBuff" gives 7, and Popup_SkillBuff subtracts 1 from it.
	/// </summary>
	private int m_TouchBuffButton_Number;

	private string m_TouchButton_SkillId;
	private string m_TouchButton_Name;

	/// <summary>
	/// Timer.
	/// </summary>
	private float m_Timer;

	/// <summary>
	/// Buff List.
	/// </summary>
	private int Buff_Count;
	/// <summary>
	/// Always holds 25 entries, one per slot and in slot order, whatever Buff_Count is.
	/// </summary>
	private List<string> m_BuffSkillIDs;

	/// <summary>
	/// Indices 0 to 2 belong to the three ally buffs. Index 3+i belongs to own-buff slot i.
	/// </summary>
	private Alarm[] m_SkillRemainTimeAlarm;

	private float m_TimeChecker;
	private GameObject m_TopInfo;

	// Use this for initialization
	private void Awake()
	{
		// 3 ally alarms plus 25 own-buff alarms gives 28. The alarms stay null until Set_SkillTime
		// fills them.
		m_SkillRemainTimeAlarm = new Alarm[3 + MAX_BUFFCOUNT];
		
		m_BuffObjects = new GameObject[MAX_BUFFCOUNT];
		skillButton_SkillImages = new tk2dButton[MAX_BUFFCOUNT];
		skillButton_ItemImages = new tk2dButton[MAX_BUFFCOUNT];
		skillSprite_SkillImages = new tk2dSprite[MAX_BUFFCOUNT];
		skillSprite_ItemImages = new tk2dSprite[MAX_BUFFCOUNT];
		skillTextMeshs = new tk2dTextMesh[MAX_BUFFCOUNT];

		m_Text_Title_HeroName = Util.FindComponent<GameObject>(gameObject, "01_Text_Title_HeroName");
		m_Text_Alliance_Number = Util.FindComponent<tk2dTextMesh>(gameObject, "00_Text_Alliance_Number");
		m_Text_HeroBuff_Situation_Top = Util.FindComponent<tk2dTextMesh>(gameObject, "02_Text_HeroBuff_Situation_Top");
		
		m_Img_AllanceBuff_First_Hero_Button = Util.FindComponent<tk2dButton>(gameObject, "0001_Img_AllanceBuff_First_Hero");
		m_Img_AllanceBuff_First_Hero_Sprite = Util.FindComponent<tk2dSprite>(gameObject, "0001_Img_AllanceBuff_First_Hero");
		
		m_Img_AllanceBuff_Second_Hero_Button = Util.FindComponent<tk2dButton>(gameObject, "0002_Img_AllanceBuff_Second_Hero");
		m_Img_AllanceBuff_Second_Hero_Sprite = Util.FindComponent<tk2dSprite>(gameObject, "0002_Img_AllanceBuff_Second_Hero");
		
		m_Img_AllanceBuff_Third_Hero_Button = Util.FindComponent<tk2dButton>(gameObject, "0003_Img_AllanceBuff_Third_Hero");
		m_Img_AllanceBuff_Third_Hero_Sprite = Util.FindComponent<tk2dSprite>(gameObject, "0003_Img_AllanceBuff_Third_Hero");
		
		m_Img_AllanceBuff_First_Hero_Text = Util.FindComponent<tk2dTextMesh>(gameObject, "0001_Img_AllanceBuff_First_Hero_Text");
		m_Img_AllanceBuff_Second_Hero_Text = Util.FindComponent<tk2dTextMesh>(gameObject, "0002_Img_AllanceBuff_Second_Hero_Text");
		m_Img_AllanceBuff_Third_Hero_Text = Util.FindComponent<tk2dTextMesh>(gameObject, "0003_Img_AllanceBuff_Third_Hero_Text");

		for (int i = 0; i < MAX_BUFFCOUNT; i++)
		{
			// Slot objects are found by the names "01_HeroBuff" through "25_HeroBuff", because (i
			// + 1).ToString("00") zero-pads the number.
			m_BuffObjects[i] = FindComponent<GameObject>(Util.SB((i + 1).ToString("00"), "_HeroBuff"));
			// Each slot holds both a skill-image button and a potion-image button.
			// Display_AllyBuff(int) shows exactly one of them.
			skillButton_SkillImages[i] = m_BuffObjects[i].transform.FindChild("Button_HeroBuff_SkillImage").GetComponent<tk2dButton>();
			skillButton_ItemImages[i] = m_BuffObjects[i].transform.FindChild("Button_HeroBuff_PosionImage").GetComponent<tk2dButton>();
			
			skillSprite_SkillImages[i] = m_BuffObjects[i].transform.FindChild("Button_HeroBuff_SkillImage").GetComponent<tk2dSprite>();
			skillSprite_ItemImages[i] = m_BuffObjects[i].transform.FindChild("Button_HeroBuff_PosionImage").GetComponent<tk2dSprite>();
			
			skillTextMeshs[i] = m_BuffObjects[i].transform.FindChild("Buff_Remain_Time").GetComponent<tk2dTextMesh>();
		}
	}
	
	// Update is called once per frame
	private void Update()
	{
		m_TimeChecker += Time.deltaTime;

		// Frame time adds up until it passes one second. Then all 28 countdowns refresh and the
		// total resets to zero, dropping the remainder, so 1.02 seconds becomes 0.
		if (m_TimeChecker > 1)
		{
			// Before willAppear runs, these alarms are null, and Display_ReduceBuildTimer's empty
			// catch absorbs the exception that results.
			Display_ReduceBuildTimer(m_SkillRemainTimeAlarm[0], m_Img_AllanceBuff_First_Hero_Text);
			Display_ReduceBuildTimer(m_SkillRemainTimeAlarm[1], m_Img_AllanceBuff_Second_Hero_Text);
			Display_ReduceBuildTimer(m_SkillRemainTimeAlarm[2], m_Img_AllanceBuff_Third_Hero_Text);
			
			// Own-buff slots use the minute format, matching Skill_RemainTime(tk2dTextMesh, int),
			// so later ticks look like the first display.
			for (int i = 0; i < MAX_BUFFCOUNT; i++)
				Display_ReduceBuildTimer(m_SkillRemainTimeAlarm[3+i], skillTextMeshs[i], true);
			
			m_TimeChecker = 0.0f;
		}
	}
	
	/// <summary>
	/// Displays the reduce build timer.
	/// </summary>
	/// <param name='alarm'>
	/// Alarm.
	/// </param>
	/// <param name='display_TextMesh'>
	/// Display_ text mesh.
	/// </param>
	private void Display_ReduceBuildTimer(Alarm alarm, tk2dTextMesh display_TextMesh, bool isMinute = false)
	{
		try
		{
			// The text is rewritten only when alarm.update() returns true, and from alarm.setp.
			if (alarm.update())
			{
				if (isMinute)
				{
					// These Time_hms flags match the own-buff initial display. The else branch
					// matches the ally-buff display in Skill_RemainTime.
					EventManager.Change_TextMesh(display_TextMesh, Util.Time_hms(alarm.setp, false, false, isMinute));
				}
				else
				{
					EventManager.Change_TextMesh(display_TextMesh, Util.Time_hms(alarm.setp, true, true, isMinute));
				}
				
				// After an update that leaves the alarm's time at 0, posts a "request" with
				// "mybfI" through gm.URL.
				if (alarm.time == 0)
				{
					gm.URL(Util.Post("request", "mybfI"));
				}
			}
		}
		catch (Exception)
		{
		}
	}
	
	private void MoveToHeroLobby()
	{
		gm.MoveToBack();
	}
	
	public override void Post_Before_Appear()
	{
		// Plays the "Buff_View" sound before the page appears.
		SoundManager.SoundPlay_ByName("Buff_View");
	}

	public override void willAppear()
	{
		Buff_Count = 0;
		
		m_HeroName = HeroData.select("name", false);
		// The first Buff_Count slots are shown and the rest hidden in Create_BuffIcon.
		Buff_Count = HeroData.select_int(Util.SB("buff_num"), false);

		UILabel UIlabel = m_Text_Title_HeroName.GetComponent<UILabel> ();
		UIlabel.text = m_HeroName;

		// Create_BuffIDs must run before Create_BuffIcon, because Display_AllyBuff(int) reads
		// m_BuffSkillIDs. Set_SkillTime runs last and replaces all 28 alarms with freshly read
		// times.
		Create_HeroBuffIcon();
		Create_BuffIDs();
		Create_BuffIcon();

		Set_SkillTime();
	}

	public override void appear()
	{
		
	}
	
	/// <summary>
	/// Refreshes the relation skill.
	/// </summary>
	public override void success_Recv_Data()
	{
		// Rebuilds names, icons, ids and alarms from the newly received data by running the whole
		// willAppear sequence again.
		willAppear();
	}

	private void Set_SkillTime()
	{
		// Fresh Alarm objects replace the old ones on every call, so countdowns restart from the
		// stored times.
		for (int i = 0; i < (3 + MAX_BUFFCOUNT); i++)
		{
			m_SkillRemainTimeAlarm[i] = new Alarm();
		}
		
			m_SkillRemainTimeAlarm[0].time = HeroData.select_time(Util.SB("ally_buff/remain_time/", m_HeroName, "/0"), true, false);
			m_SkillRemainTimeAlarm[1].time = HeroData.select_time(Util.SB("ally_buff/remain_time/", m_HeroName, "/1"), true, false);
			m_SkillRemainTimeAlarm[2].time = HeroData.select_time(Util.SB("ally_buff/remain_time/", m_HeroName, "/2"), true, false);
			
			for (int i=0; i < MAX_BUFFCOUNT; i++)
				m_SkillRemainTimeAlarm[3 + i].time = HeroData.select_time(Util.SB("buff/remain_time/", i.ToString()), true, false);
	}

	/// <summary>
	/// Heroes the buff create icon.
	/// </summary>
	private void Create_HeroBuffIcon()
	{
		m_HeroBuff_First_Id = HeroData.select(Util.SB("ally_buff/id/", m_HeroName, "/0"), false);
		m_HeroBuff_Second_Id = HeroData.select(Util.SB("ally_buff/id/", m_HeroName, "/1"), false);
		m_HeroBuff_Third_Id = HeroData.select(Util.SB("ally_buff/id/", m_HeroName, "/2"), false);

		// Only the first ally buff's remaining time decides visibility. When it is 0, all three
		// ally icons are hidden and the situation text is shown instead.
		if (HeroData.select_int(Util.SB("ally_buff/remain_time/", m_HeroName, "/0"), false) == 0)
		{
			m_Img_AllanceBuff_First_Hero_Button.gameObject.SetActiveRecursively(false);
			m_Img_AllanceBuff_Second_Hero_Button.gameObject.SetActiveRecursively(false);
			m_Img_AllanceBuff_Third_Hero_Button.gameObject.SetActiveRecursively(false);

			m_Text_HeroBuff_Situation_Top.gameObject.SetActiveRecursively(true);
		}
		else
		{
			m_Text_HeroBuff_Situation_Top.gameObject.SetActiveRecursively(false);

			m_Img_AllanceBuff_First_Hero_Button.gameObject.SetActiveRecursively(true);
			m_Img_AllanceBuff_Second_Hero_Button.gameObject.SetActiveRecursively(true);
			m_Img_AllanceBuff_Third_Hero_Button.gameObject.SetActiveRecursively(true);

			Display_AllyBuff(m_Img_AllanceBuff_First_Hero_Button, m_Img_AllanceBuff_First_Hero_Sprite, m_HeroBuff_First_Id);
			Display_AllyBuff(m_Img_AllanceBuff_Second_Hero_Button, m_Img_AllanceBuff_Second_Hero_Sprite, m_HeroBuff_Second_Id);
			Display_AllyBuff(m_Img_AllanceBuff_Third_Hero_Button, m_Img_AllanceBuff_Third_Hero_Sprite, m_HeroBuff_Third_Id);

			//HeroBuff RemainTime
			Skill_RemainTime(m_Img_AllanceBuff_First_Hero_Text, m_HeroName);
			Skill_RemainTime_Secound(m_Img_AllanceBuff_Second_Hero_Text, m_HeroName);
			Skill_RemainTime_Third(m_Img_AllanceBuff_Third_Hero_Text, m_HeroName);
		}
	}
	
	/// <summary>
	/// Displays the ally buff.
	/// </summary>
	/// <param name='buff_Button'>
	/// Buff_ button.
	/// </param>
	/// <param name='buff_Sprite'>
	/// Buff_ sprite.
	/// </param>
	/// <param name='skillFileId'>
	/// Skill file identifier.
	/// </param>
	private void Display_AllyBuff(tk2dButton buff_Button, tk2dSprite buff_Sprite, string skillFileId)
	{
		string skillFileName = TableData.select("skill_buff", skillFileId, "filename");

		// On click, tk2dButton sends messageName to targetObject, so a press on this icon calls
		// this page's Popup_SkillBuff.
		buff_Button.targetObject = gameObject;
		buff_Button.messageName = "Popup_SkillBuff";

		buff_Button.buttonUpSprite = skillFileName;
		buff_Button.buttonPressedSprite = skillFileName;
		buff_Button.buttonDownSprite = skillFileName;
		
		// Removing the handler before adding it keeps exactly one subscription, even though
		// willAppear runs repeatedly. Removing a delegate that was never added does nothing.
		buff_Button.ButtonDownEvent -= new tk2dButton.ButtonHandlerDelegate(Extraction_SkillButtonNumber);
		buff_Button.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(Extraction_SkillButtonNumber);
		
		// The button re-resolves its up, down and pressed sprite names into ids after they change.
		buff_Button.UpdateSpriteIds();
		
		buff_Sprite.spriteId = buff_Sprite.GetSpriteIdByName(skillFileName);
	}
	
	/// <summary>
	/// Displays the ally buff.
	/// </summary>
	/// <param name='n'>
	/// Buff index.
	/// </param>
	private void Display_AllyBuff(int n)
	{
		string skillFileName = TableData.select("skill_buff", m_BuffSkillIDs[n], "filename");
		
		tk2dButton buff_Button = null;
		tk2dSprite buff_Sprite = null;

		// A table filename containing "Portion" selects the potion button, and any other filename
		// selects the skill button. The chosen button is activated and the other hidden.
		if (skillFileName.Contains("Portion"))
		{
			skillButton_SkillImages[n].gameObject.SetActiveRecursively(false);
			skillButton_ItemImages[n].gameObject.SetActiveRecursively(true);
			
			buff_Button = skillButton_ItemImages[n];
			buff_Sprite = skillSprite_ItemImages[n];
		}
		else
		{
			skillButton_SkillImages[n].gameObject.SetActiveRecursively(true);
			skillButton_ItemImages[n].gameObject.SetActiveRecursively(false);
			
			buff_Button = skillButton_SkillImages[n];
			buff_Sprite = skillSprite_SkillImages[n];
		}
		
		buff_Button.targetObject = gameObject;
		buff_Button.messageName = "Popup_SkillBuff";
		
		buff_Button.buttonUpSprite = skillFileName;
		buff_Button.buttonPressedSprite = skillFileName;
		buff_Button.buttonDownSprite = skillFileName;
		
		buff_Button.ButtonDownEvent -= new tk2dButton.ButtonHandlerDelegate(Extraction_SkillButtonNumber);
		buff_Button.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(Extraction_SkillButtonNumber);

		buff_Button.UpdateSpriteIds();

		buff_Sprite.spriteId = buff_Sprite.GetSpriteIdByName(skillFileName);
	}
	
	/// <summary>
	/// Skills the remain time.
	/// </summary>
	/// <param name='skillTimer'>
	/// Skill timer.
	/// </param>
	/// <param name='heroNmae'>
	/// Hero nmae.
	/// </param>
	private void Skill_RemainTime(tk2dTextMesh skillTimer, string heroNmae)
	{		
		int timeSetp = HeroData.select_int(Util.SB("ally_buff/remain_time/", heroNmae, "/0"), false);
		// Same ally-buff format as Display_ReduceBuildTimer's non-minute branch, so the first text
		// matches later ticks.
		string time = Util.Time_hms(timeSetp, true, true, false);	
		
		EventManager.Change_TextMesh(skillTimer, time);
	}
	
	/// <summary>
	/// Skills the remain time_ secound.
	/// </summary>
	/// <param name='skillTimer'>
	/// Skill timer.
	/// </param>
	/// <param name='heroNmae'>
	/// Hero nmae.
	/// </param>
	private void Skill_RemainTime_Secound(tk2dTextMesh skillTimer, string heroNmae)
	{
		int timeSetp = HeroData.select_int(Util.SB("ally_buff/remain_time/", heroNmae, "/1"), false);
		string time = Util.Time_hms(timeSetp, true, true, false);
		
		EventManager.Change_TextMesh(skillTimer, time);
	}

	/// <summary>
	/// Skills the remain time_ third.
	/// </summary>
	/// <param name='skillTimer'>
	/// Skill timer.
	/// </param>
	/// <param name='heroNmae'>
	/// Hero nmae.
	/// </param>
	private void Skill_RemainTime_Third(tk2dTextMesh skillTimer, string heroNmae)
	{
		int timeSetp = HeroData.select_int(Util.SB("ally_buff/remain_time/", heroNmae, "/2"), false);
		string time = Util.Time_hms(timeSetp, true, true, false);
		
		EventManager.Change_TextMesh(skillTimer, time);
	}

	/// <summary>
	/// Extraction_s the skill button number.
	/// </summary>
	private void Extraction_SkillButtonNumber(tk2dButton sender)
	{
		SoundManager.SoundPlay_ByName("button_Touch");
		
		// The icon under the pointer is found by a raycast, because the sender alone does not give
		// the slot number used in Popup_SkillBuff.
		Ray touchPos = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast(touchPos, out hit, 100000000f))
		{
			// The slot comes from the first two characters of the hit object's parent name. A hit
			// on "Button_HeroBuff_SkillImage" under "03_HeroBuff" stores 3 and the child's name.
			m_TouchBuffButton_Number = int.Parse(hit.transform.parent.name.Remove(2));
			m_TouchButton_Name = hit.transform.name;
		}
		// Sets the static PopSkillBuff.whatKindSkillBuffTimer before the popup opens:
		// "MyHeroBuffTime" for the three ally buttons, "Normal" for the rest.
		if (sender.name.Equals(m_Img_AllanceBuff_First_Hero_Button.name) || sender.name.Equals(m_Img_AllanceBuff_Second_Hero_Button.name) || sender.name.Equals(m_Img_AllanceBuff_Third_Hero_Button.name))
		{
			PopSkillBuff.whatKindSkillBuffTimer = "MyHeroBuffTime";
		}
		else
		{
			PopSkillBuff.whatKindSkillBuffTimer = "Normal";
		}
	}
	
	/// <summary>
	/// Heros the buff create buff i ds.
	/// </summary>
	private void Create_BuffIDs()
	{
		m_BuffSkillIDs = new List<string>();

		string skillId;
		// Reads every index "buff/id/0" to "buff/id/24", including slots beyond Buff_Count, so
		// list index n lines up with slot n.
		for (int i=0; i < MAX_BUFFCOUNT; i++)
		{
			skillId = HeroData.select(Util.SB("buff/id/", i.ToString()), false);
			
			m_BuffSkillIDs.Add(skillId);
		}
	}
	
	/// <summary>
	/// Heros the buff create icon.
	/// </summary>
	private void Create_BuffIcon()
	{
		// Slots 0 through Buff_Count-1 get an icon and a countdown, and the remaining slots up to
		// 25 are hidden. For example, a Buff_Count of 4 shows slots 0 to 3.
		for (int i=0; i < Buff_Count; i++ )
		{
			m_BuffObjects[i].gameObject.SetActiveRecursively(true);
			Display_AllyBuff(i);
			Skill_RemainTime(skillTextMeshs[i], i);
		}
		
		for (int i=Buff_Count; i < MAX_BUFFCOUNT; i++)
		{
			m_BuffObjects[i].gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Popup_s the skill buff.
	/// </summary>
	private void Popup_SkillBuff()
	{
		PopSkillBuff skillBuff = (PopSkillBuff)GMPop.Get("PopSkillBuff");
		
		// Relies on Extraction_SkillButtonNumber having run at press time, before the click
		// message. The touched object's name picks an ally id, and otherwise the slot number
		// indexes the own-buff list.
		if (m_TouchButton_Name.Equals("0001_Img_AllanceBuff_First_Hero"))
		{
			m_TouchButton_SkillId = m_HeroBuff_First_Id;
		}
		else if (m_TouchButton_Name.Equals("0002_Img_AllanceBuff_Second_Hero"))
		{
			m_TouchButton_SkillId = m_HeroBuff_Second_Id;
		}
		else if (m_TouchButton_Name.Equals("0003_Img_AllanceBuff_Third_Hero"))
		{
			m_TouchButton_SkillId = m_HeroBuff_Third_Id;
		}
		else
		{
			// The slot number is one-based, so touching a child of "05_HeroBuff" reads
			// m_BuffSkillIDs[4].
			m_TouchButton_SkillId = m_BuffSkillIDs[m_TouchBuffButton_Number - 1];
		}
		// The stored id string is parsed as an integer before the popup is shown.
		skillBuff.m_SkillID = int.Parse(m_TouchButton_SkillId);
		gm.ShowPopUp("PopSkillBuff");
	}

	/// <summary>
	/// Skills the remain time.
	/// </summary>
	/// <param name='skillTimer'>
	/// Skill timer.
	/// </param>
	/// <param name='indexNumber'>
	/// Index number.
	/// </param>
	private void Skill_RemainTime(tk2dTextMesh skillTimer, int indexNumber)
	{
		// The value from select_time is cast to int, then formatted in minute form like the
		// own-buff ticks in Update.
		int timeSetp = (int)HeroData.select_time(Util.SB("buff/remain_time/", indexNumber.ToString()), true, false);
		string time = Util.Time_hms(timeSetp, false, false, true);

		EventManager.Change_TextMesh(skillTimer, time);
	}
}
