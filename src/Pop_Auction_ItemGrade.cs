// 경매장 구매 탭의 "아이템 등급" 고르기 창 : 종류 창(Pop_Auction_ItemKind)과 같고, 고를 것은 전체와
// TableData "grade" 1 ~ 8 의 grade 값 (페이지가 itemGrade 를 이 값과 견주어 등급 번호를 찾는다).
public class Pop_Auction_ItemGrade : Pop_Auction_ItemKind
{
	const int GRADE_COUNT = 8;

	protected override string Title { get { return "道具品质"; } }
	protected override string ItemName { get { return "ItemGrade"; } }

	protected override string[] Items()
	{
		// There is one extra slot: index 0 is "all" and grades 1 to 8 fill indices 1 to 8,
		// matching buttons 01 to 09.
		string[] grades = new string[GRADE_COUNT + 1];
		grades[0] = ITEM_ALL;
		for(int grade = 1; grade <= GRADE_COUNT; grade++)
		{
			// A missing grade row becomes an empty string, and Touch_Item refuses to select empty
			// entries.
			grades[grade] = TableData.select("grade", grade, "grade") ?? string.Empty;
		}//for
		return grades;
	}

	protected override string NowItem(PageAuction page) { return page.itemGrade; }

	protected override void SetItem(PageAuction page, string item)
	{
		if(item.Equals(ITEM_ALL))
		{
			page.Set_ItemGradeAll();
		}//if
		else
		{
			page.itemGrade = item;
			page.Set_ItemGradeText();
		}//else
	}
}//class Pop_Auction_ItemGrade
