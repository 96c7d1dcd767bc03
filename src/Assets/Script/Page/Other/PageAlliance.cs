/*
 * Shows the player's allies, enemies and blocked users one category at a time, drawn into a fixed
 * set of twenty reusable rows. Awake wires up the UI, clones one template row into a stacked
 * column and registers the row and category callbacks. Selecting a category reads its list from
 * HeroData, or requests it from the server when the list is not loaded yet. Every server request
 * sets PreCommand, and success_Recv_Data uses that value to decide whether to redraw, reset the
 * post timer or show an alert. A countdown alarm shows the ally join cool time while the ally tab
 * is selected.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class PageAlliance : PageManager
{
	/// <summary>
	/// Number of row objects built in Awake; every list is drawn into these rows, starting at index
	/// 0.
	/// </summary>
	private const int MAX_USER = 20;
	/// <summary>
	/// Vertical gap between rows in local units, also used for the scroll height, so 5 rows give a
	/// DimensionY of 405.
	/// </summary>
	private const float ROW_INTERVAL = 81.0f;
	
	/// <summary>
	/// The values double as indexes into the button and request-name arrays, and as the values of
	/// mSelectCategory and the Load_List argument.
	/// </summary>
	private enum Category
	{
		ally = 0,
		enemy = 1,
		block = 2,
		Max = 3
	}
	
	private const string PlaceHolder_UserName = "输入玩家信息";
	
	/// <summary>
	/// When prePageBool is set, Init_UserName puts this name into the name field once.
	/// </summary>
	public static string ToHeroName;
	
	/// <summary>
	/// Copied into mSelectCategory by FromHeroInfo during appear, so the page opens on this tab.
	/// </summary>
	public static int prePageType;
	public static bool 	prePageBool = false;
	
	// 상단 유저 정보 - Kind
	GameObject User_Row;
	/// <summary>
	/// Index 0 is the template row found in the scene; the others are its clones.
	/// </summary>
	UserRow[] maUserRow = new UserRow[MAX_USER];
	
	// 카테고리 버튼들.
	CategoryButton[] maCategoryButton = new CategoryButton[(int)Category.Max] ;
	
	/// <summary>
	/// Number of rows filled by the last updatePage; the check and remove loops only look at these
	/// rows.
	/// </summary>
	int mActivieRow = 0;
	
	tk2dTextMesh Text_User_Num;
	
	tk2dTextMesh Text_Cooltime;
	/// <summary>
	/// Non-null only while a positive cool time is counting; update_cooltime drops it once its time
	/// reads zero.
	/// </summary>
	Alarm mCooltime = null;
	
	UILabel Text_User_Name_Label = null;
	KeyboardControl mKeyBoardControl;
	
	GameObject Object_Check_Mark;
	
	// 리스트뷰 그리기.
	public int mSelectCategory = 0;
	
	/// <summary>
	/// Server request name for each category, indexed by Category; some calls append ":at" to it.
	/// </summary>
	string[] mRequestName = {"mupI:mybfI:h1", "mueI", "mubI"};
	/// <summary>
	/// Delete command prefix for each category; RemoveUser appends ":name" for each checked row.
	/// </summary>
	string[] mRequestDeleteName = {"delmupI", "delmueI", "delmubI"};
	
	Scroller mScroller;
	/// <summary>
	/// Used once by Init_Camera_Scroll, then destroyed and set to null so later appear calls skip
	/// that setup.
	/// </summary>
	GameObject Dumy_TouchArea = null;
	
	public CameraControl Camera_Control;
	
	void Awake()
	{
		Text_User_Num = FindComponent<tk2dTextMesh>("02_Text_Kind");
		
		GameObject gotemp = FindComponent<GameObject>("03_Text_Name");
		
		Text_User_Name_Label = gotemp.GetComponent<UILabel>();
		Text_Cooltime = FindComponent<tk2dTextMesh>("02_Text_Cooltime");
		
		mKeyBoardControl = (KeyboardControl)gameObject.AddComponent("KeyboardControl");
		mKeyBoardControl.ActivityColor = Color.black;
		// The receiver gets the same placeholder string that AddUser treats as no input.
		mKeyBoardControl.SetReceiver(Text_User_Name_Label, FindComponent<tk2dButton>("05_Button_Name"), PlaceHolder_UserName);
		
		Object_Check_Mark = FindComponent<GameObject>("02_CheckMark");
		
		// Category Button Init.
		gotemp = FindComponent<GameObject>("00_Button_Ally");
		maCategoryButton[(int)Category.ally] = (CategoryButton) gotemp.AddComponent("CategoryButton");
		maCategoryButton[(int)Category.ally].Delegate_CategorySelectButton = new CategoryButton.CategorySelectButtonDelegate(Delegate_CategorySelectButton);
		
		gotemp = FindComponent<GameObject>("01_Button_Enemy");
		maCategoryButton[(int)Category.enemy] = (CategoryButton) gotemp.AddComponent("CategoryButton");
		maCategoryButton[(int)Category.enemy].Delegate_CategorySelectButton = new CategoryButton.CategorySelectButtonDelegate(Delegate_CategorySelectButton);
		
		gotemp = FindComponent<GameObject>("02_Button_Block");
		maCategoryButton[(int)Category.block] = (CategoryButton) gotemp.AddComponent("CategoryButton");
		maCategoryButton[(int)Category.block].Delegate_CategorySelectButton = new CategoryButton.CategorySelectButtonDelegate(Delegate_CategorySelectButton);
		
		mRequestName[(int)Category.ally] = "mupI:mybfI:h1";
		mRequestName[(int)Category.enemy] = "mueI";
		mRequestName[(int)Category.block] = "mubI";
		
		mRequestDeleteName[(int)Category.ally] = "delmupI";
		mRequestDeleteName[(int)Category.enemy] = "delmueI";
		mRequestDeleteName[(int)Category.block] = "delmubI";
		
		// Gives each button the Index its callback reports as the category number, and starts them
		// all off.
		for (int button_index = 0; button_index < (int)Category.Max; button_index++) {
			if (maCategoryButton[button_index] != null) {
				maCategoryButton[button_index].Index = button_index;
				maCategoryButton[button_index].Off();
			}
		}
		
		User_Row = FindComponent<GameObject>("00_UserRow");
		maUserRow[0] = User_Row.GetComponent<UserRow>();
		
		// If the template has no UserRow it gets one here; the clones made below copy it, so their
		// GetComponent lookups find a UserRow.
		if (maUserRow[0] == null) {
			User_Row.AddComponent("UserRow");
			maUserRow[0] = User_Row.GetComponent<UserRow>();
			maUserRow[0].Index = 0;
		}
		
		// These delegates are static on UserRow, so every row, including the clones made below,
		// calls back into this page.
		UserRow.Delegate_CheckBox = new UserRow.CheckBoxDelegate(Delegate_CheckBox);
		UserRow.Delegate_Buff = new UserRow.BuffDelegate(Delegate_Buff);
		UserRow.Delegate_User = new UserRow.UserDelegate(Delegate_User);
		
		Vector3 position = User_Row.transform.localPosition;
		
		float y_spac = ROW_INTERVAL;
		
		// Each clone sits one ROW_INTERVAL below the one before: with the template at y, row 1 is
		// at y-81 and row 19 at y-1539.
		for (int row_index = 1; row_index < MAX_USER; row_index++) {
			position.y -= y_spac;
			GameObject go = (GameObject) Instantiate(User_Row);
			// The clone takes the template's parent, then its local position and scale are set, so
			// it lines up in the same space.
			go.transform.parent = User_Row.transform.parent;
			go.transform.localPosition = position;
			go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			maUserRow[row_index] = go.GetComponent<UserRow>();
			maUserRow[row_index].Index = row_index;
		}
		
		
		mScroller = AddComponent<Scroller>("04_Scroll");
		
		Dumy_TouchArea = FindComponent<GameObject>("97_Dumy_Scroll_TouchArea");
		
		Camera_Control = AddComponent<CameraControl>("07_Camera_Scroll");
		// The camera, name label and scroller stay hidden until appear turns them on.
		Camera_Control.gameObject.SetActive(false);
		
		Text_User_Name_Label.gameObject.SetActive(false);
		mScroller.gameObject.SetActive(false);
	}
	
	void OnGUI()
	{
	}
	
	void Update()
	{
		// update_cooltime runs only on frames where mCooltime.update() returns true.
		if (mCooltime != null && mCooltime.update()) {
			update_cooltime();
		}
	}
	
	void update_cooltime()
	{
		// At zero the alarm is dropped and the text falls through to empty; on the enemy and block
		// tabs, or when the formatted time is empty, the text is also cleared.
		if (mCooltime.time == 0.0f) {
			mCooltime = null;
		} else if (mSelectCategory == 0) {
			string time = Util.Time_hms(mCooltime.time, true, false, false);
			if (!string.IsNullOrEmpty(time)) {
				Text_Cooltime.text = Util.SB(new string[]{"加入同盟冷却时间还未结束 :\n", time});
				return;
			}
		}
		Text_Cooltime.text = string.Empty;
	}
	
	void RemoveUser()
	{
		// Each checked name gets a leading colon, so checked rows "A" and "B" on the enemy tab
		// give the command "delmueI:A:B".
		System.Text.StringBuilder userNames = Util.CleanStrBuilder();
		
		for (int i = 0; i < mActivieRow; i++) {
			if (maUserRow[i].IsCheck) {
				userNames.Append(":");
				userNames.Append(maUserRow[i].Name);
			}
		}
		
		// The post is made only if at least one row is checked and gm.URL accepts the form; it
		// also requests the category list with ":at".
		if (userNames.Length > 0 && gm.URL(Util.Post(new string[]{"do", "mail", "cmd", Util.SB(new string[]{mRequestDeleteName[mSelectCategory], userNames.ToString()}), "request", Util.SB(new string[]{mRequestName[mSelectCategory], ":at"})}))) {
			SoundManager.Play("button_Touch");
			PreCommand = "remove_user";
			mScroller.enable = false;
		}
	}
	
	bool mIsAlertOK = false;
	
	/// <summary>
	/// Sets mIsAlertOK so the second AddUser pass skips the already-an-ally warning; success, error
	/// and appear clear it again.
	/// </summary>
	void Delegate_Confirm()
	{
		mIsAlertOK = true;
		AddUser();
		gm.HidePopUp();
	}
	
	void Delegate_Cancel()
	{
		mIsAlertOK = false;
		gm.HidePopUp();
	}
	
	void AddUser()
	{
		// An empty label, or the placeholder text, goes to the alert branch; the check uses the
		// untrimmed text, and the name sent is trimmed.
		if (Text_User_Name_Label.text.Length > 0 && !Text_User_Name_Label.text.Equals(PlaceHolder_UserName)) {
			string name = Text_User_Name_Label.text.Trim();
			
			WWWForm form = null;
			
			// The ally tab posts "addmupI:" through mail with no list request; the enemy and block
			// tabs post through map and ask for the category list in the same request.
			if (mSelectCategory == 0) {
				// 실제 리퀘스트는 패킷 큐에 들어가게 되며,
				// 응답값을 받았을때 처리하기 위해 PreCommand 값을 설정해 주어야 한다.
				PreCommand = "reauest_alliance";
				form = Util.Post(new string[]{"do", "mail", "cmd", Util.SB(new string[]{"addmupI:", name})});
			} else if (mSelectCategory == 1) {
				// If the name is already in the ally list, a confirmation popup is shown first;
				// confirming runs AddUser again with mIsAlertOK set.
				if (!mIsAlertOK && IsAlliance(Text_User_Name_Label.text)) {
					PopNormal pop = GMPop.Get("PopNormal") as PopNormal;
					pop.content = "[[00ff00]" + Text_User_Name_Label.text + "[-]]勇士与您已是同盟关系.\n已敌对关系登陆会被同盟抛弃.\n是否要添加到敌对目录中?";
					pop.confirm_delegate = Delegate_Confirm;
					pop.cancel_delegate = Delegate_Cancel;
					gm.ShowPopUp("PopNormal");
					return ;
				}
				// 실제 리퀘스트는 패킷 큐에 들어가게 되며,
				// 응답값을 받았을때 처리하기 위해 PreCommand 값을 설정해 주어야 한다.
				PreCommand = "reauest_enemy";
				form = Util.Post(new string[]{"do", "map", "cmd", Util.SB(new string[]{"rgenemy:", name}), "request", mRequestName[mSelectCategory]});
			} else if (mSelectCategory == 2) {
				if (!mIsAlertOK && IsAlliance(Text_User_Name_Label.text)) {
					PopNormal pop = GMPop.Get("PopNormal") as PopNormal;
					pop.content = "[[00ff00]" + Text_User_Name_Label.text + "[-]]勇士与您已是同盟关系.\n添加后同盟将破裂.\n确认是否添加敌对?";
					pop.confirm_delegate = Delegate_Confirm;
					pop.cancel_delegate = Delegate_Cancel;
					gm.ShowPopUp("PopNormal");
					return ;
				}
				// 실제 리퀘스트는 패킷 큐에 들어가게 되며,
				// 응답값을 받았을때 처리하기 위해 PreCommand 값을 설정해 주어야 한다.
				PreCommand = "reauest_block";
				form = Util.Post(new string[]{"do", "map", "cmd", Util.SB(new string[]{"rgblock:", name}), "request", mRequestName[mSelectCategory]});
			}
			
			// form stays null only when mSelectCategory is not 0, 1 or 2.
			if (form != null && gm.URL(form)) {
				SoundManager.Play("button_Touch");
				mScroller.enable = false;
			}
		} else {
			GMPop.Get("PopAlert").content = "请输入玩家名称";
			gm.ShowAlert();
			// The "PopAlert" value lets PopUp_disappear turn the scroller back on when this alert
			// closes.
			PreCommand = "PopAlert";
			mScroller.enable = false;
		}
	}
	
	void Check_All()
	{
		SoundManager.Play("button_Touch");
		
		bool isCheck = false;
		
		// If every active row is checked, all rows are unchecked; otherwise all are checked. With
		// no active rows the count 0 equals 0, so the mark goes off.
		if (Check_Count() == mActivieRow) {
			Object_Check_Mark.SetActiveRecursively(false);
		} else {
			isCheck = true;
			Object_Check_Mark.SetActiveRecursively(true);
		}
		
		
		for (int i = 0; i < mActivieRow; i++) {
			maUserRow[i].Check(isCheck);
		}
		
	}
	
	void Call_TextField()
	{
		// 알럿 등을 생성하기전에 호출되는 메소드.
		// 여기서는 키보드가 활성화 되지 않도록 설정한다.
		gm.isLockAllButtons = true;
		mScroller.enable = false;
	}
	

	void InitRow()
	{
		for (int i = 0; i < MAX_USER; i++) {
			maUserRow[i].gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Taps made while the list is being dragged are ignored, and false is returned; after a
	/// toggle, Check_Count refreshes the check-all mark.
	/// </summary>
	bool Delegate_CheckBox(int index)
	{
		if (!mScroller.isMovedScroll())
		{
			SoundManager.Play("button_Touch");
			
			maUserRow[index].Check();
			
			Check_Count();
			
			return true;
		}
		return false;
	}
	
	int Check_Count()
	{
		int check_count = 0;
		for (int i = 0; i < mActivieRow; i++) {
			if (maUserRow[i].IsCheck) {
				check_count++;
			}
		}
		
		// The mark shows only when at least one row is checked and all active rows are checked: 3
		// of 3 turns it on, while 2 of 3 or 0 of 0 turns it off.
		if (check_count > 0 && check_count == mActivieRow ) {
			Object_Check_Mark.SetActiveRecursively(true);
		} else {
			Object_Check_Mark.SetActiveRecursively(false);
		}
		
		return check_count;
	}
	
	void Delegate_Buff(string id)
	{
		if (!mScroller.isMovedScroll())
		{
			SoundManager.Play("button_Touch");
			
			// PopRewardBuff reads its content from these static fields, so they are set before the
			// popup is shown.
			PopRewardBuff.ID = id;
			PopRewardBuff.Title = "BUFF信息";
			PopRewardBuff.Ment = "购买了以下同盟BUFF.";
			
			gm.ShowPopUp("PopRewardBuff");
			
		}
	}
	
	void Delegate_User(string name)
	{
		if (!mScroller.isMovedScroll())
		{
			Camera_Control.Enable(false);
			
			SoundManager.Play("button_Touch");

			// HeroName is set on the page object fetched here before moving to it.
			PageHeroInfo page = (PageHeroInfo)GMPage.Get("PageHeroInfo", true);

			page.HeroName = name;

			gm.MoveToPage("PageHeroInfo", 0.25f);
		}
	}
	
	void Delegate_CategorySelectButton(int selectButtonIndex)
	{
		// Tapping the tab that is already selected does nothing.
		if (mSelectCategory == selectButtonIndex) {
			return ;
		}
		
		if (mCooltime != null) {
			update_cooltime();
		}
		
		for (int button_index = 0; button_index < (int)Category.Max; button_index++) {
			if (maCategoryButton[button_index] != null) {
				if (selectButtonIndex == button_index) {
					maCategoryButton[button_index].On();
				} else {
					maCategoryButton[button_index].Off();
				}
			}
		}
		
		mSelectCategory = selectButtonIndex;
		
		// A null list means the category is not loaded yet (or, for allies, the post timer is
		// due), so it is requested; otherwise the rows are redrawn from the stored data.
		List<string> list = Load_List();
		
		if (list == null) {
			// 데이터 연동 이전이면 리스트를 리퀘스트 한다.
			if (gm.URL(Util.Post(new string[]{"request", mRequestName[mSelectCategory]}))) {
				PreCommand = "reauest_list";	// 리스트 리퀘스트
				mScroller.enable = false;
			}
		} else {
			StartCoroutine("UpdateWait");
		}
	}
	
	void MoveToPostWrite()
	{
		Camera_Control.Enable(false);
		
		PagePostWrite.FromPageName = "PageAlliance";
		
		gm.MoveToPage("PagePostWrite", 0.25f);
	}
	
	void MoveToPostList()
	{
		Camera_Control.Enable(false);
		
		gm.MoveToPage("PagePostList", 0.25f);
	}
	
	void MoveToHeorLobby()
	{
		Camera_Control.Enable(false);
		
		gm.MoveToPage("PageHeroLobby", 0.25f);
	}
	
	public override void PopUp_disappear()
	{
		// Only the empty-name alert path turns the scroller back on here; PreCommand is then set
		// to "none" in every case.
		if (PreCommand.Equals("PopAlert")) {
			mScroller.enable = true;
		}
		
		PreCommand = "none";
	}
	
	// Page 가 생성되고나서 바로 보이기 전에.
	public override void willAppear()
	{
		Text_User_Name_Label.gameObject.SetActive(false);

		// The scroll camera stays off until appear turns it on and sets its far clip plane.
		Camera_Control.camera.enabled = false;
		
		for (int button_index = 0; button_index < (int)Category.Max; button_index++) {
			if (maCategoryButton[button_index] != null) {
				if (mSelectCategory == button_index) {
					maCategoryButton[button_index].On();
				} else {
					maCategoryButton[button_index].Off();
				}
			}
		}
		
		check_ally_cooltime();
	}
	
	void check_ally_cooltime()
	{
		// A positive stored cool time starts a fresh alarm and shows its text right away.
		float cooltime = HeroData.select_time("ally_cool_time");
		
		if (cooltime > 0.0f) {
			mCooltime = new Alarm();
			mCooltime.time = cooltime;
			update_cooltime();
		} else {
			Text_Cooltime.text = string.Empty;
		}
	}
	
	IEnumerator UpdateWait() {
		StartCoroutine("updatePage");

		yield return new WaitForSeconds(0f);
	}

	/// <summary>
	/// Fills the first rows from the selected list with each name's rank and up to three buff ids,
	/// hides the unused rows, writes the list counts on the tab labels and sizes the scroller.
	/// </summary>
	public override void updatePage()
	{
		mActivieRow = 0;
		
		List<string> userNameList = Load_List();
		if (userNameList != null)
		{
			mActivieRow = userNameList.Count;
			for (int row_index = 0; row_index < mActivieRow; row_index++)
			{
				string userName = userNameList[row_index];
				
				string rank = HeroData.select("total_rank/" + userName);
				List<string> buffList = HeroData.select_list("ally_buff_list/" + userName);
				// A name with no ally_buff_list entry is still counted in mActivieRow, but its row
				// is neither shown nor filled here.
				if (buffList != null)
				{
					string buff_id_1 = "0";
					string buff_id_2 = "0";
					string buff_id_3 = "0";
					
					// Missing buffs stay "0": a two-entry list gives b0, b1, "0". Any entries
					// after the third only reassign buffList[2].
					for (int buff_id = 0; buff_id < buffList.Count; buff_id++)
					{
						if (buff_id == 0)
							buff_id_1 = buffList[0];
						else if (buff_id == 1)
							buff_id_2 = buffList[1];
						else
							buff_id_3 = buffList[2];
					}
					
					maUserRow[row_index].gameObject.SetActive(true);
					
					maUserRow[row_index].SetUserData(new string[] {userName, rank, buff_id_1, buff_id_2, buff_id_3});
					maUserRow[row_index].Category = mSelectCategory;
				}
			}
		}
		
		for (int row_index = mActivieRow; row_index < MAX_USER; row_index++)
		{
			maUserRow[row_index].gameObject.SetActive(false);
		}
		
		
		// Each tab label gets its count in brackets, for example "同盟(4)", or no suffix when that
		// list is null; Load_List(0) may also reset the post timer through IsPostTime.
		for (int button_index = 0; button_index < (int)Category.Max; button_index++) {
			List<string> list = Load_List(button_index);
			
			string text = string.Empty;
			
			if (list != null) {
				text = "(" + list.Count + ")";
			}
			
			if (button_index == (int)Category.ally) {
				Util.Text(maCategoryButton[button_index].Text_Name, Util.SB(new string[]{"同盟", text}));

				if (mSelectCategory == button_index) {
					continue;
				}
			} else if (button_index == (int)Category.enemy) {
				Util.Text(maCategoryButton[button_index].Text_Name, Util.SB(new string[]{"敌对", text}));

				if (mSelectCategory == button_index) {
					continue;
				}
			} else if (button_index == (int)Category.block) {
				Util.Text(maCategoryButton[button_index].Text_Name, Util.SB(new string[]{"加入黑名单", text}));

				if (mSelectCategory == button_index) {
					continue;
				}
			}
		}
		
		// Scroll height follows the number of filled rows, so 7 rows give 567.
		mScroller.DimensionY = ROW_INTERVAL * mActivieRow;
		mScroller.init();
		mScroller.Comit();
		
		Check_Count();
	}
	
	public override void success_Recv_Data()
	{
		// Matches when PreCommand is one of the three add commands joined in this string; the "as"
		// flag from the server triggers an invite alert and is then deleted.
		if ("reauest_alliance/reauest_enemy/reauest_block".Contains(PreCommand)) {
			if (HeroData.select_bool("as")) {
				HeroData.delete("as");
				
				GMPop.Get("PopAlert").content = Util.SB(new string[]{"您已邀请", "[00ff00]", Text_User_Name_Label.text, "[-]勇士加入同盟."});
				gm.ShowAlert();
			}
			
			// 포스팅 리셋
			ResetPostTime("1");
			
			Init_UserName();
			
			StartCoroutine("UpdateWait");
			mScroller.enable = true;
		} else if (PreCommand.Equals("remove_user")) {
			Init_UserName();
			
			StartCoroutine("UpdateWait");
			mScroller.enable = true;
			
			// Deletes the user_is_check entry keyed by the current category and the text in the
			// name field.
			HeroData.delete(Util.SB(new string[]{"user_is_check/", mSelectCategory.ToString(), "/", Text_User_Name_Label.text}));
			check_ally_cooltime();
		} else if (PreCommand.Equals("reauest_list")) {
			StartCoroutine("UpdateWait");
			mScroller.enable = true;
		}
		
		// Cleared after every successful reply, whichever branch ran.
		PreCommand = string.Empty;
		mIsAlertOK = false;
	}
	
	public override void err_Recv_Data()
	{
		mIsAlertOK = false;
	}
	
	void Init_UserName()
	{
		// A name handed over from another page is shown in black once; otherwise the grey
		// placeholder is restored. The flag is cleared, so the next reset shows the placeholder.
		if (prePageBool) {
			Text_User_Name_Label.text = ToHeroName;
			Text_User_Name_Label.color = new Color(0.0f, 0.0f, 0.0f);
		} else {
			Text_User_Name_Label.text = PlaceHolder_UserName;
			Text_User_Name_Label.color = new Color(0.7f, 0.7f, 0.7f);
		}
		
		prePageBool = false;
	}

	public override void Post_Before_Appear()
	{
		// If the tab's list is not loaded, it is requested with ":at", and PreCommand makes the
		// reply trigger a redraw.
		if (Load_List() == null) {
			// 데이터 연동 이전이면 리스트를 리퀘스트 한다.
			gm.URL(Util.Post(new string[]{"request", Util.SB(new string[]{mRequestName[mSelectCategory], ":at"})}));
			PreCommand = "reauest_list";	// 리스트 리퀘스트
		}
	}

	// 새로 들어왔으므로 
	// 리셋될 항목은 리셋시키고 초기화화 모두 다 끝낸 상태에서
	// 보이는 모션을 넣어주고 created를 true로 변경시켜준다.
	// 인게임 or 특수한 페이지가 아닐경우는 여기서 data binding
	public override void appear()
	{
		Text_User_Name_Label.gameObject.SetActive(true);
		mScroller.gameObject.SetActive(true);
		
		// Runs before the tab buttons are set, so the tab chosen through prePageType is the one
		// highlighted.
		FromHeroInfo();
		
		mIsAlertOK = false;
		
		for (int button_index = 0; button_index < (int)Category.Max; button_index++) {
			if (maCategoryButton[button_index] != null) {
				if (mSelectCategory == button_index) {
					maCategoryButton[button_index].On();
				} else {
					maCategoryButton[button_index].Off();
				}
			}
		}
		
		Init_UserName();
		
		Init_Camera_Scroll();
		
		StartCoroutine("UpdateWait");

		Camera_Control.camera.enabled = true;
		Camera_Control.camera.farClipPlane = 2000.0f;
		
		mScroller.enable = true;
	}
	
	// disAppear는 완료가 되고 블록처리도 완료되었지만, 아직 활성화가 되어 보여지고 있는 화면에서
	// 다음 페이지보다 먼저 불려짐.
	// invisible은 didDisappear가 완료된 다음
	// willdisAppear는 블록을 처리하기도 전에 먼저 불려짐.

	public override void disappear()
	{
		mScroller.enable = false;
		
		StatusData.IsTryPostTrue("PageAlliance");
	}
	
	void Init_Camera_Scroll()
	{
		// On the first appear, the dummy area becomes the touch area for both the scroller and the
		// camera, and is then destroyed.
		if (Dumy_TouchArea != null)
		{
			mScroller.touchArea = Dumy_TouchArea;
			mScroller.Delegate = this;
			
			Camera_Control.viewArea = Dumy_TouchArea;
			
			Destroy(Dumy_TouchArea);
			
			Dumy_TouchArea = null;
		}
	}
	
	public static bool IsPostTime()
	{
		// When the stored post time reads zero, it is reset to 45 and true is returned; Load_List
		// then returns null for the ally tab, forcing a new request.
		if (HeroData.select_time("ally_post_time") == 0.0f) {
			ResetPostTime();
			
			return true;
		}
		return false;
	}
	
	public static void ResetPostTime(string time = "45")
	{
		HeroData.update("ally_post_time", time);
	}

	/// <summary>
	/// -1 means the selected tab. The path is the category prefix plus the player's name, and any
	/// category other than 0 or 1 reads the block list.
	/// </summary>
	public List<string> Load_List(int cagegoty = -1)
	{
		string path = null;

		int loadCategory = 0;
		if (cagegoty != -1) {
			loadCategory = cagegoty;
		} else {
			loadCategory = mSelectCategory;
		}

		if (loadCategory == 0) {
			if (IsPostTime()) {
				return null;
			}

			path = Util.SB(new string[]{"ally_list/", HeroData.select("name")});

		} else if (loadCategory == 1) {
			path = Util.SB(new string[]{"enemy_list/", HeroData.select("name")});
		} else {
			path = Util.SB(new string[]{"block_list/", HeroData.select("name")});
		}
		
		return HeroData.select_list(path);
	}

	public static bool IsAlliance(string heroname)
	{
		// Exact match against the player's ally list; returns false when no list is stored.
		List<string> allyList = HeroData.select_list("ally_list/" + HeroData.select("name"));
		if (allyList != null) {
			return allyList.Contains(heroname);
		}
		return false;
	}

	void RemoveAlliance(string heroname)
	{
		List<string> allyList = HeroData.select_list("ally_list/" + HeroData.select("name"));
		if (allyList != null) {
			// List.Remove drops only the first matching entry from the list HeroData returns.
			allyList.Remove(heroname);
		}
	}
	
	void FromHeroInfo()
	{
		mSelectCategory = prePageType;
	}
}
