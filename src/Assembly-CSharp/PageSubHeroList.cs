/*
 * Shows a paged list of sub-heroes, six at a time, and opens an info popup for the chosen one.
 * Awake finds each slot's widgets by the names "01_…" to "06_…". It wires the illustration and
 * info buttons to Button_PopUpSubHeroInfomation and the four move buttons to MoveHeroList. The
 * static page index selects six consecutive ids from m_Hero. sprite redraws all six slots and the
 * page label from the "subhero" table; it runs on Start and after every page change. The popup
 * handler passes the chosen id to PopNPCInfo through static fields before showing it.
 */
using UnityEngine;

public class PageSubHeroList : PageManager
{
	private int move;

	/// <summary>
	/// Static, so the value is shared across instances. Awake resets it to 0, and the clamps in
	/// MoveHeroList keep it within 0..27.
	/// </summary>
	public static int page = 0;

	/// <summary>
	/// Sizes only the per-slot arrays. sprite and the popup handler loop over a literal 6 and index
	/// m_Hero with page * 6, so changing this value alone would leave them out of step.
	/// </summary>
	private int HEROLIST_MAXCOUNT = 6;

	private int HeroId;

	private tk2dTextMesh[] m_Text_SubHeroName;

	private tk2dSprite[] m_Image_SubHeroProtrait;

	private tk2dTextMesh[] m_Text_SubHeroPrice;

	private tk2dTextMesh[] m_Text_SubHeroLevel;

	private tk2dButton[] m_Button_SubHeroEmployment;

	private tk2dButton[] m_Button_SubHero_Info;

	private GameObject[] m_Button_SubHeroEmployment_EmptySubHero;

	private tk2dButton[] m_SubHero_Illustration_Button;

	private tk2dTextMesh[] m_Text_Cost;

	private tk2dButton[] m_MoveButtonList;

	private tk2dTextMesh m_Txt_Area_Number;

	/// <summary>
	/// Sub-hero ids in display order: 168 entries, or 28 pages of 6, matching the page limit of 27
	/// and the "28" in the page label. Entry page*6+i fills slot i.
	/// </summary>
	private int[] m_Hero = new int[]
	{
		1,
		46,
		91,
		136,
		181,
		226,
		271,
		316,
		361,
		406,
		451,
		496,
		541,
		586,
		631,
		676,
		721,
		766,
		811,
		856,
		901,
		946,
		991,
		1036,
		10001,
		11001,
		12001,
		13001,
		14001,
		15001,
		16001,
		17001,
		18001,
		19001,
		20001,
		21001,
		22001,
		23001,
		24001,
		25001,
		26001,
		27001,
		28001,
		29001,
		30001,
		31001,
		32001,
		33001,
		16,
		61,
		106,
		151,
		196,
		241,
		286,
		331,
		376,
		421,
		466,
		501,
		556,
		601,
		646,
		691,
		736,
		781,
		826,
		861,
		916,
		961,
		1006,
		1051,
		10016,
		11016,
		12016,
		13016,
		14016,
		15016,
		16016,
		17016,
		18016,
		19016,
		20016,
		21016,
		22016,
		23016,
		24016,
		25016,
		26016,
		27016,
		28016,
		29016,
		30016,
		31016,
		32016,
		33016,
		31,
		76,
		121,
		166,
		211,
		256,
		301,
		346,
		391,
		436,
		481,
		516,
		561,
		616,
		661,
		706,
		751,
		796,
		841,
		876,
		931,
		976,
		1021,
		1066,
		10031,
		11031,
		12031,
		13031,
		14031,
		15031,
		16031,
		17031,
		18031,
		19031,
		20031,
		21031,
		22031,
		23031,
		24031,
		25031,
		26031,
		27031,
		28031,
		29031,
		30031,
		31031,
		32031,
		33031,
		10046,
		11046,
		12046,
		13046,
		14046,
		15046,
		16046,
		17046,
		18046,
		19046,
		20046,
		21046,
		22046,
		23046,
		24046,
		25046,
		26046,
		27046,
		28046,
		29046,
		30046,
		31046,
		32046,
		33046
	};

