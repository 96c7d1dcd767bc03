using UnityEngine;

// 경매장 구매 탭의 "아이템 종류" 고르기 창.
// 종류 버튼을 누르면 창을 연 페이지(PageAuction)의 itemKind 를 바꾸고(전체면 Set_ItemKindAll)
// 첫 쪽부터 다시 검색한다(페이지의 검색 버튼과 같은 request ebbL-쪽-종류-등급-이름).
public class Pop_Auction_ItemKind : PopManager
{
	public const string ITEMKIND_ALL = "全体";

	// 서버와 TableData "item" 의 kind 값 (EventManager.Item_InventoryKind 가 나누는 종류들)
	static readonly string[] ITEM_KINDS =
	{
		ITEMKIND_ALL,
		"匕首", "长剑", "双手剑", "盾牌",
		"头盔", "铠甲", "手套", "靴子", "披风",
		"项链", "戒指",
		"药水", "武器强化咒书", "防具强化咒书", "杂货"
	};

	tk2dTextMesh m_Text_Title;
	tk2dButton[] m_Button_ItemKind;
	tk2dTextMesh[] m_Text_ItemKind;
	GameObject[] m_Img_Selected;

	void Awake()
	{
		m_Text_Title = FindComponent<tk2dTextMesh>("01_Text_Title");

		m_Button_ItemKind	= new tk2dButton[ITEM_KINDS.Length];
		m_Text_ItemKind		= new tk2dTextMesh[ITEM_KINDS.Length];
		m_Img_Selected		= new GameObject[ITEM_KINDS.Length];

		for(int i = 0; i < ITEM_KINDS.Length; i++)
		{
			string buttonName = Util.SB((i + 1).ToString("00"), "_Button_ItemKind");

			m_Button_ItemKind[i]	= FindComponent<tk2dButton>(buttonName);
			m_Text_ItemKind[i]		= FindComponent<tk2dTextMesh>(Util.SB(buttonName, "/Text_ItemKind"));
			m_Img_Selected[i]		= FindComponent<GameObject>(Util.SB(buttonName, "/Img_Selected"));

			if(m_Button_ItemKind[i] != null)
			{
				m_Button_ItemKind[i].ButtonUpEvent += Touch_ItemKind;
			}//if
		}//for
	}

	public override void willAppear()
	{
		EventManager.Change_TextMesh(m_Text_Title, "道具种类");

		// 지금 고른 종류 (검색 뒤 "전체" 는 빈 문자열이 된다)
		string nowKind = null;
		PageAuction page = NowPage as PageAuction;
		if(page != null)
		{
			nowKind = page.itemKind;
		}//if
		if(string.IsNullOrEmpty(nowKind))
		{
			nowKind = ITEMKIND_ALL;
		}//if

		for(int i = 0; i < ITEM_KINDS.Length; i++)
		{
			EventManager.Change_TextMesh(m_Text_ItemKind[i], ITEM_KINDS[i]);

			if(m_Img_Selected[i] != null)
			{
				m_Img_Selected[i].SetActiveRecursively(ITEM_KINDS[i].Equals(nowKind));
			}//if
		}//for
	}

	void Touch_ItemKind(tk2dButton sender)
	{
		int index = EventManager.Extraction_ObjectNumber<tk2dButton>(sender, 2) - 1;
		if(index < 0 || index >= ITEM_KINDS.Length)
		{
			return;
		}//if

		SoundManager.SoundPlay_ByName("button_Touch");
		Select_ItemKind(ITEM_KINDS[index]);
	}

	void Select_ItemKind(string kind)
	{
		PageAuction page = NowPage as PageAuction;
		if(page == null)
		{
			close();
			return;
		}//if

		// Auction_Buy 는 같은 이름의 값을 따로 가진다.
		Auction_Buy auctionBuy = page as Auction_Buy;

		if(kind.Equals(ITEMKIND_ALL))
		{
			page.Set_ItemKindAll();
			if(auctionBuy != null) auctionBuy.Set_ItemKindAll();
		}//if
		else
		{
			page.itemKind = kind;
			page.Set_ItemkindText();
			if(auctionBuy != null)
			{
				auctionBuy.itemKind = kind;
				auctionBuy.Set_ItemkindText();
			}//if
		}//else

		// 종류가 바뀌면 첫 쪽부터.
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
}//class Pop_Auction_ItemKind
