/*
 * Runs the achievement screen. It holds a menu, three achievement categories shown through
 * AchievementPaging, and a list of AchAward rows for claiming rewards, all inside one scroller
 * viewed by its own camera. Panels are shown by setting their local x to 0 and hidden by setting
 * it to 3000, and back() restores the menu-only layout. Each category or award view also resets
 * the scroller height to fit its content. Claiming all rewards runs a two-step request chain
 * tracked in missionState, which ends by reloading the award data.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageAchievement : PageManager {
	
	private Scroller Daily_Scroller;
	public CameraControl Daily_Camera_Control;
	private float Daily_Interval = -88;
	private GameObject Daily_Dumy_TouchArea;
	
	private tk2dTextMesh AwardPaging;
	private tk2dTextMesh Award_BG;
	private tk2dTextMesh Menu;
	
	private AchievementPaging AchievementPaging;
	
	private tk2dTextMesh AchievementPoint;
	private tk2dTextMesh AchievementSum;
	private tk2dTextMesh Title;
	
	private List<AchAward> mAchAward = new List<AchAward>();	
	/// <summary>
	/// Vertical spacing of the award rows; row i = 3 sits at -55 * 3 = -165 under AwardPaging.
	/// </summary>
	private float Award_Interval = -55;
	
	private tk2dTextMesh mTitle;
	private tk2dSprite mCpointImg;
	
	private tk2dButton mAchievementPagingButton;
	private tk2dButton mAwardPagingButton;
	private tk2dSprite mAwardPagingSprite;
	
	private bool awardState;
	/// <summary>
	/// Holds -1 when idle, 1 after the claim-all request, and 2 while achievement data is being
	/// reloaded; success_Recv_Data reads it.
	/// </summary>
	public int missionState = -1;
	
	void Awake () {
		Daily_Scroller = Util.AddComponent<Scroller>(this.gameObject, "01_Quest_Scroll");
		Daily_Dumy_TouchArea = Util.FindComponent<GameObject>(gameObject, "06_Scroll_TouchArea", false);
		Daily_Camera_Control = this.AddComponent<CameraControl>("07_Camera_Scroll");
		
		dailyInit(Daily_Scroller, Daily_Camera_Control);
		
		
		AwardPaging = Util.AddComponent<tk2dTextMesh>(this.gameObject, "AwardPaging");
		
		
		
		Award_BG = Util.AddComponent<tk2dTextMesh>(this.gameObject, "04_Award_BG");
		
		mAwardPagingButton = Util.AddComponent<tk2dButton>(this.gameObject, "06_AwardPaging_Button");
		mAwardPagingSprite = Util.AddComponent<tk2dSprite>(this.gameObject, "06_AwardPaging_Button");
		
		Menu = Util.AddComponent<tk2dTextMesh>(this.gameObject, "01_Menu");
		
		this.AchievementPaging = Util.AddComponent<AchievementPaging>(this.gameObject, "AchievementPaging");
		
		mAchievementPagingButton = Util.AddComponent<tk2dButton>(this.gameObject, "05_AchievementPaging_Button");
		
		AchievementPoint = Util.AddComponent<tk2dTextMesh>(this.gameObject, "01_Text_Achievement_Sum");
		AchievementSum = Util.AddComponent<tk2dTextMesh>(this.gameObject, "01_Exchange_Sum");
		
		Title = Util.AddComponent<tk2dTextMesh>(this.gameObject, "01_Title");
		
		mTitle = Util.FindComponent<tk2dTextMesh>(this.gameObject, "02_Achievement_Type", false);
		mCpointImg = Util.FindComponent<tk2dSprite>(this.gameObject, "02_Img_Gold", false);
		// One AchAward row is built for each id in achievement_award_id; resetData later fills
		// these rows from a separate id list.
		List<string> awardIds = Util.Explude(PlayerPrefs.GetString("achievement_award_id"), "/");
		for(int i = 0; i < awardIds.Count; i++) {
			AchAward pos = null;
			GameObject dailyAward = (GameObject)Instantiate(Resources.Load("04_PagePrefab/DailyQuest/AchAward")) as GameObject;			
			pos = dailyAward.AddComponent("AchAward") as AchAward;
			pos.transform.parent = AwardPaging.transform;
			pos.transform.localPosition = new Vector3(0,Award_Interval * i,0);
			mAchAward.Add(pos);
		}
	}
	
	/// <summary>
	/// Fills row i from the i-th id of achievement_aID, so that list must not hold more ids than
	/// the rows built in Awake.
	/// </summary>
	private void resetData() {
		awardState = false;
		List<string> aIds = Util.Explude(PlayerPrefs.GetString("achievement_aID"), "/");
		for(int i = 0; i < aIds.Count; i ++) {
			AchAward pos = mAchAward[i];
			string name = AchievementManager.select("achievement_award_" + aIds[i] + "name");
			string condition = AchievementManager.select("achievement_award_" + aIds[i] + "condition");
			// Every x in the name is replaced by the condition, so a name of "Win x battles" with
			// condition 5 becomes "Win 5 battles".
			pos.mQuestName.text = name.Replace("x", condition);
			pos.mQuestAward.text = AchievementManager.select("achievement_award_" + aIds[i] + "desc");
			pos.state = int.Parse(AchievementManager.select("a" + aIds[i] + "_isfinsh"));
			if(pos.state == 1) {
				awardState = true;
			}
			pos.id = int.Parse(aIds[i]);
		}
		// The claim-all button is enabled, with its normal sprite, only if at least one row has
		// state 1.
		if(!awardState) {
			mAwardPagingSprite.spriteId = mAwardPagingSprite.GetSpriteIdByName("05_Ach_Button_rewardAll_black");
			mAwardPagingButton.enabled = false;
		}else {
			mAwardPagingSprite.spriteId = mAwardPagingSprite.GetSpriteIdByName("05_Ach_Button_rewardAll_normail");
			mAwardPagingButton.enabled = true;
		}
	}
	
	/// <summary>
	/// Leaves both the camera and scroller objects inactive while switching their own enable flags
	/// on; the far clip plane is set to 2000.
	/// </summary>
	private void dailyInit (Scroller scroller, CameraControl cameraControl) {
		cameraControl.gameObject.SetActiveRecursively(false);
		scroller.enable = true;
		scroller.gameObject.SetActive(false);
		cameraControl.Enable(true);
		cameraControl.camera.farClipPlane = 2000;
	}
	
	/// <summary>
	/// Scrolling is frozen when the page disappears or a popup opens, and restored when the popup
	/// closes.
	/// </summary>
	public override void disappear () {
		closeScroll(Daily_Scroller, Daily_Camera_Control);
	}
	
	public override void PopUp_appear () {
		closeScroll(Daily_Scroller, Daily_Camera_Control);
	}
	
	public override void PopUp_disappear () {
		openScroll(Daily_Scroller, Daily_Camera_Control);
	}
	
	/// <summary>
	/// Each appearance refreshes the award rows and returns to the menu layout before the point
	/// labels and the scroller are set up.
	/// </summary>
	public override void willAppear () {
		resetData();
		back();
		AchievementPoint.text = "当前成就点数：" + PlayerPrefs.GetString("sum_point");
		AchievementSum.text = "成就总积分：" +	PlayerPrefs.GetString("sum_cpoint");
		Init_Camera_Scroll(Daily_Scroller, Daily_Camera_Control, Daily_Dumy_TouchArea);
		InitScrollHeight(Daily_Scroller, 0-0, 235);
		
		openScroll(Daily_Scroller, Daily_Camera_Control);
		// The gold icon moves right with the length of the total text: a 12-character text puts it
		// at -40 + 21 * 12 = 212.
		Vector3 size = mCpointImg.transform.localPosition;
		size.x = -40 + 21 * AchievementSum.text.Length;
		mCpointImg.transform.localPosition = size;
	}
	
	private void closeScroll(Scroller scroller, CameraControl cameraControl) {
		cameraControl.Enable(false);
		scroller.enable = false;
	}
	
	private void openScroll(Scroller scroller, CameraControl cameraControl) {
		cameraControl.Enable(true);
		scroller.enable = true;
	}
	
	/// <summary>
	/// The height is committed and the scroller reinitialised before it is moved to y; the menu
	/// view uses a height of 0.
	/// </summary>
	public void InitScrollHeight(Scroller scroller, float hight, float y) {
		scroller.DimensionY = hight;
		scroller.Comit();
		scroller.init();
		scroller.transform.localPosition = new Vector3(0, y, 0);
	}
	
	
	/// <summary>
	/// The touch area is handed to the scroller and camera and then destroyed. Once it is
	/// destroyed, Unity's null comparison makes later calls skip this block, because the field
	/// itself is never cleared.
	/// </summary>
	private void Init_Camera_Scroll(Scroller scroller,CameraControl cameraControl,GameObject touchArea) {
		if(touchArea!=null) {
			scroller.touchArea = touchArea;
			scroller.Delegate = this;
			
			cameraControl.viewArea = touchArea;
			Destroy(touchArea);
			touchArea = null;
		}
	}
	
	/// <summary>
	/// Category views show the paging panel and fill it with setContent, whose negative height is
	/// negated into the scroller height. willAppear then refreshes the row text, the menu is pushed
	/// off-screen, and the title and paging button are brought in.
	/// </summary>
	private void showIndividual() {
		mTitle.text = "个人成就";
		Vector3 show = AchievementPaging.transform.localPosition;
		show.x = 0;
		AchievementPaging.transform.localPosition = show;
		InitScrollHeight(Daily_Scroller, -AchievementPaging.setContent("个人成就" , "1"), 280);
		AchievementPaging.willAppear();
		Vector3 hide = Menu.transform.localPosition;
		hide.x = 3000;
		Menu.transform.localPosition = hide;
		Vector3 normal = Title.transform.localPosition;
		normal.x = 0;
		Title.transform.localPosition = normal;
		Vector3 normal1 = mAchievementPagingButton.transform.localPosition;
		normal1.x = 0;
		mAchievementPagingButton.transform.localPosition = normal1;
	}
	
	private void showTown() {
		mTitle.text = "城池成就";
		Vector3 show = AchievementPaging.transform.localPosition;
		show.x = 0;
		AchievementPaging.transform.localPosition = show;
		// Follows the same steps as showIndividual with category 2; for example, 4 town rows give
		// a height of 360.
		InitScrollHeight(Daily_Scroller, -AchievementPaging.setContent("城池成就" , "2"), 280);
		AchievementPaging.willAppear();
		Vector3 hide = Menu.transform.localPosition;
		hide.x = 3000;
		Menu.transform.localPosition = hide;
		Vector3 normal = Title.transform.localPosition;
		normal.x = 0;
		Title.transform.localPosition = normal;
		Vector3 normal1 = mAchievementPagingButton.transform.localPosition;
		normal1.x = 0;
		mAchievementPagingButton.transform.localPosition = normal1;
	}
	
	private void showPeculiar() {
		mTitle.text = "特殊成就";
		Vector3 show = AchievementPaging.transform.localPosition;
		show.x = 0;
		AchievementPaging.transform.localPosition = show;
		// Category 3 covers types 16 to 21.
		InitScrollHeight(Daily_Scroller, -AchievementPaging.setContent("特殊成就" , "3"), 280);
		AchievementPaging.willAppear();
		Vector3 hide = Menu.transform.localPosition;
		hide.x = 3000;
		Menu.transform.localPosition = hide;
		Vector3 normal = Title.transform.localPosition;
		normal.x = 0;
		Title.transform.localPosition = normal;
		Vector3 normal1 = mAchievementPagingButton.transform.localPosition;
		normal1.x = 0;
		mAchievementPagingButton.transform.localPosition = normal1;
	}
	
	/// <summary>
	/// Uses the count of achievement_award_id, the same list Awake built rows from; 4 awards give a
	/// height of 55 * 4 + 70 = 290.
	/// </summary>
	private void showAward() {
		List<string> awardIds = Util.Explude(PlayerPrefs.GetString("achievement_award_id"), "/");
		Vector3 show = AwardPaging.transform.localPosition;
		show.x = 0;
		AwardPaging.transform.localPosition = show;
		InitScrollHeight(Daily_Scroller, -Award_Interval * awardIds.Count + 70, 280);
		Vector3 hide = Menu.transform.localPosition;
		hide.x = 3000;
		Menu.transform.localPosition = hide;
		Vector3 normal = Title.transform.localPosition;
		normal.x = 0;
		Title.transform.localPosition = normal;
		Vector3 normal1 = Award_BG.transform.localPosition;
		normal1.x = 0;
		Award_BG.transform.localPosition = normal1;
		Vector3 normal2 = mAwardPagingButton.transform.localPosition;
		normal2.x = 0;
		mAwardPagingButton.transform.localPosition = normal2;
		// The achievement paging button is hidden here, whereas the category views show it.
		Vector3 hide1 = mAchievementPagingButton.transform.localPosition;
		hide1.x = 3000;
		mAchievementPagingButton.transform.localPosition = hide1;
	}
	
	/// <summary>
	/// Hides every panel except the menu and shrinks the scroller to zero height at y 235.
	/// </summary>
	private void back() {
		InitScrollHeight(Daily_Scroller, 0, 235);
		Vector3 hide = AchievementPaging.transform.localPosition;
		hide.x = 3000;
		AchievementPaging.transform.localPosition = hide;
		Vector3 normal = Menu.transform.localPosition;
		normal.x = 0;
		Menu.transform.localPosition = normal;
		Vector3 hide1 = Title.transform.localPosition;
		hide1.x = 3000;
		Title.transform.localPosition = hide1;
		Vector3 hide2 = AwardPaging.transform.localPosition;
		hide2.x = 3000;
		AwardPaging.transform.localPosition = hide2;
		Vector3 hide3 = Award_BG.transform.localPosition;
		hide3.x = 3000;
		Award_BG.transform.localPosition = hide3;
		Vector3 hide4 = mAwardPagingButton.transform.localPosition;
		hide4.x = 3000;
		mAwardPagingButton.transform.localPosition = hide4;
		Vector3 hide5 = mAchievementPagingButton.transform.localPosition;
		hide5.x = 3000;
		mAchievementPagingButton.transform.localPosition = hide5;
	}
	
	/// <summary>
	/// Claims all achievement rewards at once; success_Recv_Data then reloads the achievement data
	/// before redrawing the rows.
	/// </summary>
	private void award() {
		missionState = 1;
		WWWForm param = Util.Post(new string[] {"do", "achievement_reward", "achievement_type", "1", "achievement_id", "all", "request", "inS:r2"});
		gm.URL(param, "/index.php");
	}
	
	void MoveToExchange() {
		gm.MoveToPage("PageExchangeItemList", 0.25f);
	}
	
	void MoveToBack() {
		gm.MoveToBack();
	}
	
	/// <summary>
	/// Step 1 finishes the claim and requests fresh achievement data; step 2 rebuilds the award
	/// rows and returns to idle. Any other state ignores the response.
	/// </summary>
	public override void success_Recv_Data() {
		if(missionState == 1) {
			WWWForm param = Util.Post(new string[] {"do", "achievement", "type", "all"});
			gm.URL( param, URLRequest.PHP_ACHIEVEMENT );
			missionState = 2;
		}else if(missionState == 2) {
			resetData();
			missionState = -1;
		}
	}
}