	private void Awake()
	{
		this.m_Text_SubHeroName = new tk2dTextMesh[this.HEROLIST_MAXCOUNT];
		this.m_Image_SubHeroProtrait = new tk2dSprite[this.HEROLIST_MAXCOUNT];
		this.m_Text_SubHeroLevel = new tk2dTextMesh[this.HEROLIST_MAXCOUNT];
		this.m_Text_SubHeroPrice = new tk2dTextMesh[this.HEROLIST_MAXCOUNT];
		this.m_Button_SubHeroEmployment = new tk2dButton[this.HEROLIST_MAXCOUNT];
		this.m_Button_SubHero_Info = new tk2dButton[this.HEROLIST_MAXCOUNT];
		this.m_Button_SubHeroEmployment_EmptySubHero = new GameObject[this.HEROLIST_MAXCOUNT];
		this.m_SubHero_Illustration_Button = new tk2dButton[this.HEROLIST_MAXCOUNT];
		this.m_Text_Cost = new tk2dTextMesh[this.HEROLIST_MAXCOUNT];
		this.m_MoveButtonList = new tk2dButton[4];
		this.m_Txt_Area_Number = base.FindComponent<tk2dTextMesh>(Util.SB(new string[]
		{
			"02_Txt_Area_Number"
		}));
		PageSubHeroList.page = 0;
		// Widget names are "0" + slot number + suffix, so slot 0 finds "01_Text_Name" and slot 5
		// finds "06_Text_Name". This naming only holds for up to 9 slots.
		for (int i = 0; i < this.HEROLIST_MAXCOUNT; i++)
		{
			this.m_Text_SubHeroName[i] = base.FindComponent<tk2dTextMesh>(Util.SB(new string[]
			{
				"0",
				(i + 1).ToString(),
				"_Text_Name"
			}));
			this.m_Image_SubHeroProtrait[i] = base.FindComponent<tk2dSprite>(Util.SB(new string[]
			{
				"0",
				(i + 1).ToString(),
				"_SubHero_Illustration"
			}));
			this.m_Text_SubHeroLevel[i] = base.FindComponent<tk2dTextMesh>(Util.SB(new string[]
			{
				"0",
				(i + 1).ToString(),
				"_Text_Level"
			}));
			this.m_Text_SubHeroPrice[i] = base.FindComponent<tk2dTextMesh>(Util.SB(new string[]
			{
				"0",
				(i + 1).ToString(),
				"_Text_Cost"
			}));
			this.m_Button_SubHeroEmployment[i] = base.FindComponent<tk2dButton>(Util.SB(new string[]
			{
				"0",
				(i + 1).ToString(),
				"_Manage_Button"
			}));
			this.m_Button_SubHero_Info[i] = base.FindComponent<tk2dButton>(Util.SB(new string[]
			{
				"0",
				(i + 1).ToString(),
				"_Manage_Button_LakeMoney"
			}));
			this.m_Button_SubHeroEmployment_EmptySubHero[i] = base.FindComponent<GameObject>(Util.SB(new string[]
			{
				"0",
				(i + 1).ToString(),
				"_Manage_Button_EmptySubHero"
			}));
			this.m_SubHero_Illustration_Button[i] = base.FindComponent<tk2dButton>(Util.SB(new string[]
			{
				"0",
				(i + 1).ToString(),
				"_SubHero_Illustration_Button"
			}));
			this.m_Text_Cost[i] = base.FindComponent<tk2dTextMesh>(Util.SB(new string[]
			{
				"0",
				(i + 1).ToString(),
				"_Text_Cost"
			}));
			// A slot's portrait and its info button both open the same popup; the handler tells
			// them apart by object name.
			this.m_SubHero_Illustration_Button[i].ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(this.Button_PopUpSubHeroInfomation);
			this.m_Button_SubHero_Info[i].ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(this.Button_PopUpSubHeroInfomation);
		}
		for (int j = 0; j < 4; j++)
		{
			this.m_MoveButtonList[j] = base.FindComponent<tk2dButton>(Util.SB(new string[]
			{
				"0",
				(j + 1).ToString(),
				"_MoveButton"
			}));
			this.m_MoveButtonList[j].ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(this.MoveHeroList);
		}
	}

	private void Start()
	{
		this.sprite();
	}

