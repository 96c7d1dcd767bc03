using UnityEngine;

// 경매장 구매 탭의 "아이템 종류" 고르기 창. 등급 창(Pop_Auction_ItemGrade)도 이 창이다 : 고를 것과 바꾸는 값만 다르다.
// 버튼을 누르면 창을 연 페이지(PageAuction)의 값을 바꾸고(전체면 Set_ItemKindAll)
// 첫 쪽부터 다시 검색한다(페이지의 검색 버튼과 같은 request ebbL-쪽-종류-등급-이름).
public class Pop_Auction_ItemKind : PopManager
{
	public const string ITEM_ALL = "全体";

	// 서버와 TableData "item" 의 kind 값 (EventManager.Item_InventoryKind 가 나누는 종류들)
	static readonly string[] ITEM_KINDS =
	{
		ITEM_ALL,
		"匕首", "长剑", "双手剑", "盾牌",
		"头盔", "铠甲", "手套", "靴子", "披风",
		"项链", "戒指",
		"药水", "武器强化咒书", "防具强化咒书", "杂货"
	};

	// 고를 것들 : 0 은 전체. 버튼은 "01_Button_ItemKind" ..., 글은 그 아래 "Text_ItemKind".
	string[] m_Items;

	protected virtual string Title { get { return "道具种类"; } }
	protected virtual string ItemName { get { return "ItemKind"; } }
	protected virtual string[] Items() { return ITEM_KINDS; }
	protected virtual string NowItem(PageAuction page) { return page.itemKind; }

	protected virtual void SetItem(PageAuction page, string item)
	{
		if(item.Equals(ITEM_ALL))
		{
			page.Set_ItemKindAll();
		}//if
		else
		{
			page.itemKind = item;
			page.Set_ItemkindText();
		}//else
	}

	void Awake()
	{
		// Buttons are wired once, from the list Items() returns here. A subclass list must
		// therefore have exactly as many entries as the scene has buttons.
		m_Items = Items();
		for(int i = 0; i < m_Items.Length; i++)
		{
			FindComponent<tk2dButton>(ButtonName(i)).ButtonUpEvent += Touch_Item;
		}//for
	}

	string ButtonName(int index)
	{
		// Buttons are numbered from 1: index 0 gives "01_Button_ItemKind" and index 8 gives
		// "09_Button_ItemKind".
		return Util.SB((index + 1).ToString("00"), "_Button_", ItemName);
	}

	public override void willAppear()
	{
		EventManager.Change_TextMesh(FindComponent<tk2dTextMesh>("01_Text_Title"), Title);

		// The list is rebuilt on every opening, so the labels follow the current table values.
		m_Items = Items();

		// 지금 고른 것 (검색 뒤 "전체" 는 빈 문자열이 된다)
		PageAuction page = NowPage as PageAuction;
		string nowItem = page == null ? null : NowItem(page);
		if(string.IsNullOrEmpty(nowItem))
		{
			nowItem = ITEM_ALL;
		}//if

		for(int i = 0; i < m_Items.Length; i++)
		{
			EventManager.Change_TextMesh(FindComponent<tk2dTextMesh>(Util.SB(ButtonName(i), "/Text_", ItemName)), m_Items[i]);
			// Only the entry equal to the page's current value shows its selected mark.
			FindComponent<GameObject>(Util.SB(ButtonName(i), "/Img_Selected")).SetActiveRecursively(nowItem.Equals(m_Items[i]));
		}//for
	}

	void Touch_Item(tk2dButton sender)
	{
		// The button number is read back from the object name and made 0-based, the reverse of
		// ButtonName.
		int index = EventManager.Extraction_ObjectNumber<tk2dButton>(sender, 2) - 1;

		// 표에 없는 것은 고를 수 없다.
		if(index < 0 || index >= m_Items.Length || string.IsNullOrEmpty(m_Items[index]))
		{
			return;
		}//if

		SoundManager.SoundPlay_ByName("button_Touch");

		PageAuction page = NowPage as PageAuction;
		// Without an auction page there is nothing to search, so the window only closes.
		if(page == null)
		{
			close();
			return;
		}//if

		// The value is stored before the page is reset and searched, because the search string is
		// built from the page's fields.
		SetItem(page, m_Items[index]);

		// 바뀌면 첫 쪽부터.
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
