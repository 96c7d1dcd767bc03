/*
 * Drives the quest-zone selection page. Its seven zone rows are split across two tabs: zones 1 to
 * 6 on the first, zone 7 on the second. Each row shows either an unlocked illustration button or a
 * closed sign with the entry level. Awake binds the scene objects by name, willAppear builds the
 * scroller once and opens the first tab, and Display_Quests picks each row's state from the hero's
 * quest_zone_list and level checked against the questzone table. A tap that is not part of a
 * scroll drag stores the one-based zone id and moves to PageQuest. A three-step tutorial popup
 * chain advances through tutorialStep each time a popup closes.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageQuestZone : PageManager
{
	/* Static Variables */
	public static readonly int MAX_QUEST_ZONE = 7;
	
	/// <summary>
	/// Indexed by zone number minus one; the closed-sign, closed-name and limit-level arrays stay
	/// null at index 0 because Awake skips zone 1, which has no closed sign.
	/// </summary>
	private GameObject[] Group_Enable_Row  = new GameObject  [MAX_QUEST_ZONE];
	private GameObject[] Group_Disable_Row = new GameObject  [MAX_QUEST_ZONE];
	private tk2dTextMesh[] Textes_ZoneName_Enable = new tk2dTextMesh[MAX_QUEST_ZONE];
	private tk2dTextMesh[] Textes_ZoneName_Disable = new tk2dTextMesh[MAX_QUEST_ZONE];
	private tk2dTextMesh[] Textes_Limit_Level = new tk2dTextMesh[MAX_QUEST_ZONE];
	private tk2dButton[] Buttons_Select_Zone = new tk2dButton[MAX_QUEST_ZONE];
	private GameObject Grouup_Scroll;
	private tk2dTextMesh Text_Button_01, Text_Button_02;
	private tk2dSprite Button_Select_01, Button_Select_02;

	private Scroller mScroller;
	private GameObject Layer_TouchArea;

	/*** 튜토리얼 ***/
	private GameObject m_LockAll;
	private tk2dSprite m_Button_OutLine;
	private GameObject m_Act_Scene;
	/// <summary>
	/// Looked up on the same "05_Button_OutLine" object as m_Button_OutLine, so fading it fades the
	/// tutorial outline.
	/// </summary>
	private FadeSprite m_QuestButton_FadeSprite;
	private PopAnnouncement_Small popAnnouncement_Small;
	private int m_SceneKind;

	// 팝업창 스탭
	private enum TutorialStep
	{
		None,
		Step_01,
		Step_02,
		Step_03,
	}
	/// <summary>
	/// Starts as None, so PopUp_disappear ignores popups closed outside the tutorial.
	/// </summary>
	TutorialStep tutorialStep;



	/* Initialize */
	void Awake()
	{
		// 인스펙터에 등록되어 있는 레이어 터치 에어리어 게임 오브젝트.
		Layer_TouchArea = this.FindComponent<GameObject> ("03_Scroll_TouchArea");
		for (int i = 0; i < MAX_QUEST_ZONE; i++)
		{
			// Two-digit object suffix, e.g. i = 0 gives "01" and i = 6 gives "07".
			string j = string.Format ("{0:00}", i + 1);
			Group_Enable_Row[i] = this.FindComponent<GameObject> (j + "_Act_Scene");
			Textes_ZoneName_Enable[i] = FindComponent<tk2dTextMesh> ("04_Text_AreaName_" + j);
			// 잠근 간판.
			if (i > 0)
			{
				Group_Disable_Row [i] = this.FindComponent<GameObject> (j + "_Act_Scene_Closed");
				Textes_ZoneName_Disable [i] = this.FindComponent<tk2dTextMesh> ("04_Text_AreaName_Close_" + j);
				Textes_Limit_Level[i] = this.FindComponent<tk2dTextMesh> ("05_Text_LimitLevel_" + j);
			}
			Buttons_Select_Zone[i] = this.FindComponent<tk2dButton> ("03_Illustration_Button_" + j);
			// Every row shares one handler; the tag set below, BUTTON_ plus the zero-based index,
			// is what lets the handler tell the rows apart.
			Buttons_Select_Zone[i].ButtonUpEvent += ButtonUpEvent_Select_Zone;
			Buttons_Select_Zone[i].tag = StatusData.BUTTON_ + i.ToString();
			Buttons_Select_Zone[i].targetObject = null;
			Buttons_Select_Zone[i].messageName = null;
			Buttons_Select_Zone[i].targetScale = 0.99f;
			Buttons_Select_Zone[i].buttonDownSprite = string.Empty;
			Buttons_Select_Zone[i].buttonPressedSprite = string.Empty;
			Buttons_Select_Zone[i].buttonUpSprite = string.Empty;
		}
		Text_Button_01 = this.FindComponent<tk2dTextMesh> ("Text_Name_01");
		Text_Button_02 = this.FindComponent<tk2dTextMesh> ("Text_Name_02");
		Button_Select_01 = this.FindComponent<tk2dSprite> ("Selected_Button_01");
		Button_Select_02 = this.FindComponent<tk2dSprite> ("Selected_Button_02");
		m_LockAll = FindComponent<GameObject> ("9999_LockAll");
		m_Button_OutLine = this.FindComponent<tk2dSprite>("05_Button_OutLine");
		m_Act_Scene = this.FindComponent<GameObject> ("01_Act_Scene");
		m_QuestButton_FadeSprite = this.FindComponent<FadeSprite>("05_Button_OutLine");
	}

	private void ButtonUpEvent_Select_Zone (tk2dButton sender)
	{
		// A touch that moved the scroller is treated as a drag, so sliding over a row does not
		// open it.
		if (!mScroller.isMovedScroll())
		{
			// 버튼 인덱스 
			int index = StatusData.getButtonIndex (sender);
			// 버튼 인덱스에 1을 더해서 선택한 존 ID로 저장한다.
			HeroData.update ("select_quest_zone_id", (index + 1).ToString ());
			// 페이지를 퀘스트 페이지로 바꾼다.
			gm.MoveToPage ("PageQuest", 0.25f);
			SoundManager.Play ("button_Touch", 0f);
		}
	}

	public override void willAppear ()
	{
		// Only null on the first appearance; the scroller is added once, and the touch-area object
		// is handed to it and destroyed, so later calls skip this block.
		if (Grouup_Scroll == null)
		{
			// 스크롤 넣기.
			this.mScroller = AddComponent<Scroller> ("02_QuestZone_Scroll");
			Grouup_Scroll = mScroller.gameObject;
			this.mScroller.enable = true;
			this.mScroller.Delegate = this;
			mScroller.touchArea = Layer_TouchArea;
			Destroy (Layer_TouchArea);
			Layer_TouchArea = null;
		}
		// 첫 번째 버튼을 누른다. 
		Touched_Button_1 ();
		// 셋업 락 게임 오브젝트를 비활성화 한다.
		m_LockAll.SetActiveRecursively(false);
		// 버튼 아웃라인을 비활성화 한다
		m_Button_OutLine.gameObject.SetActiveRecursively(false);
	}

	public override void appear ()
	{
		SoundManager.Play ("Quest_View", 0f);
	}

	/// <summary>
	/// Scrolling stays off while any popup is shown on this page.
	/// </summary>
	public override void PopUp_willAppear()
	{
		// 스크롤 정지시킨다.
		mScroller.enable = false;
	}

	public override void Post_Before_Appear ()
	{
		// 서버에 데이터를 보낸다.
		gm.URL(Util.Post("do", "quests", "cmd", "zn"));
	}

	void Check_TutorialStart()
	{
		// 스크롤 세팅한다.
		mScroller.enable = true;
		int level = HeroData.select_int ("level");
		// The tutorial chain starts only for a level-1 hero whose is_tutorial value is 0.
		int is_tutorial = HeroData.select_int ("is_tutorial");
		// 만약 레벨이 1이고 튜토리얼이 0일 경우.
		if (level == 1 && is_tutorial == 0)
		{
			Popup_Tutorial_Start();
		}
	}

	// 스탭 01
	void Popup_Tutorial_Start ()
	{
		// 스탭을 설정해준다.
		tutorialStep = TutorialStep.Step_01;
		// 팝업을 띄운다.
		popAnnouncement_Small
			= (PopAnnouncement_Small)GMPop.Get("PopAnnouncement_Small");
		popAnnouncement_Small.m_Text_Title = "教程";
		popAnnouncement_Small.m_Text_Contents = "此处显示可以进行的征程.";
		gm.ShowPopUp("PopAnnouncement_Small");
	}
	// 스탭 02 튜토리얼에 대한 상세 설명
	void Popup_TutorialStep_02 ()
	{
		tutorialStep = TutorialStep.Step_02;
		popAnnouncement_Small = (PopAnnouncement_Small)GMPop.Get("PopAnnouncement_Small");
		popAnnouncement_Small.m_Text_Title = "教程";
		popAnnouncement_Small.m_Text_Contents = "点击进入\"光荣的开始\"";
		gm.ShowPopUp("PopAnnouncement_Small");
	}
	// 스탭 03 할 일 처리하는 부분
	void Popup_TutorialStep_03 ()
	{
		// Final step: scrolling stops, the outline around the quest button fades in, and the
		// full-screen lock object is shown.
		tutorialStep = TutorialStep.Step_03;
		mScroller.enable = false;

		m_Button_OutLine.gameObject.SetActiveRecursively(true);
		m_QuestButton_FadeSprite.StartFadeEvent(true, 1f);
		m_LockAll.SetActiveRecursively(true);
	}

	public override void PopUp_disappear ()
	{
		// Closing a tutorial popup opens the next one: Step_01 leads to Step_02, Step_02 to
		// Step_03, and Step_03 only turns scrolling back on.
		switch (tutorialStep)
		{
			// 팝업을 없앤 후 스탭을 증가시킨다.
		case TutorialStep.Step_01: Popup_TutorialStep_02(); break;
		case TutorialStep.Step_02: Popup_TutorialStep_03(); break;
		case TutorialStep.Step_03: mScroller.enable = true; break;
		}
	}

	// 첫 번째 시즌
	void Touched_Button_1 ()
	{
		EventManager.Change_TextMesh (Text_Button_01, "第1幕", Color.white);
		EventManager.Change_TextMesh (Text_Button_02, "第2幕", Color.white);
		Button_Select_01.gameObject.SetActiveRecursively (true);
		Button_Select_02.gameObject.SetActiveRecursively (false);
		m_SceneKind = 1;
		Display_Quests ();
	}
	// 두 번째 시즌
	void Touched_Button_2 ()
	{
		EventManager.Change_TextMesh (Text_Button_01, "第1幕", Color.white);
		EventManager.Change_TextMesh (Text_Button_02, "第2幕", Color.white);
		Button_Select_02.gameObject.SetActiveRecursively (true);
		Button_Select_01.gameObject.SetActiveRecursively (false);
		m_SceneKind = 2;
		Display_Quests ();
	}

	void Display_Quests ()
	{
		// 유저가 가지고 있는 zone들.
		List<string> zoneList = HeroData.select_list("quest_zone_list");
		// The list holds two entries per owned zone, so 8 entries means 4 zones.
		int zoneList_Count = zoneList.Count / 2;
		int herolevel = HeroData.select_int("level");
		
		// Tab 1 shows zones 1 to 6 and hides both versions of the zone 7 row.
		if (m_SceneKind == 1)
		{
			Group_Enable_Row [6].gameObject.SetActiveRecursively (false);
			Group_Disable_Row [6].gameObject.SetActiveRecursively (false);
			for (int i = 0; i < 6; i++)
			{
				string id = (i + 1).ToString ();
				string name = TableData.select ("questzone", id, "name");
				int zoneLevel = TableData.select_int ("questzone", id, "level");
				// A zone opens only if it is owned and the hero meets its table level; e.g. with 3
				// owned zones, hero level 10 and zone 3 needing 12, zone 3 shows the closed sign.
				if (i < zoneList_Count && herolevel >= zoneLevel)
				{
					Group_Enable_Row [i].gameObject.SetActiveRecursively (true);
					Textes_ZoneName_Enable [i].text = name;
					Textes_ZoneName_Enable [i].Commit();
					if (i > 0)
					{
						Group_Disable_Row [i].gameObject.SetActiveRecursively (false);
					}
				}
				else
				{
					// Zone 1 has no closed sign, so a locked zone 1 keeps whatever state its row
					// already had.
					if (i > 0)
					{
						Group_Enable_Row [i].gameObject.SetActiveRecursively(false);
						Group_Disable_Row [i].gameObject.SetActiveRecursively(true);
						Textes_ZoneName_Disable[i].text = name;
						Textes_ZoneName_Disable[i].Commit();
						// The level text is the prefix followed by the table's level string for
						// this zone.
						string zonemsg = Util.SB(new string[] {"进入等级 ", TableData.select("questzone", id, "level")});
						Textes_Limit_Level[i].text = zonemsg;
						Textes_Limit_Level[i].Commit();
					}
				}
			}
			// Tab 1 scrolls over a limit of HEIGHT(920); tab 2 uses HEIGHT(0) because it shows a
			// single row.
			this.mScroller.limitY = HEIGHT(920);
			this.mScroller.init();
		}
		// 두 개의 스탭이 있는 데 여기는 다른 스탭
		else
		{
			string name = TableData.select ("questzone", "7", "name");
			// Zone 1 has only an enabled row, so only that one is hidden here.
			Group_Enable_Row [0].gameObject.SetActiveRecursively (false);
			// 첫 번째 스탭 이외 전부 비활성화
			for (int i = 1; i < MAX_QUEST_ZONE - 1; i++)
			{
				Group_Enable_Row [i].gameObject.SetActiveRecursively (false);
				Group_Disable_Row [i].gameObject.SetActiveRecursively (false);
			}
			// 일곱 번째 존이 열려 있다면
			if (zoneList_Count == 7)
			{
				Group_Enable_Row [6].gameObject.SetActiveRecursively (true);
				Group_Disable_Row [6].gameObject.SetActiveRecursively (false);
				Textes_ZoneName_Enable[6].text = name;
				Textes_ZoneName_Enable[6].Commit();
			}
			else
			{
				Group_Enable_Row [6].gameObject.SetActiveRecursively (false);
				Group_Disable_Row[6].gameObject.SetActiveRecursively(true);
				Textes_ZoneName_Disable[6].text = name;
				Textes_ZoneName_Disable[6].Commit();
				string zonemsg = Util.SB(new string[] {"进入等级 ", TableData.select("questzone", "7", "level")});
				Textes_Limit_Level[6].text = zonemsg;
				Textes_Limit_Level[6].Commit();
			}
			this.mScroller.limitY = HEIGHT(0);
			this.mScroller.init();
		}
		// The tutorial outline is hidden after every redraw, so switching tabs clears it.
		m_Button_OutLine.gameObject.SetActiveRecursively(false);
	}
}
