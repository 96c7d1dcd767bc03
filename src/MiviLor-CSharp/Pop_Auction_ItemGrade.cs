using UnityEngine;

// 경매장 구매 탭의 "아이템 등급" 고르기 창.
// 등급 이름은 TableData "grade" 1 ~ 8 의 grade 값 (페이지가 itemGrade 를 이 값과 견주어 등급 번호를 찾는다).
// 등급 버튼을 누르면 창을 연 페이지(PageAuction)의 itemGrade / m_itemGradeNumber 를 바꾸고(전체면 Set_ItemGradeAll)
// 첫 쪽부터 다시 검색한다(페이지의 검색 버튼과 같은 request ebbL-쪽-종류-등급-이름).
public class Pop_Auction_ItemGrade : PopManager
{
	public const string ITEMGRADE_ALL = "全体";
	const int GRADE_COUNT = 8;

	tk2dTextMesh m_Text_Title;
	tk2dButton[] m_Button_ItemGrade;
	tk2dTextMesh[] m_Text_ItemGrade;
	GameObject[] m_Img_Selected;

	// 0 : 전체, 1 ~ 8 : 등급
	string[] m_GradeNames = new string[GRADE_COUNT + 1];

	void Awake()
	{
		m_Text_Title = FindComponent<tk2dTextMesh>("01_Text_Title");

		m_Button_ItemGrade	= new tk2dButton[GRADE_COUNT + 1];
		m_Text_ItemGrade	= new tk2dTextMesh[GRADE_COUNT + 1];
		m_Img_Selected		= new GameObject[GRADE_COUNT + 1];

		for(int i = 0; i <= GRADE_COUNT; i++)
		{
			string buttonName = Util.SB((i + 1).ToString("00"), "_Button_ItemGrade");

			m_Button_ItemGrade[i]	= FindComponent<tk2dButton>(buttonName);
			m_Text_ItemGrade[i]		= FindComponent<tk2dTextMesh>(Util.SB(buttonName, "/Text_ItemGrade"));
			m_Img_Selected[i]		= FindComponent<GameObject>(Util.SB(buttonName, "/Img_Selected"));

			if(m_Button_ItemGrade[i] != null)
			{
				m_Button_ItemGrade[i].ButtonUpEvent += Touch_ItemGrade;
			}//if
		}//for
	}

	public override void willAppear()
	{
		EventManager.Change_TextMesh(m_Text_Title, "道具品质");

		m_GradeNames[0] = ITEMGRADE_ALL;
		for(int grade = 1; grade <= GRADE_COUNT; grade++)
		{
			m_GradeNames[grade] = TableData.select("grade", grade, "grade") ?? string.Empty;
		}//for

		string nowGrade = null;
		PageAuction page = NowPage as PageAuction;
		if(page != null)
		{
			nowGrade = page.itemGrade;
		}//if
		if(string.IsNullOrEmpty(nowGrade))
		{
			nowGrade = ITEMGRADE_ALL;
		}//if

		for(int i = 0; i <= GRADE_COUNT; i++)
		{
			if(i == 0)
			{
				EventManager.Change_TextMesh(m_Text_ItemGrade[i], m_GradeNames[i]);
			}//if
			else
			{
				EventManager.Change_TextMesh_Grade(m_Text_ItemGrade[i], m_GradeNames[i], i);
			}//else

			if(m_Img_Selected[i] != null)
			{
				m_Img_Selected[i].SetActiveRecursively(nowGrade.Equals(m_GradeNames[i]));
			}//if
		}//for
	}

	void Touch_ItemGrade(tk2dButton sender)
	{
		int index = EventManager.Extraction_ObjectNumber<tk2dButton>(sender, 2) - 1;
		if(index < 0 || index > GRADE_COUNT)
		{
			return;
		}//if

		// 표에 없는 등급은 고를 수 없다.
		if(index > 0 && string.IsNullOrEmpty(m_GradeNames[index]))
		{
			return;
		}//if

		SoundManager.SoundPlay_ByName("button_Touch");
		Select_ItemGrade(index);
	}

	void Select_ItemGrade(int grade)
	{
		PageAuction page = NowPage as PageAuction;
		if(page == null)
		{
			close();
			return;
		}//if

		// Auction_Buy 는 같은 이름의 값을 따로 가진다.
		Auction_Buy auctionBuy = page as Auction_Buy;

		if(grade == 0)
		{
			page.Set_ItemGradeAll();
			page.m_itemGradeNumber = string.Empty;
			if(auctionBuy != null) auctionBuy.Set_ItemGradeAll();
		}//if
		else
		{
			page.itemGrade = m_GradeNames[grade];
			page.m_itemGradeNumber = grade.ToString();
			page.Set_ItemGradeText();
			if(auctionBuy != null)
			{
				auctionBuy.itemGrade = m_GradeNames[grade];
				auctionBuy.Set_ItemGradeText();
			}//if
		}//else

		// 등급이 바뀌면 첫 쪽부터.
		page.m_AuctionNowPage = 1;

		gm.HidePopUp(true);

		// 페이지의 검색 버튼과 같다 : 검색 문자열을 다시 만들고 목록을 요청, 받으면 페이지가 목록을 새로 그린다.
		page.gameObject.SendMessage("Touch_AuctionSearchButton", SendMessageOptions.DontRequireReceiver);
	}

	public override void cancel()
	{
		close();
	}

	public override void close()
	{
		SoundManager.SoundPlay_ByName("button_Touch");
		gm.HidePopUp(true);
	}
}//class Pop_Auction_ItemGrade
