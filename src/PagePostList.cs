/*
 * Shows the mailbox as category tabs with ten letter rows per page. It reads page lists, summaries
 * and counts cached in HeroData and fetches whatever is missing. Check_State drives the flow: it
 * locks touch, makes sure the current page list and then each letter's summary are cached, sends
 * at most one request of each kind, and only then calls updatePage and unlocks. Each request
 * stores a tag in ci, and success_Recv_Data reads it to re-enter Check_State, open PagePostRead or
 * prune caches after a delete. The static IsInit keeps the selected category and each category's
 * last page across visits.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
public class PagePostList : PageManager
{
	/// <summary>
	/// Values index maCategoryButton, maLastPageNum and the category part of HeroData keys, and Max
	/// equals the six-entry array size. Awake creates no Guild button, so that entry stays null and
	/// the loops skip it.
	/// </summary>
	public enum Catetory : int
	{
		All,
		System,
		Combat,
		Guild,
		Ally,
		Send,
		Max
	};
	
	private int mNowPageNum;
	private int mMaxPageNum;
	
	/// <summary>
	/// Each counter allows one request of its kind per Check_State cycle. updatePage and Recv_Fail
	/// set both back to zero.
	/// </summary>
	private int mRequest_List_Count;
	private int mRequest_Summary_Count;

	/// <summary>
	/// Static and only ever set to true, so only the first willAppear resets page and category.
	/// </summary>
	public static bool IsInit = false;	
	
	private CategoryButton[]	maCategoryButton = new CategoryButton[6];
	private int[]				maLastPageNum = new int[6];
	
	private LetterRow[]			maLetterRow			 = new LetterRow[10];
	/// <summary>
	/// Number of rows filled on the current page. The check-box logic counts only these rows.
	/// </summary>
	private int					mMaxLetterRow = 10;
	
	private CounterPanel		mBottomPanel;
	
	private int					mSelectCategory  = -1;
	
	private GameObject			mLayer_Touch_Lock;
	
	private bool				mIsFileLoad = true;

	public string SelectCatetory
	{
		get{ return mSelectCategory.ToString();	}
	}
	
	public string NowPage
	{
		get{ return mNowPageNum.ToString(); }
	}

	//================================================================================
	//	초기화 메소드
	//================================================================================
	
	void Awake ()
	{
		// Static on LetterRow, so every row, including the clones made below, calls back into this
		// page.
		LetterRow.Delegate_CheckBox = Letter_Delegate_CheckBox;
		LetterRow.Delegate_Read = Letter_Delegate_Read;
		
		//--------------------------------------------------
		// 카테고리 버튼
		//--------------------------------------------------
		GameObject go;
		go = FindComponent<GameObject>("01_Button_System");
		maCategoryButton[(int)Catetory.System] = (CategoryButton)go.AddComponent("CategoryButton");
		maCategoryButton[(int)Catetory.System].Delegate_CategorySelectButton = Delegate_CategorySelectButton;
		
		go = FindComponent<GameObject>("02_Button_Combat");
		maCategoryButton[(int)Catetory.Combat] = (CategoryButton)go.AddComponent("CategoryButton");
		maCategoryButton[(int)Catetory.Combat].Delegate_CategorySelectButton = Delegate_CategorySelectButton;
		
		go = FindComponent<GameObject>("03_Button_Send");
		maCategoryButton[(int)Catetory.Send] = (CategoryButton)go.AddComponent("CategoryButton");
		maCategoryButton[(int)Catetory.Send].Delegate_CategorySelectButton = Delegate_CategorySelectButton;
		
		go = FindComponent<GameObject>("04_Button_All");
		maCategoryButton[(int)Catetory.All] = (CategoryButton)go.AddComponent("CategoryButton");
		maCategoryButton[(int)Catetory.All].Delegate_CategorySelectButton = Delegate_CategorySelectButton;
		
		go = FindComponent<GameObject>("05_Button_Ally");
		maCategoryButton[(int)Catetory.Ally] = (CategoryButton)go.AddComponent("CategoryButton");
		maCategoryButton[(int)Catetory.Ally].Delegate_CategorySelectButton = Delegate_CategorySelectButton;
		
		for(int i=0; i<6; ++i)
		{
			if(maCategoryButton[i] != null)
			{
				maCategoryButton[i].Index = i;
				maCategoryButton[i].Off();
			}
		}
		
		//--------------------------------------------------
		// 편지 Raw
		//--------------------------------------------------
		go = FindComponent<GameObject>("00_Button_Letter");
		maLetterRow[0] = go.GetComponent<LetterRow>();
		if(maLetterRow[0] == null)
			maLetterRow[0] = (LetterRow)go.AddComponent("LetterRow");
		for(int i=1 ; i<10; ++i)
		{
			Vector3 vec = maLetterRow[0].transform.localPosition;
			// Rows 1 to 9 are copies of row 0, each 69 units lower. For example, row 3 sits 207
			// below row 0.
			vec.y -= 69 *i;

			GameObject newRow = (GameObject)Instantiate(maLetterRow[0].gameObject);
			newRow.transform.parent = maLetterRow[0].transform.parent;
			newRow.transform.localPosition = vec;
			newRow.transform.localScale = new Vector3(1,1,1);
			
			maLetterRow[i] = newRow.GetComponent<LetterRow>();
			maLetterRow[i].Index = i;
		}
		
		//--------------------------------------------------
		// 버튼 페널
		//--------------------------------------------------
		go = FindComponent<GameObject>("03_Button_Bottom");
		mBottomPanel = (CounterPanel)go.AddComponent("CounterPanel");
		mBottomPanel.Delegate_CheckAllBox	= Bottom_Delegate_CheckAllBox;
		mBottomPanel.Delegate_DeleteLetter	= Bottom_Delegate_DeleteLetter;
		mBottomPanel.Delegate_MovePage		= Bottom_Delegate_MovePage;
		
		//--------------------------------------------------
		// 터치 잠금 레이어
		//--------------------------------------------------
		mLayer_Touch_Lock = FindComponent<GameObject>("99_Layer_Touch_Lock");
	}
	
	//================================================================================
	//	페이지 전이 애니메이션 시작 메소드
	//================================================================================
	
	public override void willAppear()
	{
		if (IsInit == false)
		{
			// First visit only: opens the All tab on page 1, with every category's last page set
			// to 1.
			IsInit = true;
			mNowPageNum = 1;
			mMaxPageNum = 1;
			mMaxLetterRow = 0;
			mSelectCategory = 0;

			for (int i = 0; i < (int)Catetory.Max; ++i)
				maLastPageNum[i] = 1;
		}

		for (int i=0 ; i<10 ; ++i)
			maLetterRow[i].gameObject.SetActiveRecursively(false);

		// 선택 해제
		for(int i=0; i<6; ++i)
		{
			if(maCategoryButton[i] != null)
			{
				if(mSelectCategory == i)
					maCategoryButton[i].On();
				else
					maCategoryButton[i].Off();
			}
		}
		// Unchecks the select-all box and clears any pending tag before appear starts loading.
		mBottomPanel.Check(false);
		ci = "none";
	}
	
	public override void Post_Before_Appear()
	{
		// Asks for "mailK" only when Is_Need_Post judges the cached mail data stale.
		if (Is_Need_Post())
			gm.URL(Util.Post("request", "mailK"));
	}

	private bool Is_Need_Post()
	{
		// A modify_mail entry or an expired mail_update_time both restart the timer at "60" and
		// drop cached pages. Otherwise a post is needed only when the count of some non-Guild
		// category is missing.
		if (!string.IsNullOrEmpty(HeroData.select("modify_mail", true)))
		{
			HeroData.delete("modify_mail", true);
			HeroData.update("mail_update_time", "60", false);

			Reset();
			return true;
		}
		else if (HeroData.select_time("mail_update_time", true, false) <= 0)
		{
			HeroData.update("mail_update_time", "60", false);

			Reset();
			return true;
		}

		for (int i = 0; i < (int)Catetory.Max; ++i)
		{
			if (i == (int)Catetory.Guild)	continue;

			string mailNum = HeroData.select(string.Format("mail_num/{0}", i.ToString()), false);
			if (string.IsNullOrEmpty(mailNum))
				return true;
		}
		return false;
	}

	public override void appear()
	{
		StatusData.IsTryPostTrue("PagePostList");
		
		// The lock stays on until Check_State has all the data it needs.
		mLayer_Touch_Lock.SetActiveRecursively(true);
		Check_State();
	}
	
	public override void updatePage()
	{
		// 메일 카테고리 갱신	mail_num
		for(int i=0; i<(int)Catetory.Max; ++i)
		{
			if(maCategoryButton[i] != null)
			{
				// Each tab label is its name followed by the count in parentheses, and a missing
				// count shows as 0.
				string total = HeroData.select("mail_num/"+i, false);
				if(string.IsNullOrEmpty(total))
					total = "0";
				
				Util.Text(maCategoryButton[i].Text_Name, CategoryName(i),"(", total, ")");
			}
		}
		
		string listID = "mail_list/"+mSelectCategory+"/"+mNowPageNum;
		List<string> listPage = HeroData.select_list(listID, false);
		mMaxLetterRow = 0;
		for(int i=0; i<10; ++i)
		{
			// listPage is null when the page is not cached. Then every row is hidden and
			// mMaxLetterRow stays 0.
			if(listPage != null && i < listPage.Count)
			{
				maLetterRow[i].gameObject.SetActiveRecursively(true);
				maLetterRow[i].SetID(listPage[i],mSelectCategory );
				mMaxLetterRow++;
			}
			else
				maLetterRow[i].gameObject.SetActiveRecursively(false);
		}
		
		string maxPageValue = "mail_list_max_page/" + mSelectCategory.ToString();
		if(string.IsNullOrEmpty(maxPageValue)) return;
		
		string maxPageStr = HeroData.select(maxPageValue, false);
		// Without a cached max page the method stops here, leaving the page label, the last page
		// and the request counters as they were.
		if(string.IsNullOrEmpty(maxPageStr)) return;
		
		// A max page of "0" is shown as 1, so an empty category reads "1 / 1".
		if(maxPageStr.Equals("0")) maxPageStr = "1";
		
		Util.Text(mBottomPanel.Text_PagePosition, mNowPageNum.ToString(), " / ", maxPageStr);
		
		// Remembered so Delegate_CategorySelectButton can return to this page for the category.
		maLastPageNum[mSelectCategory] = mNowPageNum;
		mRequest_List_Count = 0;
		mRequest_Summary_Count = 0;

		// The Send tab hides the check box and delete button.
		if(mSelectCategory == (int)Catetory.Send)
		{
			mBottomPanel.Sprite_Check_Box.gameObject.SetActiveRecursively(false);
			mBottomPanel.Button_DeleteLetter.gameObject.SetActiveRecursively(false);
		}
		else
		{
			mBottomPanel.Sprite_Check_Box.gameObject.SetActiveRecursively(true);
			mBottomPanel.Button_DeleteLetter.gameObject.SetActiveRecursively(true);
		}
		
		// Syncs the select-all box with the rows just filled.
		Letter_Delegate_CheckBox();
	}

	public static void Reset()
	{
		// Drops cached pages for every category except 3 (Guild).
		HeroData.delete_group("mail_list/0");
		HeroData.delete_group("mail_list/1");
		HeroData.delete_group("mail_list/2");
		HeroData.delete_group("mail_list/4");
		HeroData.delete_group("mail_list/5");
	}

	public static void ResetSend()
	{
		HeroData.delete_group("mail_list/5");
	}
		
	//--------------------------------------------------
	private string CategoryName(int index)
	{
		switch((Catetory)index)
		{
		case Catetory.All:		return "全体";
		case Catetory.System:	return "系统";
		case Catetory.Combat:	return "战斗";
		case Catetory.Guild:	return string.Empty;
		case Catetory.Ally:		return "同盟";
		case Catetory.Send:		return "发送邮件";
		}
		return string.Empty;
	}
	
	//--------------------------------------------------
	private bool Check_Mail_List()
	{
		string selectCatetory = mSelectCategory.ToString();
		string mailMaxPage = "mail_list_max_page/"+selectCatetory;
		string maxPageStr = HeroData.select(mailMaxPage, false);
		if (string.IsNullOrEmpty(maxPageStr) == false)
		{
			// Clamp example: a max of "3" with page 5 gives page 3, and a max of "0" sets both to
			// 1. If the max page is not cached, the page is kept.
			mMaxPageNum  = int.Parse(maxPageStr);
			if (mMaxPageNum <= 0)
			{
				mMaxPageNum  = 1;
				mNowPageNum = 1;
			}
			else if(mNowPageNum >= mMaxPageNum)
			{
				mNowPageNum = mMaxPageNum;
			}
		}

		string nowPage = mNowPageNum.ToString();
		string allMail = "mail_list/"+selectCatetory+"/"+nowPage;
		List<string> listMail = HeroData.select_list(allMail, false);
		// Requests only when nothing was requested this cycle. After the response, Check_State
		// comes back here with the counter at 1, so data that is still missing falls through to
		// true instead of repeating the request.
		if(mRequest_List_Count==0 )
		{
			if (maxPageStr == null || listMail == null)
			{
				// Returns false only when the gm.URL call returns true. Otherwise the method
				// continues as if the data were present.
				if (gm.URL(Util.Post("request",	"mailP-"+selectCatetory+"-"+nowPage)))
				{
					Util.Log("  ==== ==== ==== ==== Request_Mail_List ==== ==== ==== ==== ==== ==== ==== ====");
					ci = "Request_Mail_List";
					mRequest_List_Count++;
					return false;
				}
			}
		}
		
		ci ="none";
		return true;
	}
	
	//--------------------------------------------------
	private bool Check_Mail_Summary()
	{
		string selectCatetory = mSelectCategory.ToString();
		string nowPage = mNowPageNum.ToString();
		string key = "mail_list/"+selectCatetory+"/"+nowPage;
		List<string> listMail = HeroData.select_list(key, false);
		
		StringBuilder strBuilder = Util.CleanStrBuilder();

		if (listMail != null)
		{
			foreach(string mail in listMail)
			{
				// Collects the ids that have no cached summary. If 11 and 14 are missing, the
				// request becomes "mailT-11-14".
				if (HeroData.select_list("mail_summary/"+mail, mIsFileLoad) == null)
				{
					if (strBuilder.Length > 0)	strBuilder.Append("-");
					strBuilder.Append(mail);
				}
			}
		}
		
		// After one summary request, the method reports success even if some summaries are still
		// missing.
		if(mRequest_Summary_Count > 0)
		{
			ci ="none";
			return true;
		}
		
		if(strBuilder.Length>0 && mRequest_Summary_Count==0)
		{
			if(gm.URL(Util.Post("request",	"mailT-"+strBuilder.ToString())))
			{
				ci ="Request_Mail_Summary";
				mRequest_Summary_Count++;
				return false;
			}
		}
		
		ci ="none";
		return true;
	}
	
	//--------------------------------------------------
	private void Check_State()
	{
		mLayer_Touch_Lock.SetActiveRecursively(true);
		// The return value is ignored here. The call is made for its side effects, which reset the
		// timer and drop cached pages when they are stale.
		Is_Need_Post();

		// Each false return leaves the touch lock on until success_Recv_Data calls Check_State
		// again.
		if (Check_Mail_List()	== false)	return;
		if (Check_Mail_Summary() == false)	return;

		updatePage();
		mLayer_Touch_Lock.SetActiveRecursively(false);
	}

	public override void success_Recv_Data()
	{
		// List and summary responses re-enter Check_State so the chain continues with the next
		// step.
		if (ci.Equals("Request_Mail_List"))
		{
			Check_State();
		}
		else if (ci.Equals("Request_Mail_Summary"))
		{
			Check_State();
		}
		else if (ci.Equals("Request_Mail_Content"))
		{
			gm.MoveToPage("PagePostRead", 0.25f);
		}
		else if (ci.Equals("Request_Mail_Delete"))
		{
			// A delete response prunes the caches, reloads the page and re-syncs the select-all
			// box.
			Delete_Mail_and_Summary();
			Check_State();
			Letter_Delegate_CheckBox();
		}
	}

	public void Delete_Mail_and_Summary()
	{
		// Does nothing unless HeroData holds delete_mail_list.
		List<string> delete_mail_list = HeroData.select_list("delete_mail_list", false);
		if (delete_mail_list != null)
		{
			HeroData.delete("delete_mail_list", false);
			HeroData.delete("modify_mail", true);
			
			string mail_list_page_key = "mail_list/" + mSelectCategory + "/" + mNowPageNum;
			// The current page is read before the group deletes and written back after them. It
			// stays cached while the other pages of All and of the current category are dropped.
			List<string> mail_list_page = HeroData.select_list(mail_list_page_key, false);
			
			HeroData.delete_group("mail_list/0");

			string mail_list = "mail_list/" + mSelectCategory.ToString();
			HeroData.delete_group(mail_list);

			if (mail_list_page != null)
				HeroData.update_list(mail_list_page_key, mail_list_page, false);

			foreach (string id in delete_mail_list)
			{
				string mail_summary_key = "mail_summary/" + id;
				List<string> mail_summary = HeroData.select_list(mail_summary_key, false);
				if (mail_summary != null)
				{
					// For each deleted id, the list group named by field 1 of its summary is also
					// dropped, then its content and summary.
					HeroData.delete_group("mail_list/" + mail_summary[1]);
				}
				HeroData.delete("mail_content/" + id, true);
				HeroData.delete(mail_summary_key, true);
			}
		}
	}

	/// <summary>
	/// Clears the tag.
	/// </summary>
	public override void success_Recv_Data_2()	{	ci = "none";	}
	
	public override void err_Recv_Data()	{	Recv_Fail();	ci = "none";	}
	public override void fail_Recv_Data()	{	Recv_Fail();	ci = "none";	}

	private void Recv_Fail()
	{
		// Only list and summary failures reset the counters and unlock touch. The callers clear
		// the tag in every case.
		if (ci.Equals("Request_Mail_List") || ci.Equals("Request_Mail_Summary"))
		{
			mRequest_List_Count = 0;
			mRequest_Summary_Count = 0;
			mLayer_Touch_Lock.SetActiveRecursively(false);
		}
	}

	//================================================================================
	//	버튼 Delegate 메소드
	//================================================================================

	//--------------------------------------------------
	// 카테고리 선택 버튼
	private void Delegate_CategorySelectButton(int selectButtonIndex)
	{
		// Tapping the open tab does nothing. A new tab reopens the page stored for it in
		// maLastPageNum.
		if(mSelectCategory == selectButtonIndex)
			return;
		
		for(int i=0; i<6; ++i)
		{
			if(maCategoryButton[i] != null)
			{
				if(selectButtonIndex == i)
					maCategoryButton[i].On();
				else
					maCategoryButton[i].Off();
			}
		}
		mSelectCategory = selectButtonIndex;
		mNowPageNum = maLastPageNum[selectButtonIndex];
		Check_State();
	}
	
	//--------------------------------------------------
	// 선택용 체크 박스가 체크펑션이 호출 되었을 때
	private void Letter_Delegate_CheckBox()
	{
		int count = 0;
		for(int i=0; i<mMaxLetterRow; ++i)
		{
			if(maLetterRow[i].IsCheck)
				count++;
		}
		
		// Example: three filled rows, all checked, turn the box on. No filled rows always leave it
		// off.
		if(count!=0 && count == mMaxLetterRow)
			mBottomPanel.Check(true);
		else
			mBottomPanel.Check(false);
	}

	/// <summary>
	/// Returns false when no row is visible.
	/// </summary>
	private bool Bottom_Delegate_CheckAllBox(bool isCheck)
	{
		int visibleRow = 0;

		for (int i = 0; i < 10; ++i)
		{
			if (maLetterRow[i].gameObject.active)
			{
				maLetterRow[i].Check(isCheck);
				++visibleRow;
			}
		}

		if (visibleRow == 0)	return false;
		return true;
	}

	//--------------------------------------------------
	// 선택된 편지 삭제
	private void Bottom_Delegate_DeleteLetter()
	{
		StringBuilder str_builder=Util.CleanStrBuilder();
		
		for(int i=0; i<10; ++i)
		{
			if(maLetterRow[i].gameObject.active && maLetterRow[i].IsCheck)
			{
				if (CheckEventItemTaken(maLetterRow[i].ID) == false)	continue;
				// Builds ":11:14" for ids 11 and 14, so the command reads "mailDel:11:14". Letters
				// for which CheckEventItemTaken returns false are left out without notice.
				str_builder.Append(":");	str_builder.Append(maLetterRow[i].ID);
			}
		}
		
		if(str_builder.Length>0)
		{
			string letter_catetory	= mSelectCategory.ToString();
			string letter_page		= mNowPageNum.ToString();
			
			// The request string reloads counts and the current page together with the delete.
			if(gm.URL(Util.Post(
				"do",		"mail",
				"cmd",		"mailDel"+str_builder.ToString(),
				"request",	"mailN:mailP-"+letter_catetory+"-"+letter_page)))
			{
				ci = "Request_Mail_Delete";
			}
		}
	}

	/// <summary>
	/// Needs a cached summary with at least ten fields. Returns false only when field 8 is 40, 41
	/// or 42 and field 9 is not 0, and true for everything else.
	/// </summary>
	private bool CheckEventItemTaken(string _mId)
	{
		string mailSummaryKey = "mail_summary/" + _mId;
		List<string> lsMailSumm = HeroData.select_list(mailSummaryKey, mIsFileLoad);
		if (int.Parse(lsMailSumm[8]) > 39 && int.Parse(lsMailSumm[8]) < 43)
		{
			if (int.Parse(lsMailSumm[9]) == 0)
				return true;
		}
		else
			return true;

		return false;
	}
	
	//--------------------------------------------------
	private void Bottom_Delegate_MovePage(int pageAmount)
	{
		// Clamped to 1..mMaxPageNum. Example: page 1 moved by -1 stays 1, so nothing is requested.
		int oldNowPageNum = mNowPageNum;
		mNowPageNum +=pageAmount;
		
		if(mNowPageNum > mMaxPageNum)
			mNowPageNum = mMaxPageNum;
		else if(mNowPageNum < 1)
			mNowPageNum = 1;
		
		if(mNowPageNum != oldNowPageNum)
		{
			Check_State();
			Letter_Delegate_CheckBox();
			mLayer_Touch_Lock.SetActiveRecursively(false);	// 위에서 껏다가 다시 여는 프로세스가 있기 때문
		}
	}
	
	private void Letter_Delegate_Read(string mail_id, int mategory)
	{
		if(string.IsNullOrEmpty(mail_id))
		{
			return;
		}
		
		// PagePostRead reads these static fields. They are set before any fetch so the move after
		// the response shows this letter.
		PagePostRead.ID = mail_id;	PagePostRead.Category = mategory;
		string content = HeroData.select("mail_content/"+mail_id, mIsFileLoad);
		// Uncached content is fetched first, and success_Recv_Data moves to PagePostRead once it
		// arrives. Cached content moves there immediately.
		if (string.IsNullOrEmpty(content))
		{
			if(gm.URL(Util.Post(
				"do",		"mail",
				"cmd",		"r:"+mail_id,
				"request",	"mailN")))
			{
				ci = "Request_Mail_Content";
			}
		}
		else
		{
			gm.MoveToPage("PagePostRead", 0.25f);
		}
	}
	private void MoveToBack()
	{
		SoundManager.Play("button_Touch");
		gm.MoveToBack();
	}
	private void MoveToPostWrite()
	{
		SoundManager.Play("button_Touch");
		// Set before moving so PagePostWrite receives the name of this page.
		PagePostWrite.FromPageName = "PagePostList";
		gm.MoveToPage("PagePostWrite", 0.25f);
	}
	private void MoveToAlliance()
	{
		SoundManager.Play("button_Touch");
		gm.MoveToPage("PageAlliance", 0.25f);
	}
}
