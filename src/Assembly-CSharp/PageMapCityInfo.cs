/*
 * Shows the owner, ranks, name, coordinates and alliance flag of one map cell, chosen through the
 * static Continent, Area, Cell, Col and Row fields, and routes its buttons to the follow-up pages.
 * Post_Before_Appear asks the server for the cell only when HeroData holds no fresh cached list
 * for it. updatePage reads that cached list and sets mIsMasterless and mIsMycity, and these two
 * flags gate every command handler. The handlers set PrePageName and NextPageName on
 * PageMapCityList and store TroopsKind before moving there, and later pages read these statics;
 * PageMapAttackBuff, for example, picks its server command from TroopsKind.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageMapCityInfo : PageManager
{
	private GameObject Text_HeroName;

	private UILabel m_Text_Label;

	private GameObject Text_CityName;

	private UILabel m_Text_City_Label;

	private tk2dTextMesh Text_Total_Rank;

	private tk2dTextMesh Text_City_Rank;

	private tk2dTextMesh Text_Coor;

	private tk2dTextMesh TextTitle_mail;

	private tk2dTextMesh TextTitle_UserInput;

	private tk2dSprite Sprite_City_Illustration;

	private tk2dSprite Sprite_Flag;

	private tk2dButton Button_Supprot;

	private tk2dButton Button_Reconnaissance;

	private tk2dButton Button_Attack;

	private GameObject Obj_Button_Occupation;

	private GameObject Obj_Button_Move;

	private GameObject Obj_Button_Mail;

	private GameObject Obj_Button_Userinput;

	/// <summary>
	/// Coordinates of the shown cell, set before the page opens; Cell keys the cache and the server
	/// request, while Col and Row are used only for display and ExceptCoorList.
	/// </summary>
	public static int Continent;

	public static int Area;

	public static int Cell;

	public static int Col;

	public static int Row;

	/// <summary>
	/// Filled by updatePage; HeroName is read by MoveToPost and MoveToUserInfo.
	/// </summary>
	public static string CityName;

	public static string HeroName;

	/// <summary>
	/// Used only as the illustration of a city with no owner.
	/// </summary>
	public static string SpriteName;

	/// <summary>
	/// Set to "支援", "侦查", "征战" or "远征" by the command handlers; MoveToCityList_Move leaves the
	/// previous value in place.
	/// </summary>
	public static string TroopsKind;

	/// <summary>
	/// Unlike mIsMycity, this flag is not reset when no cached list exists, so it keeps the value
	/// of the last cell that had data.
	/// </summary>
	private bool mIsMasterless;

	private bool mIsMycity;

	private PopAnnouncement_Small popup;

	private tk2dTextMesh Text_ButtonName_Supprot;

	private tk2dTextMesh Text_ButtonName_Reconnaissance;

	private tk2dTextMesh Text_ButtonName_Attack;

	private tk2dTextMesh Text_ButtonName_Occupation;

	private void Awake()
	{
		Text_HeroName = FindComponent<GameObject>("Text_HeroName");
		m_Text_Label = Text_HeroName.GetComponent<UILabel>();
		Text_CityName = FindComponent<GameObject>("01_Text_CityName");
		m_Text_City_Label = Text_CityName.GetComponent<UILabel>();
		Text_Total_Rank = FindComponent<tk2dTextMesh>("Text_Total_Rank");
		Text_City_Rank = FindComponent<tk2dTextMesh>("Text_City_Rank");
		Text_Coor = FindComponent<tk2dTextMesh>("04_Text_Coor");
		TextTitle_mail = FindComponent<tk2dTextMesh>("TextTitle_mail");
		TextTitle_UserInput = FindComponent<tk2dTextMesh>("TextTitle_UserInput");
		Obj_Button_Occupation = FindComponent<GameObject>("16_Button_Occupation");
		Obj_Button_Move = FindComponent<GameObject>("17_Button_Move");
		Button_Supprot = FindComponent<tk2dButton>("13_Button_Supprot");
		Button_Reconnaissance = FindComponent<tk2dButton>("14_Button_Reconnaissance");
		Button_Attack = FindComponent<tk2dButton>("15_Button_Attack");
		Sprite_City_Illustration = FindComponent<tk2dSprite>("06_Sprite_City_Illustration");
		Sprite_Flag = FindComponent<tk2dSprite>("00_Sprite_Flag");
		Obj_Button_Mail = FindComponent<GameObject>("02_Button_Mail");
		Obj_Button_Userinput = FindComponent<GameObject>("03_Button_UserInput");
		Text_ButtonName_Supprot = FindComponent<tk2dTextMesh>("Text_ButtonName_Supprot");
		Text_ButtonName_Reconnaissance = FindComponent<tk2dTextMesh>("Text_ButtonName_Reconnaissance");
		Text_ButtonName_Attack = FindComponent<tk2dTextMesh>("Text_ButtonName_Attack");
		Text_ButtonName_Occupation = FindComponent<tk2dTextMesh>("Text_ButtonName_Occupation");
	}

	/// <summary>
	/// Reads the list stored under "map_user/c/a/cell" only if its "/update_time" entry is above 0;
	/// for cell 17 of area 5 on continent 2 the check key is "map_user/2/5/17/update_time".
	/// Otherwise it returns null.
	/// </summary>
	private List<string> Get_Map_User(int contient, int area, int cell)
	{
		string text = Util.SB(new string[5] { "map_user/", contient.ToString(), "/", area.ToString(), "/" });
		text = Util.SB(new string[2] { text, cell.ToString() });
		string key = Util.SB(new string[2] { text, "/update_time" });
		if (HeroData.select_time(key, true, false) > 0f)
		{
			return HeroData.select_list(text, false);
		}
		return null;
	}

	private void MoveToMap()
	{
		SoundManager.Play("button_Touch", 0f);
		gm.MoveToPage("PageMap", 0.25f);
	}

	private void MoveToBack()
	{
		SoundManager.Play("button_Touch", 0f);
		gm.MoveToPage("PageMap", 0.25f);
	}

	/// <summary>
	/// Mail is refused for cities with no owner and for the player's own city; PopUp picks the
	/// message according to mIsMasterless.
	/// </summary>
	private void MoveToPost()
	{
		if (mIsMasterless || mIsMycity)
		{
			PopUp();
			return;
		}
		SoundManager.Play("button_Touch", 0f);
		PagePostWrite.ToHeroName = HeroName;
		gm.MoveToPage("PagePostWrite", 0.25f);
	}

	private void MoveToAlliance()
	{
		if (mIsMasterless || mIsMycity)
		{
			PopUp();
		}
		else
		{
			SoundManager.Play("button_Touch", 0f);
			gm.MoveToPage("PageAlliance", 0.25f);
		}
	}

	private void PopUpLocationInput()
	{
	}

	/// <summary>
	/// Does nothing for a city with no owner, and sets BackPageName so the hero page returns here.
	/// </summary>
	private void MoveToUserInfo()
	{
		if (!mIsMasterless)
		{
			PageHeroInfo val = GMPage.Get("PageHeroInfo", true) as PageHeroInfo;
			val.HeroName = HeroName;
			gm.BackPageName = "PageMapCityInfo";
			gm.MoveToPage("PageHeroInfo", 0.25f);
		}
	}

	private void MoveToTotalRank()
	{
		if (!mIsMasterless)
		{
			SoundManager.Play("button_Touch", 0f);
			gm.MoveToPage("PageRank", 0.25f);
		}
	}

	private void MoveToCityRank()
	{
		if (!mIsMasterless)
		{
			SoundManager.Play("button_Touch", 0f);
			gm.MoveToPage("PageRank", 0.25f);
		}
	}

	/// <summary>
	/// Support is refused only for a city with no owner; for the player's own city its coordinates
	/// are written into ExceptCoorList slots 0 to 3.
	/// </summary>
	private void MoveToCityList_ForSupport()
	{
		if (mIsMasterless)
		{
			PopUp();
			return;
		}
		GMPage.Get("PageMapCityList", true).PrePageName = "PageMapCityInfo";
		GMPage.Get("PageMapCityList", true).NextPageName = "PageMapVolunteer";
		if (mIsMycity)
		{
			PageMapCityList.ExceptCoorList[0] = Continent.ToString();
			PageMapCityList.ExceptCoorList[1] = Area.ToString();
			PageMapCityList.ExceptCoorList[2] = Col.ToString();
			PageMapCityList.ExceptCoorList[3] = Row.ToString();
		}
		TroopsKind = "支援";
		SoundManager.Play("button_Touch", 0f);
		gm.MoveToPage("PageMapCityList", 0.25f);
	}

	private void MoveToCityList_Reconnaissance()
	{
		if (mIsMasterless || mIsMycity)
		{
			PopUp();
			return;
		}
		GMPage.Get("PageMapCityList", true).PrePageName = "PageMapCityInfo";
		GMPage.Get("PageMapCityList", true).NextPageName = "PageMapReconnaissance";
		TroopsKind = "侦查";
		SoundManager.Play("button_Touch", 0f);
		gm.MoveToPage("PageMapCityList", 0.25f);
	}

	private void MoveToCityList_Attack()
	{
		if (mIsMasterless || mIsMycity)
		{
			PopUp();
			return;
		}
		GMPage.Get("PageMapCityList", true).PrePageName = "PageMapCityInfo";
		GMPage.Get("PageMapCityList", true).NextPageName = "PageMapAttack";
		TroopsKind = "征战";
		SoundManager.Play("button_Touch", 0f);
		gm.MoveToPage("PageMapCityList", 0.25f);
	}

	/// <summary>
	/// Unlike attack, this is allowed on cities with no owner. It opens the same next page as
	/// attack and differs only by TroopsKind "远征", which PageMapAttackBuff sends as occupy.
	/// </summary>
	private void MoveToCityList_Occupation()
	{
		if (mIsMycity)
		{
			PopUp();
			return;
		}
		SoundManager.Play("button_Touch", 0f);
		GMPage.Get("PageMapCityList", true).PrePageName = "PageMapCityInfo";
		GMPage.Get("PageMapCityList", true).NextPageName = "PageMapAttack";
		TroopsKind = "远征";
		gm.MoveToPage("PageMapCityList", 0.25f);
	}

	/// <summary>
	/// Has no guard and does not set TroopsKind.
	/// </summary>
	private void MoveToCityList_Move()
	{
		SoundManager.Play("button_Touch", 0f);
		GMPage.Get("PageMapCityList", true).PrePageName = "PageMapCityInfo";
		GMPage.Get("PageMapCityList", true).NextPageName = "PopMapMove";
		gm.MoveToPage("PageMapCityList", 0.25f);
	}

	public override void willAppear()
	{
		updatePage();
	}

	public override void appear()
	{
		StatusData.IsTryPostTrue("PageMapCityInfo");
	}

	/// <summary>
	/// The list fields read here are: 0 to 2 flag marks, 3 the level ("0" means no owner), 4 the
	/// hero name, 5 the total rank, 7 the city name, 8 the town style and 10 the city rank.
	/// </summary>
	public override void updatePage()
	{
		List<string> list = Get_Map_User(Continent, Area, Cell);
		mIsMycity = false;
		if (list != null)
		{
			string spriteName = null;
			// Flag precedence is list[0] (own city, gold), then list[1] (blue), then list[2]
			// (violet); if none equals 1 the flag is hidden.
			if (int.Parse(list[0]) == 1)
			{
				mIsMycity = true;
				spriteName = "05_Map_Alliancemark_gold";
			}
			else if (int.Parse(list[1]) == 1)
			{
				spriteName = "05_Map_Alliancemark_blue";
			}
			else if (int.Parse(list[2]) == 1)
			{
				spriteName = "05_Map_Alliancemark_violet";
			}
			if (spriteName == null)
			{
				Sprite_Flag.gameObject.SetActiveRecursively(false);
			}
			else
			{
				Sprite_Flag.gameObject.SetActiveRecursively(true);
				Sprite_Flag.spriteId = Sprite_Flag.GetSpriteIdByName(spriteName);
			}
			if (list[3].Equals("0"))
			{
				// A city with no owner hides both ranks and shows a black label moved down in
				// place of the hero name.
				mIsMasterless = true;
				HeroName = null;
				Text_Total_Rank.gameObject.SetActiveRecursively(false);
				Text_City_Rank.gameObject.SetActiveRecursively(false);
				m_Text_Label.transform.localPosition = new Vector3(0f, -41.03618f, 0f);
				m_Text_Label.color = Color.black;
				m_Text_Label.text = "无主之城";
			}
			else
			{
				mIsMasterless = false;
				HeroName = list[4];
				Text_Total_Rank.gameObject.SetActiveRecursively(true);
				Text_City_Rank.gameObject.SetActiveRecursively(true);
				m_Text_Label.transform.localPosition = Vector3.zero;
				m_Text_Label.color = Color.blue;
				m_Text_Label.text = Util.SB(new string[4] { list[4], " (Lv. ", list[3], ")" });
				Util.Text(Text_Total_Rank, Util.SB(new string[2] { "总排行 : ", list[5] }));
				Util.Text(Text_City_Rank, Util.SB(new string[2] { "城池排名 : ", list[10] }));
			}
			// An empty name shows "(无)" on the label, but CityName stores "(默默无闻)" for other
			// pages.
			if (list[7].Length > 0)
			{
				CityName = list[7];
				m_Text_City_Label.text = "城池名称 : " + CityName;
			}
			else
			{
				CityName = "(默默无闻)";
				m_Text_City_Label.text = "城池名称 : (无)";
			}
			// Continent 2, Area 5, Col 3, Row 7 display as "(2大陆 5地区 3:7)".
			Util.Text(Text_Coor, Util.SB(new string[9]
			{
				"(",
				Continent.ToString(),
				"大陆 ",
				Area.ToString(),
				"地区 ",
				Col.ToString(),
				":",
				Row.ToString(),
				")"
			}));
			// Owned cities use the town sprite chosen by list[8] (1 or 2; other values keep the
			// current sprite), while a city with no owner is drawn at double scale with
			// SpriteName. Sprite IDs are looked up through Sprite_Flag.
			if (!list[3].Equals("0"))
			{
				Sprite_City_Illustration.scale = new Vector3(1f, 1f, 1f);
				if (int.Parse(list[8]) == 1)
				{
					Sprite_City_Illustration.spriteId = Sprite_Flag.GetSpriteIdByName("05_Map_town_white01");
				}
				else if (int.Parse(list[8]) == 2)
				{
					Sprite_City_Illustration.spriteId = Sprite_Flag.GetSpriteIdByName("05_Map_town_Black01");
				}
			}
			else
			{
				Sprite_City_Illustration.scale = new Vector3(2f, 2f, 1f);
				Sprite_City_Illustration.spriteId = Sprite_Flag.GetSpriteIdByName(SpriteName);
			}
		}
		// Greys out the commands that PopUp would refuse; with no owner the occupation button
		// shifts left and the move button appears, while for the own city occupation is greyed,
		// centred, and move is hidden.
		if (mIsMasterless || mIsMycity)
		{
			TextTitle_mail.color = Color.gray;
			TextTitle_UserInput.color = Color.gray;
			EventManager.Change_TextMesh(Text_ButtonName_Reconnaissance, "侦查", Color.gray);
			EventManager.Change_TextMesh(Text_ButtonName_Attack, "征战", Color.gray);
			if (mIsMasterless)
			{
				EventManager.Change_TextMesh(Text_ButtonName_Supprot, "支援", Color.gray);
				Obj_Button_Occupation.transform.localPosition = new Vector3(-95.87503f, -264.1367f, -71.12769f);
				Obj_Button_Move.SetActiveRecursively(true);
			}
			else
			{
				EventManager.Change_TextMesh(Text_ButtonName_Occupation, "远征军出兵", Color.gray);
				Obj_Button_Occupation.transform.localPosition = new Vector3(0f, -264.1367f, -71.12769f);
				Obj_Button_Move.SetActiveRecursively(false);
			}
		}
		else
		{
			Obj_Button_Occupation.transform.localPosition = new Vector3(0f, -264.1367f, -71.12769f);
			Obj_Button_Move.SetActiveRecursively(false);
			TextTitle_mail.color = Color.black;
			TextTitle_UserInput.color = Color.black;
		}
		TextTitle_mail.Commit();
		TextTitle_UserInput.Commit();
	}

	/// <summary>
	/// Sends the request only when no fresh cache exists; its value is "mcI-" followed by
	/// Continent, Area and Cell joined by "-".
	/// </summary>
	public override void Post_Before_Appear()
	{
		List<string> list = Get_Map_User(Continent, Area, Cell);
		if (list == null)
		{
			gm.URL(Util.Post(new string[2] { "request", Util.SB(new string[6] { "mcI-", Continent.ToString(), "-", Area.ToString(), "-", Cell.ToString() }) }));
		}
		// updatePage only greys button labels and never restores them, so they are reset to white
		// here.
		InitButtonText();
	}

	private void PopUp()
	{
		if (mIsMasterless)
		{
			gm.ShowAlert("对于无主之城池无法使用该命令.", null);
		}
		else
		{
			gm.ShowAlert("对于己方城池无法使用该命令.", null);
		}
	}

	/// <summary>
	/// Restores all four command labels to white with their default text.
	/// </summary>
	private void InitButtonText()
	{
		EventManager.Change_TextMesh(Text_ButtonName_Reconnaissance, "侦查", Color.white);
		EventManager.Change_TextMesh(Text_ButtonName_Attack, "征战", Color.white);
		EventManager.Change_TextMesh(Text_ButtonName_Supprot, "支援", Color.white);
		EventManager.Change_TextMesh(Text_ButtonName_Occupation, "远征军出兵", Color.white);
	}
}