	private void sprite()
	{
		this.HeroId = 0;
		for (int i = 0; i < 6; i++)
		{
			// Page 2 reads m_Hero[12] to m_Hero[17]; page 27 reads up to index 167, the last
			// entry.
			this.HeroId = this.m_Hero[i + PageSubHeroList.page * 6];
			EventManager.Change_TextMesh_Grade(this.m_Text_SubHeroName[i], TableData.select("subhero", this.HeroId, "name"), int.Parse(TableData.select("subhero", this.HeroId, "grade")));
			this.m_Image_SubHeroProtrait[i].color = new Color(1f, 1f, 1f, 1f);
			this.m_Image_SubHeroProtrait[i].spriteId = this.m_Image_SubHeroProtrait[i].GetSpriteIdByName(TableData.select("subhero", this.HeroId, "filename"));
			EventManager.Change_TextMesh_Grade(this.m_Text_SubHeroLevel[i], Util.SB(new string[]
			{
				"Lv ",
				TableData.select("subhero", this.HeroId, "level")
			}), int.Parse(TableData.select("subhero", this.HeroId, "grade")));
			EventManager.Change_TextMesh(this.m_Text_Cost[i], TableData.select("subhero", this.HeroId, "price"));
		}
		// Shows the 1-based page and the fixed total, so page 0 shows "1 >> 28 ".
		EventManager.Change_TextMesh(this.m_Txt_Area_Number, (PageSubHeroList.page + 1).ToString() + " >> 28 ");
	}

	private void Button_PopUpSubHeroInfomation(tk2dButton sender)
	{
		SoundManager.Play("button_Touch", 0f);
		this.move = 0;
		for (int i = 0; i < 6; i++)
		{
			// Unity's Object.ToString gives "name (Type)", so this compares the button's object
			// name plus " (tk2dButton)". A slot matches if either its illustration button or its
			// info button sent the event.
			if (!(sender.ToString() == "0" + (i + 1).ToString() + "_SubHero_Illustration_Button (tk2dButton)"))
			{
				if (!(sender.ToString() == "0" + (i + 1).ToString() + "_Manage_Button_LakeMoney (tk2dButton)"))
				{
					continue;
				}
			}
			// If no slot name matches, move stays 0 and the popup opens with SubHeroID "0".
			this.move = this.m_Hero[i + PageSubHeroList.page * 6];
		}
		int BtnArrayNumber = EventManager.Extraction_ObjectNumber<tk2dButton>(sender, 2);
		// Both PopNPCInfo statics are set before ShowPopUp is called; experience is always given
		// as 0 from this list.
		PopNPCInfo.SubHeroID = this.move.ToString();
		PopNPCInfo.SubHeroExp = 0L;
		this.gm.ShowPopUp("PopNPCInfo", false, null);
	}

	private void MoveHeroList(tk2dButton sender)
	{
		// Buttons 01 and 04 jump ten pages and buttons 02 and 03 step one page. Each branch
		// clamps, plays the touch sound and redraws.
		if (sender.ToString() == "01_MoveButton (tk2dButton)")
		{
			// For example, page 5 minus 10 gives -5, which is clamped to 0. The test is < 1, so a
			// result of exactly 0 also takes this branch without changing.
			PageSubHeroList.page -= 10;
			if (PageSubHeroList.page < 1)
			{
				PageSubHeroList.page = 0;
			}
			SoundManager.Play("button_Touch", 0f);
			this.sprite();
		}
		else if (sender.ToString() == "02_MoveButton (tk2dButton)")
		{
			PageSubHeroList.page--;
			if (PageSubHeroList.page < 1)
			{
				PageSubHeroList.page = 0;
			}
			SoundManager.Play("button_Touch", 0f);
			this.sprite();
		}
		else if (sender.ToString() == "03_MoveButton (tk2dButton)")
		{
			PageSubHeroList.page++;
			if (PageSubHeroList.page > 27)
			{
				PageSubHeroList.page = 27;
			}
			SoundManager.Play("button_Touch", 0f);
			this.sprite();
		}
		else if (sender.ToString() == "04_MoveButton (tk2dButton)")
		{
			// For example, page 20 plus 10 gives 30, which is clamped to 27, the last page.
			PageSubHeroList.page += 10;
			if (PageSubHeroList.page > 27)
			{
				PageSubHeroList.page = 27;
			}
			SoundManager.Play("button_Touch", 0f);
			this.sprite();
		}
	}
}
