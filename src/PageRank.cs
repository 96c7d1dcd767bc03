/*
 * Drives a ranking screen with four ranked-list tabs (total, hero, city, war), a weekly-ranking
 * tab and a weekly reward tab, all on a ten-row table. Each tab switch or page move posts a form
 * through gm.URL and records which request it sent in severCommunication. When a reply arrives,
 * success_Recv_Data uses that value to redraw from HeroData lists such as
 * "rank_list/<kind>/<page>", "hero_rank/<name>" and "week_list". The static m_CurrentPageKind and
 * the per-category m_CurrentPageNumber slots let the screen return to the last tab and page when
 * it reopens. Tapping a filled row opens PageHeroInfo for that hero.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class PageRank : PageManager
{
	/// <summary>
	/// Row count of the ranking table, and also the jump size for the large left and right page
	/// moves.
	/// </summary>
	private const int MAXLISTCOUNT = 10;			// 最大ListCount
	/// <summary>
	/// Each of these per-row arrays is filled in Awake from scene objects named "01_…" through
	/// "10_…", so index i matches row i + 1.
	/// </summary>
	private tk2dButton[] m_Button_AllanceHeros = new tk2dButton[MAXLISTCOUNT];
	private tk2dTextMesh[] m_Text_RankLevels = new tk2dTextMesh[MAXLISTCOUNT];
	private tk2dTextMesh[] m_Text_Races = new tk2dTextMesh[MAXLISTCOUNT];
	private UILabel[] m_Text_HeroNames = new UILabel[MAXLISTCOUNT];
	private tk2dTextMesh[] m_Text_Levels = new tk2dTextMesh[MAXLISTCOUNT];
	private tk2dTextMesh[] m_Text_RankingPoints = new tk2dTextMesh[MAXLISTCOUNT];
	private tk2dSlicedSprite[] m_SlicedSprite_Selected = new tk2dSlicedSprite[MAXLISTCOUNT];
	/// <summary>
	/// Static, so the selected tab survives when the page closes and reopens. willAppear reopens
	/// it, and any value other than the five listed kinds, including the default "r", opens the
	/// reward tab.
	/// </summary>
	public static string m_CurrentPageKind = "r";	// "t" : 总排名, "q" : 英雄排名, "c" : 城市排名, "a" : 战争排名, "w" : 周排名;
	private string m_TargetHeroName;
	/// <summary>
	/// One remembered page per category, indexed through Search_CategeryIndex (t 0, q 1, c 2, a 3,
	/// w 4). Pages start at 1.
	/// </summary>
	private int[] m_CurrentPageNumber = new int[]{ 1, 1, 1, 1, 1 };		// { 총, 영웅, 도시, 전쟁, 주 전용 } 페이지;

	// 버튼.
	private tk2dButton m_TotalRank_Button;
	private tk2dButton m_HeroRank_Button;
	private tk2dButton m_CityRank_Button;
	private tk2dButton m_WarRank_Button;
	private tk2dButton m_WeekRank_Button;
	private tk2dButton m_Reward_Button;

	// 플레이어 이름 검색.
	private UILabel m_Text_SearchHeroName_Imput;

	// 랭킹 페이지 숫자.
	private tk2dTextMesh m_Txt_Area_Number;

	// 나의 랭킹 포인트.
	private tk2dTextMesh m_Text_MyRanking_Point;
	/// <summary>
	/// Also used in the code below; nothing here reads it.
	/// </summary>
	private string mNowKeyText = string.Empty;

	// 터치 선택.
	private GameObject m_TouchedSelectedImage;
	/// <summary>
	/// Root of the reward tab. The Touch_* handlers switch it on and off opposite Hero_List.
	/// </summary>
	private GameObject mRewardPage;

	// key control 관련
	KeyboardControl mKeyboardControl;

	// 받아오는 Week List
	List<string> mWeekList;
	/// <summary>
	/// Left and right text columns of the weekly reward table, filled line by line by
	/// Create_Reward_String.
	/// </summary>
	private UILabel mLabel_L;
	private UILabel mLabel_R;

	// 나의 주 랭킹.
	private tk2dTextMesh m_Text_myWeekRanking;

	// 나의 주 점수.
	private tk2dTextMesh m_Text_myWeekScore;

	// 나의 주 보상.
	private tk2dTextMesh m_Text_myReward;

	// 저번주 랭킹, 점수;
	private tk2dTextMesh m_Text_LastRanking;
	private tk2dTextMesh m_Text_LastScore;

	// 이번주 사람 수
	private tk2dTextMesh m_Text_UserCount;

	// 남은 시간
	private tk2dTextMesh m_Text_Time;
	// 남은 시간 타이틀
	private tk2dTextMesh Text_Time_Title;
	/// <summary>
	/// Element 0 is the template crystal icon from the scene. Update_RewardList clones it once per
	/// reward row and appends each clone, so the list grows on every call.
	/// </summary>
	public List<tk2dSprite> m_Sprite_Crystal = new List<tk2dSprite>();
	public List<tk2dButton> mB_Sprite_Crystal = new List<tk2dButton>();

	// 선택 이미지
	private tk2dSprite m_Sprite_Selected_Reward;
	private tk2dSprite m_Sprite_Selected_WeekRank;

	// 보상 받기 버튼
	private tk2dButton m_RewardReceive_Button;
	private tk2dTextMesh m_Text_MyReward_Button;
	private GameObject Hero_List;

	// 남은 시간
	private Alarm m_RemainTime = new Alarm();
	/// <summary>
	/// Names the request sent most recently. success_Recv_Data switches on it, so each Request_*
	/// method must set it for the reply to be handled.
	/// </summary>
	private SeverCommunication severCommunication = SeverCommunication.None;
	private PopAnnouncement_Small popAnnouncement_Small;
	private GameObject heroList;
	private GameObject moveWindow;
	private GameObject myRankWindow;
	private PopItemNormal popItemNormal;
	private tk2dButton rewardButton;
	private tk2dSprite rewardButtonS;

	private enum SeverCommunication
	{
		None,
		Request_RankTextContents,
		Request_HeroRanking,
		Request_RewardReceive,
		Request_wr
	}

	/// <summary>
	/// Looks up every widget by object name before any handler runs. Each later method assumes
	/// these lookups found their object.
	/// </summary>
	void Awake()
	{
		popItemNormal = (PopItemNormal)GMPop.Get("PopItemNormal");
		popItemNormal.gameObject.SetActiveRecursively(false);
		rewardButton = this.FindComponent<tk2dButton>("Image_Crystal");
		rewardButtonS = this.FindComponent<tk2dSprite>("Image_Crystal");

		m_TotalRank_Button		= this.FindComponent<tk2dButton>("02_TotalRank_Button");
		m_HeroRank_Button 		= this.FindComponent<tk2dButton>("03_HeroRank_Button");
		m_CityRank_Button		= this.FindComponent<tk2dButton>("04_CityRank_Button");
		m_WarRank_Button		= this.FindComponent<tk2dButton>("05_WarRank_Button");
		m_WeekRank_Button 		= this.FindComponent<tk2dButton>("06_WeekRank_Button");
		m_Reward_Button 		= this.FindComponent<tk2dButton>("07_Reward_Button");
		m_RewardReceive_Button 	= this.FindComponent<tk2dButton>("Reward_Receive_Button");

		m_Text_MyReward_Button	= this.FindComponent<tk2dTextMesh>("02_Text_BCrystal");
		m_Txt_Area_Number		= this.FindComponent<tk2dTextMesh>("02_Txt_Area_Number");
		m_Text_MyRanking_Point	= this.FindComponent<tk2dTextMesh>("03_Text_MyRanking_Point");

		m_Text_SearchHeroName_Imput = this.FindComponent<UILabel>("Text_SearchHeroName_Imput");

		mRewardPage = this.FindComponent<GameObject>("RewardPage");
		m_Text_myWeekRanking = this.FindComponent<tk2dTextMesh>("01_Text_MyWeekRanking");
		m_Text_myWeekScore = this.FindComponent<tk2dTextMesh>("01_Text_MyWeekScore");
		m_Text_myReward = this.FindComponent<tk2dTextMesh>("02_Text_RCrystal");
		m_Text_LastRanking = this.FindComponent<tk2dTextMesh>("01_Text_LastWeekRanking");
		m_Text_LastScore = this.FindComponent<tk2dTextMesh>("01_Text_LastWeekScore");
		m_Text_UserCount = this.FindComponent<tk2dTextMesh>("01_Text_UserCount");
		m_Text_Time = this.FindComponent<tk2dTextMesh>("01_Text_Time");
		Text_Time_Title = this.FindComponent<tk2dTextMesh>("02_Text_Time_Title");
		m_Sprite_Selected_Reward = this.FindComponent<tk2dSprite>("Selected_Reward");
		m_Sprite_Selected_WeekRank = this.FindComponent<tk2dSprite>("Selected_WeekRank");
		Hero_List = this.FindComponent<GameObject>("04_Hero_List");

		// (i + 1).ToString("00") builds the zero-padded prefix, for example i = 0 gives
		// "01_Text_RankLevel".
		for (int i = 0 ; i < MAXLISTCOUNT ; i++)
		{
			m_Button_AllanceHeros[i]	= this.FindComponent<tk2dButton>(Util.StringBuild((i + 1).ToString("00"), "_Button_AllanceHero"));
			m_Text_RankLevels[i] 	= this.FindComponent<tk2dTextMesh>(Util.StringBuild((i + 1).ToString("00"), "_Text_RankLevel"));
			m_Text_Races[i] 		= this.FindComponent<tk2dTextMesh>(Util.StringBuild((i + 1).ToString("00"), "_Text_Race"));
			m_Text_HeroNames[i] 	= this.FindComponent<UILabel>(Util.StringBuild((i + 1).ToString("00"), "_Text_HeroName"));
			m_Text_Levels[i]		= this.FindComponent<tk2dTextMesh>(Util.StringBuild((i + 1).ToString("00"), "_Text_Level"));
			m_Text_RankingPoints[i]	= this.FindComponent<tk2dTextMesh>(Util.StringBuild((i + 1).ToString("00"), "_Text_RankingPoint"));

			m_SlicedSprite_Selected[i] = this.FindComponent<tk2dSlicedSprite>(Util.StringBuild((i + 1).ToString("00"), "_SlicedSprite_Selected"));
		}
		mLabel_L = this.FindComponent<UILabel>("00_Target");
		mLabel_R = this.FindComponent<UILabel>("01_Reward");
		m_Sprite_Crystal.Add(this.FindComponent<tk2dSprite>("02_Sprite_Crystal"));
		mB_Sprite_Crystal.Add(this.FindComponent<tk2dButton>("02_Sprite_Crystal"));

		// Every row button goes to the same handler, which finds its row from the first two
		// characters of the button's name.
		foreach (tk2dButton button in m_Button_AllanceHeros)
		{
			button.ButtonPressedEvent += Touch_HeroInformation;
		}

		// Fills all rows with "-" so untouched rows read as empty. Touch_HeroInformation ignores
		// taps on those rows.
		Initialization_InformationTabList();

		// 키 컨트롤 관련
		tk2dButton KeyCancel = this.FindComponent<tk2dButton>("03_Button_SearchHeroName_Imput");
		// Links the search label and its cancel button to keyboard input, passing the label's
		// starting colour and an empty string.
		mKeyboardControl = gameObject.AddComponent("KeyboardControl") as KeyboardControl;
		mKeyboardControl.SetReceiver
		(
		 	m_Text_SearchHeroName_Imput,
			KeyCancel,
			m_Text_SearchHeroName_Imput.color,
			string.Empty
		);

		heroList = this.FindComponent<GameObject>("04_Hero_List");
		moveWindow = this.FindComponent<GameObject>("05_MidUnder_MoveWindow");
		myRankWindow = this.FindComponent<GameObject>("11_MyRankWindow");
	}

	void Update()
	{
		Update_RemainTime();
	}

	/// <summary>
	/// Does nothing yet.
	/// </summary>
	private void Touch_SearchHeroRankButton()
	{
		// ------ 영웅 순위 검색하기 버튼 ------
	}
	
	private void Touch_HeroRankingButton()
	{
		// ------ 영웅 순위 보기 버튼 (버튼 중 해주세요) ------
		m_TargetHeroName = m_Text_SearchHeroName_Imput.text;
		// Drops the search when the field is empty or still shows the prompt text that
		// success_Recv_Data writes back after each page load.
		if (string.IsNullOrEmpty(m_TargetHeroName) || (m_TargetHeroName.Equals("请输入英雄名称")))
		{
			return;
		}
		else
		{
			Request_SearchHeroRank(m_TargetHeroName, m_CurrentPageKind);
		}
	}

	private void MoveToHeroInfo()
	{
		gm.MoveToPage("PageHeroInfo", 0.25f);
	}

	/// <summary>
	/// Sends the first request as the page is about to appear. The request string is "wr:rank:hR-"
	/// followed by the player's own name, plus the current kind and that category's remembered
	/// page. For "r", the kind has no category slot, so the page sent is 1.
	/// </summary>
	public override void Post_Before_Appear()	
	{
		// 총 랭킹, 영웅, 성, 전쟁 --> 이동했을 때 이전에 있던 페이지로 이동하기 위해서 예외처리함.
		int Number = 1;
		int CategeryIndex = Search_CategeryIndex(m_CurrentPageKind);
		if (CategeryIndex != -1)
		{
			Number = m_CurrentPageNumber[CategeryIndex];
		}

		WWWForm wwwF = Util.Post(
			"request", Util.StringBuild("wr:rank:hR-", HeroData.select("name")),
			"t", m_CurrentPageKind, "p", Number.ToString());

		gm.URL(wwwF);
	}

	/// <summary>
	/// Resets the tab art, then reopens the tab named by the static m_CurrentPageKind, which in
	/// turn sends that tab's request. Set_RewardPage runs first so the week data and timer are
	/// filled whichever tab opens.
	/// </summary>
	public override void willAppear()
	{
		Set_RewardPage();
		Disappear_SelectedImage();
		Deactive_TotalRankButton(m_TotalRank_Button);
		Deactive_TotalRankButton(m_HeroRank_Button);
		Deactive_TotalRankButton(m_Reward_Button);
		Deactive_TotalRankButton(m_WarRank_Button);
		m_Sprite_Selected_WeekRank.gameObject.SetActiveRecursively(false);

		if (!string.IsNullOrEmpty(m_CurrentPageKind))
		{
			if (m_CurrentPageKind.Equals("t"))
			{
				Touch_TotalRankButton();
			}
			else if (m_CurrentPageKind.Equals("q"))
			{
				Touch_HeroRankButton();
			}
			else if (m_CurrentPageKind.Equals("c"))
			{
				Touch_CityRankButton();
			}
			else if (m_CurrentPageKind.Equals("w"))
			{
				Touch_WeekRankButton();
			}
			else if (m_CurrentPageKind.Equals("a"))
			{
				Touch_WarRankButton();
			}
			else
			{
				Touch_RewardButton();
			}
		}
	}

	/// <summary>
	/// Reads "hero_rank/&lt;name&gt;" and returns the entry at the kind's category index. It
	/// returns 0 when the list is absent, the kind is unknown or the entry is not an integer.
	/// </summary>
	private int Search_Ranking(string heroName, string rankingKind)
	{
		int returnRanking = 0;

		List<string> HeroS = HeroData.select_list(Util.StringBuild("hero_rank/", heroName));
		if (HeroS != null)
		{
			int Index = Search_CategeryIndex(rankingKind);
			if (Index != -1)
			{
				int.TryParse(HeroS[Index], out returnRanking);
			}
		}
		return returnRanking;
	}

	/// <summary>
	/// Maps a kind letter to its slot in m_CurrentPageNumber and in the "hero_rank" list. Every
	/// other string, including "r", gives -1, which callers treat as "no ranked list".
	/// </summary>
	private int Search_CategeryIndex(string rankingKind)
	{
		if (rankingKind.Equals("t"))
		{
			return 0;
		}
		else if (rankingKind.Equals("q"))
		{
			return 1;
		}
		else if (rankingKind.Equals("a"))
		{
			return 3;
		}
		else if (rankingKind.Equals("c"))
		{
			return 2;
		}
		else if (rankingKind.Equals("w"))
		{
			return 4;
		}

		return -1;;
	}

	// Update MyRanking;
	private void Update_MyRanking()
	{
		// Shows the player's own rank for the current kind, or 0 when it is not known.
		string heroName = HeroData.select("name");
		int ranking = Search_Ranking(heroName, m_CurrentPageKind);

		EventManager.Change_TextMesh(m_Text_MyRanking_Point, ranking.ToString());
	}

	/// <summary>
	/// Searches for the player's own name, and the reply then jumps to the page that contains them.
	/// </summary>
	private void Touch_MoveMyRankingPage()
	{
		// 1. 나의 순위 찾기 --> 페이지 이동.
		m_TargetHeroName = HeroData.select("name");
		Request_SearchHeroRank(m_TargetHeroName, m_CurrentPageKind);
	}

	private void Disappear_SelectedImage()
	{
		// 이미지 투명하기.
		foreach (tk2dSlicedSprite sprite in m_SlicedSprite_Selected)
		{
			// Makes the highlight fully transparent instead of disabling it, so every row's
			// highlight can be shown again later just by changing its colour.
			sprite.color = new Color(0, 0, 0, 0);
		}
	}

	// 숫자 업데이트.
	private void Update_RankPage_Number(int currentPageNumber, string pageKind)
	{
		// Shows "current >> last", for example page 1234 of 5000 reads "1,234 >> 5,000". int.Parse
		// throws if the "rank_max_page/<kind>" entry is missing or not numeric.
		string pageInformation = null;
		string page = HeroData.select(Util.StringBuild("rank_max_page/", pageKind));
		pageInformation = Util.StringBuild(currentPageNumber.ToString("###,###"), " >> ", int.Parse(page).ToString("###,###"));
		
		EventManager.Change_TextMesh(m_Txt_Area_Number, pageInformation);
	}

	// 텍스트 업데이트.
	private void Update_RankContents(int currentPageNumber, string pageKind)
	{
		// Clears all rows first, so rows that the reply does not cover keep "-" instead of old
		// data.
		Initialization_InformationTabList();
		
		string myRace = null;
		List<string> HeroS = HeroData.select_list(Util.StringBuild("rank_list/", pageKind, "/", currentPageNumber.ToString()));
		if (HeroS == null)
		{
			return;
		}
		// The list is flat with five fields per hero: rank, race flag, name, level and points.
		// With 23 entries, 23 / 5 = 4 rows are drawn and the last 3 entries are ignored.
		for (int i = 0 ; i < HeroS.Count / 5 ; i++)
		{
			EventManager.Change_TextMesh(m_Text_RankLevels[i], HeroS[i * 5]);
			// A race flag of "1" gets one label, and any other value gets the other.
			myRace = HeroS[(i * 5) + 1].Equals("1") ? "光辉" : "暗夜";
			EventManager.Change_TextMesh(m_Text_Races[i], myRace);
			m_Text_HeroNames[i].text = HeroS[(i * 5) + 2];
			EventManager.Change_TextMesh(m_Text_Levels[i], HeroS[(i * 5) + 3]);
			EventManager.Change_TextMesh(m_Text_RankingPoints[i], int.Parse(HeroS[(i * 5) + 4]).ToString("###,###"));
		}
	}

	private void Initialization_InformationTabList()
	{
		for (int i = 0 ; i < MAXLISTCOUNT ; i++)
		{
			EventManager.Change_TextMesh(m_Text_RankLevels[i], "-");
			EventManager.Change_TextMesh(m_Text_Races[i], "-");
			m_Text_HeroNames[i].text = "-";
			EventManager.Change_TextMesh(m_Text_Levels[i], "-");
			EventManager.Change_TextMesh(m_Text_RankingPoints[i], "-");
		}
	}

	private void Touch_HeroInformation(tk2dButton sender)
	{
		// Remove(2) keeps the row prefix, for example "03_Button_AllanceHero" becomes "03", which
		// is then used to find that row's name label and highlight.
		string selectedNumber = sender.name.Remove(2);
		string selectedName = sender.transform.FindChild(Util.StringBuild(selectedNumber, "_Text_HeroName")).GetComponent<UILabel>().text;
		if (selectedName.Equals("-"))
		{
			return;
		}
		else
		{
			tk2dSlicedSprite selectedImage = sender.transform.FindChild(Util.StringBuild(selectedNumber, "_SlicedSprite_Selected")).GetComponent<tk2dSlicedSprite>();
			m_TouchedSelectedImage = selectedImage.transform.gameObject;

			// Hands the name to PageHeroInfo before moving, so that page opens on the tapped hero.
			PageHeroInfo heroInfo = (PageHeroInfo)GMPage.Get("PageHeroInfo", true);
			heroInfo.HeroName = selectedName;

			Disappear_SelectedImage();
			Active_SelectedIamge(selectedImage);
			// Pops the highlight up to 1.26 scale over 0.14 s. When that finishes, iTween calls
			// ScaleDownEvent on this object, which eases it back to 1.0.
			iTween.ScaleTo(m_TouchedSelectedImage, iTween.Hash("x", 1.26f, "y", 1.26f, 
			                                                   "time", 0.14f, "easetype", "easeOutCirc",
			                                                   "oncomplete", "ScaleDownEvent", "oncompletetarget", this.gameObject)); 
		
			gm.MoveToPage("PageHeroInfo", 0.25f);
		}
	}

	private void ScaleDownEvent()
	{
		iTween.ScaleTo(m_TouchedSelectedImage, iTween.Hash("x", 1.0f, "y", 1.0f,
		                                                   "time", 0.15f, "easetype", "easeOutCirc")); 
	}

	private void Active_SelectedIamge(tk2dSlicedSprite selectedImage)
	{
		selectedImage.color = new Color(1, 1, 1, 1);
	}

	/// <summary>
	/// Each of the four list tabs follows the same steps: restore the list layout, set the kind,
	/// hide the reward page and selection marks, request the remembered page for that kind, then
	/// set the tab button images.
	/// </summary>
	public void Touch_TotalRankButton()
	{
		hiddenMyRank();
		m_CurrentPageKind = "t";
		mRewardPage.gameObject.SetActiveRecursively(false);
		m_Sprite_Selected_WeekRank.gameObject.SetActiveRecursively(false);
		m_Sprite_Selected_Reward.gameObject.SetActiveRecursively(false);
		Hero_List.gameObject.SetActiveRecursively(true);

		Request_RepreshRankPage(m_CurrentPageNumber[Search_CategeryIndex("t")], m_CurrentPageKind);

		Active_TotalRankButton(m_TotalRank_Button);
		Deactive_TotalRankButton(m_HeroRank_Button);
		Deactive_TotalRankButton(m_Reward_Button);
		Deactive_TotalRankButton(m_WarRank_Button);
	}

	private void Touch_HeroRankButton()
	{
		hiddenMyRank();
		m_CurrentPageKind = "q";
		mRewardPage.gameObject.SetActiveRecursively(false);
		m_Sprite_Selected_WeekRank.gameObject.SetActiveRecursively(false);
		m_Sprite_Selected_Reward.gameObject.SetActiveRecursively(false);
		Hero_List.gameObject.SetActiveRecursively(true);

		Request_RepreshRankPage(m_CurrentPageNumber[Search_CategeryIndex("q")], m_CurrentPageKind);

		Deactive_TotalRankButton(m_TotalRank_Button);
		Active_TotalRankButton(m_HeroRank_Button);
		Deactive_TotalRankButton(m_Reward_Button);
		Deactive_TotalRankButton(m_WarRank_Button);
	}

	private void Touch_CityRankButton()
	{
		hiddenMyRank();
		m_CurrentPageKind = "c";
		mRewardPage.gameObject.SetActiveRecursively(false);
		m_Sprite_Selected_WeekRank.gameObject.SetActiveRecursively(false);
		m_Sprite_Selected_Reward.gameObject.SetActiveRecursively(false);
		Hero_List.gameObject.SetActiveRecursively(true);

		Request_RepreshRankPage(m_CurrentPageNumber[Search_CategeryIndex("c")], m_CurrentPageKind);

		Deactive_TotalRankButton(m_TotalRank_Button);
		Deactive_TotalRankButton(m_HeroRank_Button);
		Active_TotalRankButton(m_Reward_Button);
		Deactive_TotalRankButton(m_WarRank_Button);
	}

	private void Touch_WarRankButton()
	{
		hiddenMyRank();
		m_CurrentPageKind = "a";
		mRewardPage.gameObject.SetActiveRecursively(false);
		m_Sprite_Selected_WeekRank.gameObject.SetActiveRecursively(false);
		m_Sprite_Selected_Reward.gameObject.SetActiveRecursively(false);
		Hero_List.gameObject.SetActiveRecursively(true);

		// 총 랭킹, 영웅, 성, 전쟁 --> 이동했을 때 이전에 있던 페이지로 이동하기 위해서 예외처리함.
		Request_RepreshRankPage(m_CurrentPageNumber[Search_CategeryIndex("a")], m_CurrentPageKind);

		Deactive_TotalRankButton(m_TotalRank_Button);
		Deactive_TotalRankButton(m_HeroRank_Button);
		Deactive_TotalRankButton(m_Reward_Button);
		Active_TotalRankButton(m_WarRank_Button);
	}

	/// <summary>
	/// Unlike the list tabs, this shows the my-rank layout and always restarts the week list at
	/// page 1 rather than the remembered page.
	/// </summary>
	private void Touch_WeekRankButton()
	{
		showMyRank();
		m_CurrentPageKind = "w";
		Hero_List.gameObject.SetActiveRecursively(false);
		mRewardPage.gameObject.SetActiveRecursively(false);
		m_Sprite_Selected_WeekRank.gameObject.SetActiveRecursively(true);
		m_Sprite_Selected_Reward.gameObject.SetActiveRecursively(false);
		Hero_List.gameObject.SetActiveRecursively(true);

		int CategeryIndex = Search_CategeryIndex(m_CurrentPageKind);
		if (CategeryIndex == -1)
		{
			return;
		}
		// 총 랭킹, 영웅, 성, 전쟁 --> 이동했을 때 이전에 있던 페이지로 이동하기 위해서 예외처리함.
		m_CurrentPageNumber[CategeryIndex] = 1;
		Request_RepreshRankPage(m_CurrentPageNumber[CategeryIndex], m_CurrentPageKind);

		Deactive_TotalRankButton(m_TotalRank_Button);
		Deactive_TotalRankButton(m_HeroRank_Button);
		Active_TotalRankButton(m_Reward_Button);
		Deactive_TotalRankButton(m_WarRank_Button);
	}

	/// <summary>
	/// Sends the "wr" request before switching the view. The reply is handled by Set_RewardPage
	/// through success_Recv_Data.
	/// </summary>
	private void Touch_RewardButton()
	{
		Update_RewardPage();
		m_CurrentPageKind = "r";							// 보상
		
		m_Sprite_Selected_Reward.gameObject.SetActiveRecursively(true);
		m_Sprite_Selected_WeekRank.gameObject.SetActiveRecursively(false);
		mRewardPage.gameObject.SetActiveRecursively(true);

		Hero_List.gameObject.SetActiveRecursively(false);

		Deactive_TotalRankButton(m_TotalRank_Button);
		Deactive_TotalRankButton(m_HeroRank_Button);
		Active_TotalRankButton(m_Reward_Button);
		Deactive_TotalRankButton(m_WarRank_Button);
	}

	/// <summary>
	/// Clamps at page 1. For example, page 3 with jump 10 gives -7, which becomes 1. The remembered
	/// page is stored only after the request is sent.
	/// </summary>
	private void Move_Left(int jump = 1)
	{
		int Index = Search_CategeryIndex(m_CurrentPageKind);
		if (Index == -1)
		{
			return;
		}
		int currentPage = m_CurrentPageNumber[Index];

		currentPage -= jump;
		if (currentPage < 1)
		{
			currentPage = 1;
		}
		
		Request_RepreshRankPage(currentPage, m_CurrentPageKind);
		m_CurrentPageNumber[Index] = currentPage;
	}

	/// <summary>
	/// Clamps at the server-reported maximum. For example, page 5 with jump 10 and maximum 12 gives
	/// 15, which becomes 12. Nothing is done for the reward kind, which has index -1.
	/// </summary>
	private void Move_Right(int jump = 1)
	{
		int Index = Search_CategeryIndex(m_CurrentPageKind);
		if (Index == -1)
		{
			return;
		}
		int currentPage = m_CurrentPageNumber[Index];

		currentPage += jump;
		int maxPage = HeroData.select_int(Util.StringBuild("rank_max_page/", m_CurrentPageKind));
		if (currentPage > maxPage)
		{
			currentPage = maxPage;
		}

		Request_RepreshRankPage(currentPage, m_CurrentPageKind);
		m_CurrentPageNumber[Index] = currentPage;
	}

	private void Touch_LeftMove()
	{
		Move_Left(1);
	}

	private void Touch_LeftLargeMove()
	{
		Move_Left(MAXLISTCOUNT);
	}

	private void Touch_RightMove()
	{
		Move_Right(1);
	}

	private void Touch_RightLargeMove()
	{
		Move_Right(MAXLISTCOUNT);
	}
		
	/// <summary>
	/// Marks a tab as selected by swapping to the "06_Top_Button" image. It blanks the button's up,
	/// down and pressed sprite names and then refreshes its sprite ids.
	/// </summary>
	private void Active_TotalRankButton(tk2dButton button)
	{
		EventManager.Change_2DTKIMG_ByName(button.transform.gameObject, "06_Top_Button");
		button.buttonDownSprite = string.Empty;
		button.buttonUpSprite = string.Empty;
		button.buttonPressedSprite = string.Empty;
		button.UpdateSpriteIds();
	}

	/// <summary>
	/// Only swaps the image to the "_down" variant and leaves the button's sprite names as they
	/// are.
	/// </summary>
	private void Deactive_TotalRankButton(tk2dButton button)
	{
		EventManager.Change_2DTKIMG_ByName(button.transform.gameObject, "06_Top_Button_down");
	}

	private int SearchHeroPage(string targetHeroName, string m_CurrentPageKind)
	{
		int ranking = Search_Ranking(targetHeroName, m_CurrentPageKind);
		// Ten rows per page. Rank 23 gives 2.3, which rounds up to page 3; rank 10 stays on page
		// 1. An unknown rank (0) gives page 0.
		int page = Mathf.CeilToInt((ranking / 10.0f));
		return page;
	}

	private void Touch_RewardReceive()
	{
		SoundManager.SoundPlay_ByName("button_Touch");
		Request_RewardReceive();
	}

	private void Update_MyWeekRanking()
	{
		// mWeekList is filled in Set_RewardPage. Index 0 holds the weekly rank and 1 the weekly
		// score, each shown after a fixed label.
		string myWeekRanking = mWeekList[0];
		EventManager.Change_TextMesh(m_Text_myWeekRanking, "我的周排名:"+myWeekRanking);
	}


	private void Update_MyWeekScore()
	{
		string myWeekScore = mWeekList[1];
		EventManager.Change_TextMesh(m_Text_myWeekScore, "我的周积分:"+myWeekScore);
	}

	private void Update_MyWeekCrystal()
	{
		// Indices 6 and 7 are summed into one item value. That sum is passed to Item_Amount for
		// the count and to Item_NumberCountDelete for the item-table key.
		int kind = int.Parse(mWeekList[6]) + int.Parse(mWeekList[7]);
		// The reward button is active only while the sum is nonzero and the reward countdown is
		// still running. It then shows the count in green, sends "showBox" on tap, and uses the
		// item grade's box sprite, for example grade "3" gives "95_Item_small_box03".
		if (kind != 0 && HeroData.select_time("week_reward_remain_time", true) > 0)
		{
			m_Text_myReward.color = Color.green;
			EventManager.Change_TextMesh(m_Text_myReward, Util.SB(kind.ToString(), "个"));
			int myWeekReward = EventManager.Item_Amount(kind);
			// Overwrites the text written just above, so the final text is only the bare amount.
			EventManager.Change_TextMesh(m_Text_myReward, myWeekReward.ToString());
			// The button's name is set to the item value; showBox parses its string argument as
			// the item number.
			rewardButton.name = kind.ToString();
			rewardButton.targetScale = 1.1f;
			rewardButton.messageName = "showBox";
			string grade = TableData.select("item", EventManager.Item_NumberCountDelete(kind).ToString(), "grade");
			rewardButtonS.spriteId = rewardButtonS.GetSpriteIdByName("95_Item_small_box0" + grade);
		}
		else
		{
			m_Text_myReward.color = Color.white;
			EventManager.Change_TextMesh(m_Text_myReward, "---");
			rewardButton.targetScale = 1;
			rewardButton.messageName = string.Empty;
			rewardButtonS.spriteId = rewardButtonS.GetSpriteIdByName("95_Item_small_box05");
		}
		EventManager.Change_TextMesh(m_Text_MyReward_Button, Util.SB(EventManager.Item_Amount(kind).ToString(), "个"));
	}

	private void Update_LastWeekInfo()
	{	
		string myWeekRanking = mWeekList[4];
		string myWeekScore = mWeekList[5];
		// Last-week rank and score of "0" are shown as "---", but only once the reward countdown
		// has reached 0.
		if ((HeroData.select_time("week_reward_remain_time", true) == 0))
		{
			if (myWeekRanking.Equals("0"))
			{
				myWeekRanking = "---";
			}
			if (myWeekScore.Equals("0"))
			{
				myWeekScore = "---";
			}
		}
		EventManager.Change_TextMesh(m_Text_LastRanking, myWeekRanking);
		EventManager.Change_TextMesh(m_Text_LastScore, myWeekScore);
	}

	private void Update_NumberOfUser()
	{
		string userCount = mWeekList[2];

		if (string.IsNullOrEmpty(userCount))
		{
			userCount = "0";
		}

		EventManager.Change_TextMesh(m_Text_UserCount, Util.SB(userCount, "人"));
	}

	private void Update_RemainTime()
	{
		// Redraws the countdown only when the timer's update reports true. When time reaches 0, it
		// requests the week data again, which re-runs Set_RewardPage and picks a new timer source.
		if (true == m_RemainTime.update())
		{
			EventManager.Change_TextMesh(m_Text_Time, Util.Time_hms(m_RemainTime.setp, true));
			if(m_RemainTime.time == 0.0f)
			{
				Update_RewardPage();
			}
		}	
	}

	// 주간 보상 List
	private int Create_Reward_String(System.Text.StringBuilder sbL, System.Text.StringBuilder sbR, List<string> weekReward, string order_string)
	{
		int count = 0;
		bool isXenoRank = false;
		bool xenoLastAdd = false;
		
		if (weekReward != null)
		{
			for (int i = 0; i < weekReward.Count; i += 2)
			{
				int rangeStart = 0;
				int rank = int.Parse(weekReward[i]);
				if (i == 0)
				{
					// Either path leaves rangeStart at 0, so the first pair never gets a "from ~"
					// prefix.
					if (rank > 1)
					{
						rangeStart = 0;
					}
				}
				else
				{
					rangeStart = int.Parse(weekReward[i - 2]) + 1;
				}
				if (rangeStart > 0)
				{
					// "%" puts the marker after each number, for example "6% ~ 20%  :". Any other
					// marker goes before, for example "第6 ~ ".
					if (order_string.Equals("%"))
					{
						sbL.Append(rangeStart.ToString());
						sbL.Append(order_string);
						sbL.Append(" ~ ");
					}
					else
					{
						sbL.Append(order_string);
						sbL.Append(rangeStart.ToString());
						sbL.Append(" ~ ");
					}
				}
				if (order_string.Equals("%"))
				{
					// The "%" layout adds one header line to the left column once. xenoLastAdd
					// then adds one blank line to the right column so the amounts stay level with
					// their ranks.
					if(!isXenoRank)
					{
						sbL.Append("阳光普照奖\n");
						xenoLastAdd = true;
						isXenoRank = true;
					}					
					sbL.Append(rank.ToString());
					sbL.Append(order_string);
					sbL.Append("  :\n");
				}
				else
				{
					sbL.Append(order_string);
					sbL.Append(rank.ToString());
					sbL.Append("  :\n");
				}
				if(xenoLastAdd)
				{
					sbR.Append("\n");
					xenoLastAdd = false;
				}
				int rewardCount = EventManager.Item_Amount(int.Parse(weekReward[i + 1]));
				sbR.Append("x ");
				sbR.Append(rewardCount.ToString());				
				sbR.Append("\n");
				count++;
			}
		}
		return count;
	}

	private void Update_RewardList()
	{
		// The two builders come from Util helpers and are read back with ToString right after
		// being filled.
		System.Text.StringBuilder sbL = Util.CleanSB();
		System.Text.StringBuilder sbR = Util.CleanSB2();
		List<string> weekReward = HeroData.select_list("week_reward_1");
		int count = Create_Reward_String(sbL, sbR, weekReward, "第");
		mLabel_L.text = sbL.ToString();
		mLabel_R.text = sbR.ToString();
		int index = m_Sprite_Crystal.Count;
		for (int i = 0; i < count; i++)
		{
			if (i < 0)
				continue;

			tk2dSprite SpriteCrystal = (tk2dSprite)Instantiate(m_Sprite_Crystal[0]);
			SpriteCrystal.name = weekReward[i * 2 + 1].ToString();
			SpriteCrystal.transform.parent = m_Sprite_Crystal[0].transform.parent;
			string grade = TableData.select("item", EventManager.Item_NumberCountDelete(int.Parse(weekReward[i * 2 + 1])).ToString(), "grade");
			SpriteCrystal.name = weekReward[i * 2 + 1].ToString();
			SpriteCrystal.spriteId = SpriteCrystal.GetSpriteIdByName("95_Item_small_box0" + grade);
			SpriteCrystal.transform.localPosition = new Vector3(-67.6f, 10.75409f - 29 * i, 0);
			SpriteCrystal.transform.localScale = new Vector3(1, 1, 1);
			m_Sprite_Crystal.Add(SpriteCrystal.GetComponent<tk2dSprite>());
		}
	}

	// 보상 받기 버튼 체크
	private void Check_Reward()
	{
		string oldList = PlayerPrefs.GetString("week_list");

		// If index 3 is "1", or indices 6 and 7 sum to 0, the receive button is moved to y 8000.
		// Otherwise it goes to (0, -333.8, -119).
		if (mWeekList[3].Equals("1") || (int.Parse(mWeekList[6]) + int.Parse(mWeekList[7])) == 0)
		{
			m_RewardReceive_Button.transform.localPosition = new Vector3(0, 8000, 0);
		}
		else
		{			
			m_RewardReceive_Button.transform.localPosition = new Vector3(0, -333.8f, -119.0f);
		}
	}

	private void Update_RewardPage()
	{
		// Records the request only when gm.URL returns true, so a refused call leaves the previous
		// severCommunication in place.
		WWWForm wwwF = Util.Post("request", "wr");
		if (gm.URL(wwwF))
			severCommunication = SeverCommunication.Request_wr;
	}

	private void Set_RewardPage()
	{
		// The reward-distribution countdown wins while it is above 0. Otherwise the timer counts
		// down the week's remaining time, and the title is chosen to match.
		float etcTime = HeroData.select_time("week_remain_time", true);
		float Xeno_Reward_Time = HeroData.select_time("week_reward_remain_time", true);
		if (Xeno_Reward_Time > 0)
		{
			m_RemainTime.time = Xeno_Reward_Time;
			Text_Time_Title.text = "奖励发放剩余时间";
		}
		else
		{
			m_RemainTime.time = etcTime;
			Text_Time_Title.text = "距离周排名奖励领取时间";
		}
		Text_Time_Title.Commit();
		EventManager.Change_TextMesh(m_Text_Time, Util.Time_hms(m_RemainTime.setp, true));

		// Must be loaded before the calls below, because each of them indexes mWeekList (up to
		// index 7).
		mWeekList = HeroData.select_list("week_list");

		Check_Reward();
		Update_MyWeekRanking();
		Update_MyWeekScore();
		Update_MyWeekCrystal();
		Update_NumberOfUser();
		Update_LastWeekInfo();
		Update_RemainTime();
		Update_RewardList();
	}

	private void Request_RewardReceive()
	{
		// After the reply, success_Recv_Data shows an alert for the item and reloads the reward
		// page.
		WWWForm wwwF = Util.Post("do", "ranking", "cmd", "rw", "request", "wr:r2");
		gm.URL(wwwF);
		severCommunication = SeverCommunication.Request_RewardReceive;
	}

	private void Request_SearchHeroRank(string heroName, string CurrentPageKind)
	{
		// Builds the query from m_TargetHeroName, so callers store the name there first. The page
		// is always 1, and the reply goes to MoveToHeroPage.
		WWWForm wwwF = Util.Post("request", Util.StringBuild("rank:hR-", m_TargetHeroName), "t", CurrentPageKind, "p", "1");
		gm.URL(wwwF);
		severCommunication = SeverCommunication.Request_HeroRanking;
	}

	public void Request_RepreshRankPage(int currentPageNumber, string pageKind)
	{
		WWWForm wwwF = Util.Post("request", "rank", "t", pageKind, "p", currentPageNumber.ToString());
		gm.URL(wwwF);
		severCommunication = SeverCommunication.Request_RankTextContents;
	}

	/// <summary>
	/// Runs after a name search reply has filled "hero_rank/&lt;name&gt;". It stores that hero's
	/// page for the current kind and requests it.
	/// </summary>
	private void MoveToHeroPage()
	{
		int CategeryIndex = Search_CategeryIndex(m_CurrentPageKind);
		if (CategeryIndex == -1)
		{
			return;
		}
		m_CurrentPageNumber[CategeryIndex] = SearchHeroPage(m_TargetHeroName, m_CurrentPageKind);
		Request_RepreshRankPage(m_CurrentPageNumber[CategeryIndex], m_CurrentPageKind);
	}

	public override void success_Recv_Data()
	{
		switch (severCommunication)
		{
		case SeverCommunication.Request_RankTextContents:
			// The reward kind has no slot, so slot 0 (total) is used for the page numbers instead.
			int CategeryIndex = Search_CategeryIndex(m_CurrentPageKind);
			if (CategeryIndex == -1)
			{
				CategeryIndex = 0;
			}
			Update_MyRanking();
			Update_RankContents(m_CurrentPageNumber[CategeryIndex], m_CurrentPageKind);
			Update_RankPage_Number(m_CurrentPageNumber[CategeryIndex], m_CurrentPageKind);
			// Puts the prompt text back into the search field after every list load.
			// Touch_HeroRankingButton treats that text as an empty search.
			m_Text_SearchHeroName_Imput.text = "请输入英雄名称";
			break;
		case SeverCommunication.Request_HeroRanking:
			MoveToHeroPage();
			break;
		case SeverCommunication.Request_RewardReceive:
			// Rebuilds the reward name from the same week-list values as Update_MyWeekCrystal,
			// shows it as an alert, then refreshes the reward page from the current data.
			int kind = int.Parse(mWeekList[6]) + int.Parse(mWeekList[7]);
			string item_code = EventManager.Item_NumberCountDelete(kind).ToString();
			string item_amount = EventManager.Item_Amount(kind).ToString();

			string itemsShowInfo = Util.StringBuild(item_amount, "个", TableData.select("item", item_code.ToString(), "name"));
			string itemGrade = TableData.select("item",item_code,"grade");
			Color32 getColor = EventManager.Color_Grade(int.Parse(itemGrade));

			gm.ShowAlert(Util.StringBuild("获得", itemsShowInfo), null);	
			Set_RewardPage();

			break;
		case SeverCommunication.Request_wr:
			Set_RewardPage();
			break;
		}
	}

	/// <summary>
	/// Moves heroList to y 267.6465, moveWindow to x 1000 and myRankWindow to x 0. hiddenMyRank
	/// swaps these back to y 206.1423, x -72.8092 and x 1000.
	/// </summary>
	void showMyRank()
	{
		Vector3 alTarget = heroList.transform.localPosition;
		alTarget.y = 267.6465f;
		heroList.transform.localPosition = alTarget;

		Vector3 mTarget = moveWindow.transform.localPosition;
		mTarget.x = 1000;
		moveWindow.transform.localPosition = mTarget;

		Vector3 mAlTarget = myRankWindow.transform.localPosition;
		mAlTarget.x = 0;
		myRankWindow.transform.localPosition = mAlTarget;
	}

	void hiddenMyRank()
	{
		Vector3 alTarget = heroList.transform.localPosition;
		alTarget.y = 206.1423f;
		heroList.transform.localPosition = alTarget;

		Vector3 mTarget = moveWindow.transform.localPosition;
		mTarget.x = -72.8092f;
		moveWindow.transform.localPosition = mTarget;

		Vector3 mAlTarget = myRankWindow.transform.localPosition;
		mAlTarget.x = 1000;
		myRankWindow.transform.localPosition = mAlTarget;
	}

	void showBox(string str)
	{
		// Sets the popup's state to "111" only while ShowPopUp runs, then clears it, so the value
		// is read when the popup is shown. The popup's use button is pointed at this object's
		// "UseItem" message.
		popItemNormal.m_ItemNum = int.Parse(str);
		popItemNormal.istate = "111";
		popItemNormal.m_Button_Use_Possible.targetObject = this.gameObject;
		popItemNormal.m_Button_Use_Possible.messageName = "UseItem";
		gm.ShowPopUp("PopItemNormal");
		popItemNormal.istate = string.Empty;
	}
}
