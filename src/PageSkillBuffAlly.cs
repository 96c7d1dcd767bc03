/*
 * Shows a hero's alliance: each ally's name, total rank and three buff icons, plus the viewed
 * hero's own three buffs with countdown timers. appear() rebuilds everything in a fixed order. It
 * counts the ally name slots, loads the names, shows that many rows, fills names and ranks, then
 * loads and draws buff icons and seeds the timers before sizing the scroller. Pressing a buff icon
 * first runs Extraction_SkillButtonNumber. That handler records the touched row and column from
 * the hit collider's name and sets PopSkillBuff's static owner fields. The button's message then
 * reaches Popup_SkillBuff, which uses that row and column to pick the skill id and open the popup.
 * Update refreshes the three timer texts about once a second after the first appear.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageSkillBuffAlly : PageManager
{
	/// <summary>
	/// Row objects, one per ally slot; only the first m_AllyHeroNumber are kept active, and the
	/// per-row arrays below are indexed by the same 0-based row.
	/// </summary>
	public GameObject[] m_AllyLsit;
	public tk2dTextMesh[] m_Ally_HeroRanking;
	public tk2dButton[] m_First_AllyBuff_Button;
	public tk2dSprite[] m_First_AllyBuff_Sprite;
	public tk2dButton[] m_Second_AllyBuff_Button;
	public tk2dSprite[] m_Second_AllyBuff_Sprite;
	public tk2dButton[] m_Third_AllyBuff_Button;
	public tk2dSprite[] m_Third_AllyBuff_Sprite;
	public tk2dTextMesh[] m_Text_NoAllyBuff;
	private GameObject m_Text_Title_HeroName;
	private tk2dTextMesh m_Text_Alliance_Number;
	private string m_HeroName;
	/// <summary>
	/// Row of the last touched buff: 0 means the viewed hero's own top buffs, and 1 or more is a
	/// 1-based ally row. It is parsed from the first two characters of the hit collider's name.
	/// </summary>
	private int m_TouchBuffButton_LineNumber;
	/// <summary>
	/// Buff column 1, 2 or 3, parsed from characters three and four of the hit collider's name.
	/// </summary>
	private int m_TouchBuffButton_ColumnNumber;
	private int m_AllyHeroNumber;
	private string m_TouchButton_SkillId;
	private string m_HeroBuff_First_Id;
	private string m_HeroBuff_Second_Id;
	private string m_HeroBuff_Third_Id;
	private tk2dTextMesh m_Text_HeroBuff_Situation_Top;
	private tk2dButton m_Img_AllanceBuff_First_Hero_Button;
	private tk2dSprite m_Img_AllanceBuff_First_Hero_Sprite;
	private tk2dButton m_Img_AllanceBuff_Second_Hero_Button;
	private tk2dSprite m_Img_AllanceBuff_Second_Hero_Sprite;
	private tk2dButton m_Img_AllanceBuff_Third_Hero_Button;
	private tk2dSprite m_Img_AllanceBuff_Third_Hero_Sprite;
	private tk2dTextMesh m_Img_AllanceBuff_First_Hero_Text;
	private tk2dTextMesh m_Img_AllanceBuff_Second_Hero_Text;
	private tk2dTextMesh m_Img_AllanceBuff_Third_Hero_Text;
	/// <summary>
	/// One countdown per own-buff slot (0, 1, 2), seeded by Set_SkillTime and drawn by Update.
	/// </summary>
	private Alarm[] m_SkillRemainTimeAlarm = new Alarm[3];
	/// <summary>
	/// Negative keeps Update idle; appear sets it to 0, which starts the one-second refresh cycle.
	/// </summary>
	private float m_TimeChecker = -1f;
	/// <summary>
	/// Rebuilt on every appear; index i matches ally row i and the entries of the three skill id
	/// lists.
	/// </summary>
	private List<string> m_AllyHeroNames;
	private List<string> m_FirstSkill_Id;
	private List<string> m_SecondSkill_Id;
	private List<string> m_ThirdSkill_Id;
	private Scroller mScroller;
	/// <summary>
	/// Scroll extent, built as a negative value in Disable_AllyHeroTabList and applied in
	/// InitScrollHeight.
	/// </summary>
	private float mScrollHeight;
	private GameObject Dumy_TouchArea;
	public CameraControl Camera_Control;
	private GameObject m_TopInfo;
	private GameObject m_ScrollList;
	public string HeroName
	{
		get
		{
			return this.m_HeroName;
		}
		set
		{
			this.m_HeroName = value;
		}
	}
	/// <summary>
	/// Alarms are created here so that Update and Set_SkillTime never see null slots. The top panel
	/// is parked far off to the side and the scroll list is deactivated; both stay that way until
	/// appear shows them.
	/// </summary>
	private void Awake()
	{
		for (int i = 0; i < 3; i++)
		{
			this.m_SkillRemainTimeAlarm[i] = new Alarm();
		}
		this.m_Text_Title_HeroName = Util.FindComponent<GameObject>(base.gameObject, "01_Text_Title_HeroName", false);
		this.m_Text_Alliance_Number = Util.FindComponent<tk2dTextMesh>(base.gameObject, "02_Text_Alliance_Number", false);
		this.m_Text_HeroBuff_Situation_Top = Util.FindComponent<tk2dTextMesh>(base.gameObject, "02_Text_HeroBuff_Situation_Top", false);
		this.m_Img_AllanceBuff_First_Hero_Button = Util.FindComponent<tk2dButton>(base.gameObject, "0001_Img_AllanceBuff_First_Hero", false);
		this.m_Img_AllanceBuff_First_Hero_Sprite = Util.FindComponent<tk2dSprite>(base.gameObject, "0001_Img_AllanceBuff_First_Hero", false);
		this.m_Img_AllanceBuff_Second_Hero_Button = Util.FindComponent<tk2dButton>(base.gameObject, "0002_Img_AllanceBuff_Second_Hero", false);
		this.m_Img_AllanceBuff_Second_Hero_Sprite = Util.FindComponent<tk2dSprite>(base.gameObject, "0002_Img_AllanceBuff_Second_Hero", false);
		this.m_Img_AllanceBuff_Third_Hero_Button = Util.FindComponent<tk2dButton>(base.gameObject, "0003_Img_AllanceBuff_Third_Hero", false);
		this.m_Img_AllanceBuff_Third_Hero_Sprite = Util.FindComponent<tk2dSprite>(base.gameObject, "0003_Img_AllanceBuff_Third_Hero", false);
		this.m_Img_AllanceBuff_First_Hero_Text = Util.FindComponent<tk2dTextMesh>(base.gameObject, "0001_Img_AllanceBuff_First_Hero_Text", false);
		this.m_Img_AllanceBuff_Second_Hero_Text = Util.FindComponent<tk2dTextMesh>(base.gameObject, "0002_Img_AllanceBuff_Second_Hero_Text", false);
		this.m_Img_AllanceBuff_Third_Hero_Text = Util.FindComponent<tk2dTextMesh>(base.gameObject, "0003_Img_AllanceBuff_Third_Hero_Text", false);
		this.mScroller = Util.AddComponent<Scroller>(base.gameObject, "04_Info_Window_Mid");
		this.Dumy_TouchArea = base.FindComponent<GameObject>("03_Scroll_TouchArea");
		this.Camera_Control = base.AddComponent<CameraControl>("05_Camera_Scroll");
		this.Camera_Control.gameObject.SetActiveRecursively(false);
		if (this.m_TopInfo == null)
		{
			this.m_TopInfo = base.FindComponent<GameObject>("03_Info_Window_Top");
			this.m_TopInfo.transform.position = new Vector2(10000f, 300f);
		}
		if (this.m_ScrollList == null)
		{
			this.m_ScrollList = base.FindComponent<GameObject>("04_Info_Window_Mid");
			this.m_ScrollList.SetActive(false);
		}
	}
	private void Update()
	{
		if (this.m_TimeChecker < 0f)
		{
			return;
		}
		// Frame times accumulate until they pass one second. For example, 0.4 + 0.4 + 0.3 = 1.1
		// triggers one refresh, and the counter resets to 0, dropping the extra 0.1.
		this.m_TimeChecker += Time.deltaTime;
		if (this.m_TimeChecker > 1f)
		{
			this.Display_ReduceBuildTimer(this.m_SkillRemainTimeAlarm[0], this.m_Img_AllanceBuff_First_Hero_Text);
			this.Display_ReduceBuildTimer(this.m_SkillRemainTimeAlarm[1], this.m_Img_AllanceBuff_Second_Hero_Text);
			this.Display_ReduceBuildTimer(this.m_SkillRemainTimeAlarm[2], this.m_Img_AllanceBuff_Third_Hero_Text);
			this.m_TimeChecker = 0f;
		}
	}
	private void Display_ReduceBuildTimer(Alarm alarm, tk2dTextMesh display_TextMesh)
	{
		// The text is rewritten only when alarm.update() returns true; otherwise the previous
		// display stays.
		if (alarm.update())
		{
			EventManager.Change_TextMesh(display_TextMesh, Util.Time_hms(alarm.time, true, true, false));
		}
	}
	private void MoveToHeroLobby()
	{
		// Camera control is switched off before leaving. The page first tries to return to its
		// recorded previous page and falls back to the manager's MoveToBack.
		this.Camera_Control.Enable(false);
		if (base.MoveTo_PrePagename())
		{
			return;
		}
		base.gm.MoveToBack();
	}
	/// <summary>
	/// Nothing is requested when the viewed hero is the player's own. For another hero, a request
	/// is posted only when the stored time at "&lt;hero&gt;/update_time" reads 0. Writing "60"
	/// there beforehand means repeat visits skip the request while that value reads non-zero.
	/// </summary>
	public override void Post_Before_Appear()
	{
		string text = HeroData.select("name", false);
		if (text.Equals(this.m_HeroName))
		{
			return;
		}
		string path = Util.SB(new string[]
		{
			this.m_HeroName,
			"/update_time"
		});
		if (HeroData.select_time(path, true, false) == 0f)
		{
			HeroData.update(path, "60", false);
			WWWForm request = Util.Post(new string[]
			{
				"request",
				Util.StringBuild(new string[]
				{
					"mupI-",
					this.m_HeroName
				})
			});
			base.gm.URL(request);
		}
	}
	public override void willAppear()
	{
		// Camera, scrolling and the top panel are disabled or moved off-screen here; appear turns
		// them back on after the content is rebuilt.
		this.Camera_Control.camera.enabled = false;
		this.mScroller.enable = false;
		this.m_TopInfo.transform.position = new Vector3(10000000f, 16.46631f, 0f);
	}
	private void Check_UserHeroAndDisappearTimer()
	{
		// Countdown texts are visible only when the page shows the player's own hero, that is,
		// when m_HeroName equals HeroData "name".
		if (!this.m_HeroName.Equals(HeroData.select("name", false)))
		{
			this.m_Img_AllanceBuff_First_Hero_Text.gameObject.SetActiveRecursively(false);
			this.m_Img_AllanceBuff_Second_Hero_Text.gameObject.SetActiveRecursively(false);
			this.m_Img_AllanceBuff_Third_Hero_Text.gameObject.SetActiveRecursively(false);
		}
		else
		{
			this.m_Img_AllanceBuff_First_Hero_Text.gameObject.SetActiveRecursively(true);
			this.m_Img_AllanceBuff_Second_Hero_Text.gameObject.SetActiveRecursively(true);
			this.m_Img_AllanceBuff_Third_Hero_Text.gameObject.SetActiveRecursively(true);
		}
	}
	public override void appear()
	{
		// The order below matters. The ally count must exist before the names are read.
		// Disable_AllyHeroTabList sets the height that InitScrollHeight applies.
		// Create_AllyBuffList must fill the skill id lists before Create_AllyBuffIcon indexes
		// them.
		this.m_ScrollList.SetActive(true);
		this.Init_Camera_Scroll();
		this.Check_UserHeroAndDisappearTimer();
		this.Count_AllyHeroNumber();
		string strMsg = Util.StringBuild(new string[]
		{
			"同盟成员 : ",
			this.m_AllyHeroNumber.ToString(),
			"人"
		});
		UILabel component = this.m_Text_Title_HeroName.GetComponent<UILabel>();
		component.text = this.m_HeroName;
		EventManager.Change_TextMesh(this.m_Text_Alliance_Number, strMsg);
		this.Create_AllyHeroList();
		this.Disable_AllyHeroTabList();
		this.Create_AllyHeroNameList();
		this.Create_AllyHeroRankList();
		this.Create_AllyBuffList();
		this.Create_AllyBuffIcon();
		this.Create_HeroBuffIcon();
		this.Set_SkillTime();
		this.InitScrollHeight();
		this.Camera_Control.camera.enabled = true;
		this.Camera_Control.camera.farClipPlane = 2000f;
		this.mScroller.enable = true;
		this.m_TimeChecker = 0f;
		this.m_TopInfo.transform.localPosition = new Vector3(0f, 16.46631f, 0f);
	}
	/// <summary>
	/// Height is assigned, committed, then the scroller is re-initialised so that it picks up the
	/// new bounds.
	/// </summary>
	public void InitScrollHeight()
	{
		this.mScroller.DimensionY = this.mScrollHeight;
		this.mScroller.Comit();
		this.mScroller.init();
	}
	public override void disappear()
	{
		StatusData.IsTryPostTrue("PageSkillBuffAlly");
	}
	public override void PopUp_willAppear()
	{
		// Scrolling is paused while a popup is shown and resumed when it closes.
		this.mScroller.enable = false;
	}
	public override void PopUp_disappear()
	{
		this.mScroller.enable = true;
	}
	/// <summary>
	/// Rows beyond the ally count are hidden; each visible row adds 90 to the negative height, plus
	/// a final 50. With 5 allies the height is -5*90 - 50 = -500.
	/// </summary>
	private void Disable_AllyHeroTabList()
	{
		int num = 0;
		this.mScrollHeight = 0f;
		GameObject[] array = this.m_AllyLsit;
		for (int i = 0; i < array.Length; i++)
		{
			GameObject gameObject = array[i];
			if (num >= this.m_AllyHeroNumber)
			{
				gameObject.SetActiveRecursively(false);
			}
			else
			{
				gameObject.SetActiveRecursively(true);
				this.mScrollHeight -= 90f;
			}
			num++;
		}
		this.mScrollHeight -= 50f;
	}
	/// <summary>
	/// Finds each row by a two-digit name: i = 0 gives "01_AllianceHero" and i = 11 gives
	/// "12_AllianceHero", then writes the ally's name into that row's label.
	/// </summary>
	private void Create_AllyHeroNameList()
	{
		for (int i = 0; i < this.m_AllyHeroNumber; i++)
		{
			if (i < this.m_AllyHeroNumber)
			{
				string text = string.Empty;
				int num = i + 1;
				if (num < 10)
				{
					text = "0" + num.ToString();
				}
				else
				{
					text = num.ToString();
				}
				text += "_AllianceHero";
				GameObject allianceHero = base.FindComponent<GameObject>(text);
				UILabel component = Util.FindComponent<UILabel>(allianceHero, "01_Text_AllyHeroName", false);
				component.text = this.m_AllyHeroNames[i];
				component.fontSize = 23;
			}
		}
	}
	/// <summary>
	/// Only the first m_AllyHeroNumber ranking meshes are written, each from "total_rank/&lt;ally
	/// name&gt;"; the remaining meshes keep their old text.
	/// </summary>
	private void Create_AllyHeroRankList()
	{
		int num = 0;
		tk2dTextMesh[] ally_HeroRanking = this.m_Ally_HeroRanking;
		for (int i = 0; i < ally_HeroRanking.Length; i++)
		{
			tk2dTextMesh mesh = ally_HeroRanking[i];
			if (num < this.m_AllyHeroNumber)
			{
				string strMsg = Util.StringBuild(new string[]
				{
					"总排行 : " + HeroData.select(Util.StringBuild(new string[]
					{
						"total_rank/",
						this.m_AllyHeroNames[num]
					}), false)
				});
				EventManager.Change_TextMesh(mesh, strMsg);
				num++;
			}
		}
	}
	/// <summary>
	/// Reads name slots 0 to m_AllyHeroNumber - 1 from "ally_names/&lt;hero&gt;/&lt;i&gt;", in slot
	/// order.
	/// </summary>
	private void Create_AllyHeroList()
	{
		this.m_AllyHeroNames = new List<string>();
		for (int i = 0; i < this.m_AllyHeroNumber; i++)
		{
			this.m_AllyHeroNames.Add(HeroData.select(Util.StringBuild(new string[]
			{
				"ally_names/",
				this.m_HeroName,
				"/",
				i.ToString()
			}), false));
		}
	}
	/// <summary>
	/// Scans a fixed 19 name slots and counts those holding a non-empty string.
	/// </summary>
	private void Count_AllyHeroNumber()
	{
		this.m_AllyHeroNumber = 0;
		for (int i = 0; i < 19; i++)
		{
			string text = string.Empty;
			text = HeroData.select(Util.StringBuild(new string[]
			{
				"ally_names/",
				this.m_HeroName,
				"/",
				i.ToString()
			}), false);
			if (!string.IsNullOrEmpty(text))
			{
				this.m_AllyHeroNumber++;
			}
		}
	}
	private void Create_AllyBuffIcon()
	{
		for (int i = 0; i < this.m_AllyHeroNumber; i++)
		{
			// Only the first buff id is tested. If it is empty, all three icons and buttons in
			// that row are switched off and the "no buff" text is shown instead.
			if (string.IsNullOrEmpty(this.m_FirstSkill_Id[i]))
			{
				this.m_First_AllyBuff_Button[i].enabled = false;
				this.m_Second_AllyBuff_Button[i].enabled = false;
				this.m_Third_AllyBuff_Button[i].enabled = false;
				this.m_First_AllyBuff_Sprite[i].gameObject.SetActiveRecursively(false);
				this.m_Second_AllyBuff_Sprite[i].gameObject.SetActiveRecursively(false);
				this.m_Third_AllyBuff_Sprite[i].gameObject.SetActiveRecursively(false);
				this.m_Text_NoAllyBuff[i].gameObject.SetActiveRecursively(true);
			}
			else
			{
				this.m_First_AllyBuff_Button[i].enabled = true;
				this.m_Second_AllyBuff_Button[i].enabled = true;
				this.m_Third_AllyBuff_Button[i].enabled = true;
				this.m_First_AllyBuff_Sprite[i].gameObject.SetActiveRecursively(true);
				this.m_Second_AllyBuff_Sprite[i].gameObject.SetActiveRecursively(true);
				this.m_Third_AllyBuff_Sprite[i].gameObject.SetActiveRecursively(true);
				this.m_Text_NoAllyBuff[i].gameObject.SetActiveRecursively(false);
				this.Display_AllyBuff(this.m_First_AllyBuff_Button[i], this.m_First_AllyBuff_Sprite[i], this.m_FirstSkill_Id[i]);
				this.Display_AllyBuff(this.m_Second_AllyBuff_Button[i], this.m_Second_AllyBuff_Sprite[i], this.m_SecondSkill_Id[i]);
				this.Display_AllyBuff(this.m_Third_AllyBuff_Button[i], this.m_Third_AllyBuff_Sprite[i], this.m_ThirdSkill_Id[i]);
			}
		}
	}
	private void Create_HeroBuffIcon()
	{
		// The viewed hero's own buff ids come from slots 0, 1 and 2 of "ally_buff/id/<hero>".
		this.m_HeroBuff_First_Id = HeroData.select(Util.StringBuild(new string[]
		{
			"ally_buff/id/",
			this.m_HeroName,
			"/0"
		}), false);
		this.m_HeroBuff_Second_Id = HeroData.select(Util.StringBuild(new string[]
		{
			"ally_buff/id/",
			this.m_HeroName,
			"/1"
		}), false);
		this.m_HeroBuff_Third_Id = HeroData.select(Util.StringBuild(new string[]
		{
			"ally_buff/id/",
			this.m_HeroName,
			"/2"
		}), false);
		// A non-empty first id shows all three top buttons, with the status text hidden. The
		// remaining-time texts are written immediately, so they have a value before Update's first
		// tick.
		if (!string.IsNullOrEmpty(this.m_HeroBuff_First_Id))
		{
			this.m_Text_HeroBuff_Situation_Top.gameObject.SetActiveRecursively(false);
			this.m_Img_AllanceBuff_First_Hero_Button.gameObject.SetActiveRecursively(true);
			this.m_Img_AllanceBuff_Second_Hero_Button.gameObject.SetActiveRecursively(true);
			this.m_Img_AllanceBuff_Third_Hero_Button.gameObject.SetActiveRecursively(true);
			this.Check_UserHeroAndDisappearTimer();
			this.Display_AllyBuff(this.m_Img_AllanceBuff_First_Hero_Button, this.m_Img_AllanceBuff_First_Hero_Sprite, this.m_HeroBuff_First_Id);
			this.Display_AllyBuff(this.m_Img_AllanceBuff_Second_Hero_Button, this.m_Img_AllanceBuff_Second_Hero_Sprite, this.m_HeroBuff_Second_Id);
			this.Display_AllyBuff(this.m_Img_AllanceBuff_Third_Hero_Button, this.m_Img_AllanceBuff_Third_Hero_Sprite, this.m_HeroBuff_Third_Id);
			this.Skill_RemainTime_First(this.m_Img_AllanceBuff_First_Hero_Text, this.m_HeroName);
			this.Skill_RemainTime_Secound(this.m_Img_AllanceBuff_Second_Hero_Text, this.m_HeroName);
			this.Skill_RemainTime_Third(this.m_Img_AllanceBuff_Third_Hero_Text, this.m_HeroName);
		}
		else
		{
			this.m_Text_HeroBuff_Situation_Top.gameObject.SetActiveRecursively(true);
			this.m_Img_AllanceBuff_First_Hero_Button.gameObject.SetActiveRecursively(false);
			this.m_Img_AllanceBuff_Second_Hero_Button.gameObject.SetActiveRecursively(false);
			this.m_Img_AllanceBuff_Third_Hero_Button.gameObject.SetActiveRecursively(false);
		}
	}
	/// <summary>
	/// Looks up the icon sprite name for the skill id in the "skill_buff" table and uses it for
	/// every button state. It also routes the button's message to Popup_SkillBuff on this page.
	/// </summary>
	private void Display_AllyBuff(tk2dButton allyBuff_Button, tk2dSprite allyBuff_Sprite, string skillFileId)
	{
		string text = TableData.select("skill_buff", skillFileId, "filename");
		allyBuff_Button.targetObject = base.gameObject;
		allyBuff_Button.messageName = "Popup_SkillBuff";
		allyBuff_Button.buttonUpSprite = text;
		allyBuff_Button.buttonPressedSprite = text;
		allyBuff_Button.buttonDownSprite = text;
		// Removing the handler before adding it keeps exactly one subscription, even though this
		// runs for the same buttons on every appear.
		allyBuff_Button.ButtonDownEvent -= new tk2dButton.ButtonHandlerDelegate(this.Extraction_SkillButtonNumber);
		allyBuff_Button.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(this.Extraction_SkillButtonNumber);
		allyBuff_Button.UpdateSpriteIds();
		allyBuff_Sprite.spriteId = allyBuff_Sprite.GetSpriteIdByName(text);
	}
	/// <summary>
	/// Touches that were really scroll drags are ignored.
	/// </summary>
	private void Popup_SkillBuff()
	{
		if (this.mScroller.isMovedScroll())
		{
			return;
		}
		PopSkillBuff popSkillBuff = (PopSkillBuff)GMPop.Get("PopSkillBuff");
		// The buffer is sized to the ally count, so a 1-based ally row can be looked up at index
		// line - 1.
		string[] array = new string[this.m_FirstSkill_Id.Count];
		// Row 0 selects one of the hero's own buff ids by column. Any other row copies that
		// column's ally list and picks row - 1. For example, a collider named "0302" gives row 3,
		// column 2, and therefore m_SecondSkill_Id[2]. A column outside 1 to 3 leaves the
		// previously stored id in place.
		if (this.m_TouchBuffButton_LineNumber == 0)
		{
			if (this.m_TouchBuffButton_ColumnNumber == 1)
			{
				this.m_TouchButton_SkillId = this.m_HeroBuff_First_Id;
			}
			if (this.m_TouchBuffButton_ColumnNumber == 2)
			{
				this.m_TouchButton_SkillId = this.m_HeroBuff_Second_Id;
			}
			if (this.m_TouchBuffButton_ColumnNumber == 3)
			{
				this.m_TouchButton_SkillId = this.m_HeroBuff_Third_Id;
			}
		}
		else
		{
			if (this.m_TouchBuffButton_ColumnNumber == 1)
			{
				this.m_FirstSkill_Id.CopyTo(array);
			}
			if (this.m_TouchBuffButton_ColumnNumber == 2)
			{
				this.m_SecondSkill_Id.CopyTo(array);
			}
			if (this.m_TouchBuffButton_ColumnNumber == 3)
			{
				this.m_ThirdSkill_Id.CopyTo(array);
			}
			this.m_TouchButton_SkillId = array[this.m_TouchBuffButton_LineNumber - 1];
		}
		// The chosen id must be an integer string for int.Parse to succeed.
		popSkillBuff.m_SkillID = int.Parse(this.m_TouchButton_SkillId);
		base.gm.ShowPopUp("PopSkillBuff", false, null);
	}
	/// <summary>
	/// Records the touched row and column and tells the popup whose timer to show, before
	/// Popup_SkillBuff uses them.
	/// </summary>
	private void Extraction_SkillButtonNumber(tk2dButton sender)
	{
		if (this.mScroller.isMovedScroll())
		{
			return;
		}
		SoundManager.SoundPlay_ByName("button_Touch");
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 1E+08f))
		{
			// Remove(2) keeps the first two characters, so a collider named "0203..." gives row 2
			// and Substring(2, 2) gives column 3. If the ray hits nothing, the previous row and
			// column remain.
			this.m_TouchBuffButton_LineNumber = int.Parse(hit.collider.name.Remove(2));
			this.m_TouchBuffButton_ColumnNumber = int.Parse(hit.collider.name.Substring(2, 2));
		}
		// Top buttons are recognised by name. Those belong to the viewed hero, so the timer is
		// "mine" only when the viewed hero is the player's own.
		if (sender.name.Equals(this.m_Img_AllanceBuff_First_Hero_Button.name) || sender.name.Equals(this.m_Img_AllanceBuff_Second_Hero_Button.name) || sender.name.Equals(this.m_Img_AllanceBuff_Third_Hero_Button.name))
		{
			if (this.m_HeroName.Equals(HeroData.select("name", false)))
			{
				PopSkillBuff.whatKindSkillBuffTimer = "MyHeroBuffTime";
			}
			else
			{
				PopSkillBuff.whatKindSkillBuffTimer = "OtherHeroBuffTIme";
				PopSkillBuff.whoseSkillBuffTimer = this.m_HeroName;
			}
		}
		else if (HeroData.select("name", false).Equals(this.m_AllyHeroNames[this.m_TouchBuffButton_LineNumber - 1]))
		{
			PopSkillBuff.whatKindSkillBuffTimer = "MyHeroBuffTime";
		}
		else
		{
			PopSkillBuff.whatKindSkillBuffTimer = "OtherHeroBuffTIme";
			PopSkillBuff.whoseSkillBuffTimer = this.m_AllyHeroNames[this.m_TouchBuffButton_LineNumber - 1];
		}
	}
	/// <summary>
	/// Returns the 1-based row parsed from the first two characters of the hit collider's parent
	/// name, or 0 if the ray hits nothing.
	/// </summary>
	private int Extraction_SkillButtonNumber_Parent()
	{
		int result = 0;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 1E+08f))
		{
			result = int.Parse(hit.collider.transform.parent.name.Remove(2));
		}
		return result;
	}
	/// <summary>
	/// Reads slot 0 of "ally_buff/remain_time/&lt;hero&gt;" as a float and writes it formatted
	/// through Util.Time_hms. The second and third variants differ only in slot.
	/// </summary>
	private void Skill_RemainTime_First(tk2dTextMesh skillTimer, string heroNmae)
	{
		float num = HeroData.select_float(Util.StringBuild(new string[]
		{
			"ally_buff/remain_time/",
			heroNmae,
			"/0"
		}), false);
		EventManager.Change_TextMesh(skillTimer, Util.Time_hms(num, true, true, false));
	}
	private void Skill_RemainTime_Secound(tk2dTextMesh skillTimer, string heroNmae)
	{
		float num = HeroData.select_float(Util.StringBuild(new string[]
		{
			"ally_buff/remain_time/",
			heroNmae,
			"/1"
		}), false);
		EventManager.Change_TextMesh(skillTimer, Util.Time_hms(num, true, true, false));
	}
	private void Skill_RemainTime_Third(tk2dTextMesh skillTimer, string heroNmae)
	{
		float num = HeroData.select_float(Util.StringBuild(new string[]
		{
			"ally_buff/remain_time/",
			heroNmae,
			"/2"
		}), false);
		EventManager.Change_TextMesh(skillTimer, Util.Time_hms(num, true, true, false));
	}
	/// <summary>
	/// Builds three parallel lists with one entry per ally, holding that ally's buff ids from slots
	/// 0, 1 and 2.
	/// </summary>
	private void Create_AllyBuffList()
	{
		this.m_FirstSkill_Id = new List<string>();
		this.m_SecondSkill_Id = new List<string>();
		this.m_ThirdSkill_Id = new List<string>();
		for (int i = 0; i < this.m_AllyHeroNumber; i++)
		{
			this.m_FirstSkill_Id.Add(HeroData.select(Util.StringBuild(new string[]
			{
				"ally_buff/id/",
				this.m_AllyHeroNames[i],
				"/0"
			}), false));
			this.m_SecondSkill_Id.Add(HeroData.select(Util.StringBuild(new string[]
			{
				"ally_buff/id/",
				this.m_AllyHeroNames[i],
				"/1"
			}), false));
			this.m_ThirdSkill_Id.Add(HeroData.select(Util.StringBuild(new string[]
			{
				"ally_buff/id/",
				this.m_AllyHeroNames[i],
				"/2"
			}), false));
		}
	}
	/// <summary>
	/// Opens the hero info page for the touched ally's row. A parent named "04_AllianceHero" gives
	/// 4, and so m_AllyHeroNames[3].
	/// </summary>
	private void PopUp_HeroInfo()
	{
		if (this.mScroller.isMovedScroll())
		{
			return;
		}
		SoundManager.SoundPlay_ByName("button_Touch");
		this.Camera_Control.Enable(false);
		PageHeroInfo pageHeroInfo = (PageHeroInfo)GMPage.Get("PageHeroInfo", true);
		pageHeroInfo.HeroName = this.m_AllyHeroNames[this.Extraction_SkillButtonNumber_Parent() - 1];
		base.gm.MoveToPage("PageHeroInfo", 0.25f);
	}
	/// <summary>
	/// Seeds the three alarms from the viewed hero's remaining-time slots; Update then redraws them
	/// through Display_ReduceBuildTimer.
	/// </summary>
	private void Set_SkillTime()
	{
		this.m_SkillRemainTimeAlarm[0].time = HeroData.select_time(Util.StringBuild(new string[]
		{
			"ally_buff/remain_time/",
			this.m_HeroName,
			"/0"
		}), true, false);
		this.m_SkillRemainTimeAlarm[1].time = HeroData.select_time(Util.StringBuild(new string[]
		{
			"ally_buff/remain_time/",
			this.m_HeroName,
			"/1"
		}), true, false);
		this.m_SkillRemainTimeAlarm[2].time = HeroData.select_time(Util.StringBuild(new string[]
		{
			"ally_buff/remain_time/",
			this.m_HeroName,
			"/2"
		}), true, false);
	}
	private void Init_Camera_Scroll()
	{
		// Runs once only. The touch area is handed to the scroller and camera control, then
		// destroyed and nulled, so later appears skip this block.
		if (this.Dumy_TouchArea != null)
		{
			this.mScroller.touchArea = this.Dumy_TouchArea;
			this.mScroller.Delegate = this;
			this.Camera_Control.viewArea = this.Dumy_TouchArea;
			UnityEngine.Object.Destroy(this.Dumy_TouchArea);
			this.Dumy_TouchArea = null;
		}
	}
}
