/*
 * Central scene controller that owns page navigation, popup layering, transparent lock layers and
 * the single URL request component. A page change runs in two halves: MoveToPage validates, locks
 * and starts the fade layer; then completeBlackLayerAppear swaps the old page for the new one, and
 * completeBlackLayerDisappear makes mNextPageName current, records history and unlocks. Popups are
 * tracked by a primary name, an over name and an alert flag, and the show and hide tweens end in
 * completeScaleUp or completeScaleDown, which read that state to decide what to finish. Network
 * replies arrive in Recv_Success_Delegate or Recv_Fail_Delegate, which screen for server errors
 * and update prompts before handing data to the current popup and page. Update counts down the
 * lock timeouts and handles hold-release touches and the Android back key.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;




public class GM : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so the latest instance is reachable statically.
	/// </summary>
	public static GM SharedManager ;

	public GameObject mBlackGuide;

	/// <summary>
	/// When true, the next completed transition does not push the page being left onto mPageStack.
	/// MoveToBack or the IsBack setter sets it, and completeBlackLayerDisappear clears it.
	/// </summary>
	private bool mIsBack ;
	/// <summary>
	/// One-shot back target. MoveToBack uses it and sets it to null before it looks at the page
	/// stack. It only applies to pages without a fixed back route.
	/// </summary>
	public string BackPageName ;

	public delegate void DelegateBackButton();
	/// <summary>
	/// One-shot callback that MoveToBack runs instead of navigating when BackPageName is null. It
	/// is cleared after the call.
	/// </summary>
	public GM.DelegateBackButton Delegate_BackButton ;



	public string mStartPage = PageName.PageLogo ;
	public string mNowPageName = PageName.PageLogo ;
	/// <summary>
	/// Target of the transition in progress. Recv_Success_Delegate also reads it to retry a move
	/// that was parked for a pre-post request.
	/// </summary>
	private string mNextPageName = string.Empty ;
	/// <summary>
	/// Last page pushed onto mPageStack, kept so the same page is not pushed twice in a row.
	/// </summary>
	private string mPrePageName = string.Empty ;

	/// <summary>
	/// Duration from the last MoveToPage call. MoveToBack and the deferred retry reuse it, and half
	/// of it becomes the fade time.
	/// </summary>
	private float mDurationPageAni ;


	/// <summary>
	/// Primary popup. There is at most one, and each non-over ShowPopUp replaces it.
	/// </summary>
	private string mNowPopupName ;
	private string mPrePopupName ;
	/// <summary>
	/// Popup stacked over the primary. There is at most one, and while set it is the one that
	/// completeScaleUp and HidePopUp act on.
	/// </summary>
	private string mOverPopupName ;

	/// <summary>
	/// True while the alert is showing. It routes completeScaleUp, HidePopUp and completeScaleDown
	/// to the alert, while the named popups stay as they are.
	/// </summary>
	private bool mIsAlertPop ;

	/// <summary>
	/// Slide offsets chosen when a popup is shown. HidePopUp moves by half of them in the same
	/// direction, so the popup keeps travelling the way it came in.
	/// </summary>
	private float mMoveByHeight ;
	private float mMoveByWidth ;

	/// <summary>
	/// True from the start of a page transition until completeBlackLayerDisappear. While it is set,
	/// MoveToPage refuses new moves and lock _0 cannot be released.
	/// </summary>
	public bool mIsRun_Page_Animagin ;
	public bool mIsRun_Pop_Animagin ;




	public URLRequest mURLRequest ;
	/// <summary>
	/// Set when MoveToPage had to wait for a pre-post request, so that Recv_Success_Delegate
	/// repeats the move.
	/// </summary>
	private bool      mIsNextTryURL ;

	private bool mIsTouchPressed ;
	public Void_Delegate Delegate_QuestAttackButton_Up ;



	/// <summary>
	/// Looks the current page up with GMPage.Get(name, true) and returns it only when the result is
	/// a PageManager; otherwise it returns null.
	/// </summary>
	public PageManager NowPage
	{
		get{ if(GMPage.Get(mNowPageName, true) is PageManager){
				return GMPage.Get(mNowPageName, true) as PageManager;
			} else {
				return null;
			}
		}
	}

	public string NowPageName
	{
		get{		return mNowPageName; }
	}
	
	public string NowPopName
	{
		get{		return mNowPopupName; }
	}

	public bool IsBack {
		set { mIsBack = value; }
	}




	/// <summary>
	/// Seconds left before Update force-releases each lock. A negative value means no countdown is
	/// running.
	/// </summary>
	float mLockAll_0_runtime = -1f ;
	float mLockAll_runtime = -1f ;
	/// <summary>
	/// Transparent (alpha 0) sprites used as lock layers. They are static and looked up only while
	/// null, so later instances reuse them.
	/// </summary>
	public static tk2dSprite mLockAll_0 = null;
	public static tk2dSprite mLockAll = null;

	private static tk2dSprite mLockUnderPopup = null;	
	private static tk2dSprite mGamePlayViewWindow = null;
	private static FadeInOut mFadeInOutLayer = null ;
	/// <summary>
	/// The design space is 640x960, so x=320, y=480 is its center. Only z differs between these
	/// positions, which sets the depth order among lock, pages, bars and popups.
	/// </summary>
	private static readonly Vector3 mPosLockAll = new Vector3(320f, 480f, 5f) ;
	private static readonly Vector3 mPosGamePlayViewWindow = new Vector3(320f, 480f, 1000f) ;

	/// <summary>
	/// Parking spot outside the 640-wide design area. Hidden pages and popups are moved here before
	/// they are deactivated.
	/// </summary>
	public static readonly Vector3 mPosFar = new Vector3(2500f, 480f, 200f) ;
	/// <summary>
	/// Not readonly, because Awake replaces x and y with the screen offset on screens that are not
	/// 640x960.
	/// </summary>
	public static Vector3 mPosBar = new Vector3(0f, 0f, 900f) ;
	public static readonly Vector3 mPosPage = new Vector3(320f, 480f, 1200f) ;
	public static readonly Vector3 mPosPopUp = new Vector3(320f, 480f, 500f) ;
	public static readonly Vector3 mPosPopUpOver = new Vector3(320f, 480f, 400f) ;
	public static readonly Vector3 mPosPopUp2 = new Vector3(320f, 480f, 300f) ;
	/// <summary>
	/// The quit prompt is placed at this depth, and the update prompts are placed 20 units further,
	/// at z=24.
	/// </summary>
	public static readonly Vector3 mPosPopUp3 = new Vector3(320f, 480f, 4f) ;
	public static readonly Vector3 mPosPopUp0 = new Vector3(320f, 480f, 150f) ;




	/// <summary>
	/// Back history of page names, static so it outlives the instance. completeBlackLayerDisappear
	/// pushes onto it and MoveToBack pops from it.
	/// </summary>
	public static Stack mPageStack = new Stack();


	void Awake()
	{
		SharedManager = this;
		UnionSDKCallBackClz.GetInstance();

		// GetInt returns 0 for a missing key, so the first launch without the flag wipes every
		// saved preference. It then sets the flag, so the wipe happens only once.
		if (PlayerPrefs.GetInt("Is_Delete_PlayerPrefs_008") == 0)
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("Is_Delete_PlayerPrefs_008", 1);
		}
		
		Application.targetFrameRate = 40;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Input.multiTouchEnabled = false;


		Util.Log("WIDTH ==", Screen.width.ToString(), ",  HEIGHT == ", Screen.height.ToString()) ;

		// Scales the root per axis to fill the screen and shifts it so the 640x960 design stays
		// centered. For example, 320x480 gives sw=sh=0.5, ox=(1-0.5)*640/2=160 and oy=240.
		// PageManager receives the same scale and offset, and mPosBar takes the offset so the bars
		// line up.
		if( Screen.width != 640 || Screen.height != 960 ){
			float sw = Screen.width / 640f ;
			float sh = Screen.height / 960f ;

			float 	scale_w = sw ;

			float 	scale_h = sh ;

			float ox = ( 1f - scale_w) * 640f / 2f ;
			float oy = ( 1f - scale_h) * 960f / 2f ;

			this.transform.localScale = new Vector3(sw, sh, 1f) ;
			this.transform.position = new Vector3(ox, oy, 0f) ;

			mPosBar = new Vector3(ox, oy, mPosBar.z) ;

			PageManager.ScreenScale(sw, sh) ;
			PageManager.ScreenOffset(ox, oy) ;
		}

		// Requires a TutorialManager object in the scene. MoveToPage and ShowAlert use both of its
		// components.
		mTmanager = GameObject.Find("TutorialManager").GetComponent<TutorialManager>();
		mTPage = GameObject.Find("TutorialManager").GetComponent<TutorialPage>();
	}




	private TutorialPage mTPage;
	private TutorialManager mTmanager;
	

	// Use this for initialization
	void Start () 
	{	
		mBlackGuide.SetActiveRecursively(true);

		// The request component is added at runtime, and its callbacks are wired here before any
		// URL call can be made.
		gameObject.AddComponent("URLRequest");
		mURLRequest = GetComponent<URLRequest>() ;
		mURLRequest.GM_Recv_Success = Recv_Success_Delegate;
		mURLRequest.GM_Recv_Fail = Recv_Fail_Delegate;



		// Static references are looked up only while still null. The lock sprites start
		// transparent, and all except mLockAll_0 also start inactive.
		if( mGamePlayViewWindow == null ){
			mGamePlayViewWindow = GameObject.FindGameObjectWithTag("GamePlayViewWindow").GetComponent<tk2dSprite>();
			mFadeInOutLayer = mGamePlayViewWindow.GetComponent<FadeInOut>();
		}


		if( mLockAll_0 == null ){
			mLockAll_0 = Util.FindComponent<tk2dSprite>(gameObject, "99_LockAll_0") ;
			mLockAll_0.color = new Color(1f, 1f, 1f, 0f);
		}


		if( mLockAll == null ){
			mLockAll = GameObject.FindGameObjectWithTag("LockAll").GetComponent<tk2dSprite>();
			mLockAll.color = new Color(1f, 1f, 1f, 0f);
			
			mLockAll.gameObject.SetActiveRecursively( false );
		}
		
		
		if( mLockUnderPopup == null ){
			mLockUnderPopup = GameObject.FindGameObjectWithTag("LockUnderPopup").GetComponent<tk2dSprite>();
			mLockUnderPopup.color = new Color(1f, 1f, 1f, 0f);
			
			mLockUnderPopup.gameObject.SetActiveRecursively( false );
		}





		// A non-empty start page set on the component replaces the default. The first page gets
		// the bar checks and the full appear sequence without a fade.
		if( !string.IsNullOrEmpty(mStartPage) ){
			mNowPageName = mStartPage ;
		}


		PageManager pm = GMPage.Get(mNowPageName);
		if( pm != null ){
			CheckShowOrHideBar(mNowPageName, PageName.PageTopHeroProperityInfo) ;
			CheckShowOrHideBar(mNowPageName, PageName.PageDisplayHeroState) ;
			CheckShowOrHideBar(mNowPageName, PageName.PageBottomHeroMenu) ;

			pm.gameObject.SetActiveRecursively( true ) ;
			pm.transform.position = mPosPage ;
			pm.willAppear() ;
			pm.appear() ;
			pm.CheckTutorial();
		}
	}
	


	
	/// <summary>
	/// Activating moves the sprite over the screen and starts a 2.5 s countdown in Update.
	/// Deactivating stops the countdown and parks the sprite at mPosFar.
	/// </summary>
	public bool isLockAllButtons {
		get{
			return mLockAll.gameObject.active ; 
		}

		set{
			if( value ){
				mLockAll.gameObject.SetActiveRecursively( true );
				mLockAll.transform.position = mPosLockAll ;
				
				mLockAll_runtime = 2.5f;
			}else {
				mLockAll_runtime = -1f ;
				
				mLockAll.transform.position = mPosFar ;
				mLockAll.gameObject.SetActiveRecursively( false );
			}
		}
	}


	/// <summary>
	/// Works like isLockAllButtons, but a release is ignored while a page or popup animation or a
	/// URL request is running. Update retries the release every 0.5 s and again on timeout.
	/// </summary>
	public bool isLockAllButtons_0 {
		get{ 
			return mLockAll_0.gameObject.active ; 
		}

		set{
			if( value ){
				mLockAll_0.gameObject.SetActiveRecursively( true );
				mLockAll_0.transform.position = mPosLockAll ;

				mLockAll_0_runtime = 2.5f;
			}else {
				// page_animation or pop_animation , url_request 가 실행될 때는 무조건 lock_all_0 창을 닫으면 안됩니다.
				if( !mIsRun_Page_Animagin && !mIsRun_Pop_Animagin && !mURLRequest.IsRunning ){ 
					mLockAll_0_runtime = -1f ;
					
					mLockAll_0.transform.position = mPosFar ;
					mLockAll_0.gameObject.SetActiveRecursively( false ) ;
				}
			}
		}
	}


	/// <summary>
	/// Returns without moving on an empty name, the current page, a transition already running, a
	/// missing page, a failed tutorial check, or a pre-post that is still connecting. Early returns
	/// after lock _0 is set leave it set, and Update's periodic release clears it once nothing is
	/// running.
	/// </summary>
	public void MoveToPage(string nextPageName, float duration = 0.25f)
	{	
		mDurationPageAni = duration ;

		if( string.IsNullOrEmpty(nextPageName) ){
			Util.Log("[ GM ] MoveToPage() error() : NextPageName == NULL ");
			return ;
		}

		if( !string.IsNullOrEmpty(mNowPageName) && nextPageName.Equals(mNowPageName) ){
			Util.Log("[ GM ] MoveToPage() error() : mNowPageName : ", mNowPageName, " == nextPage : ", nextPageName);
			return ;
		}

		if( mIsRun_Page_Animagin ){
			Util.Log("[ GM ] MoveToPage() running !! : mNowPageName : ", mNowPageName);
			return ;
		}




		isLockAllButtons_0 = true;

		PageManager pm_next = GMPage.Get(nextPageName);
		PageManager pm_prev = GMPage.Get(mNowPageName);
		if( pm_prev == null ||  pm_next == null ){
			Util.Log("[ GM ] MoveToPage() error() : now_page (", mNowPageName, ")   next_page (", nextPageName, ") == ");
			return ;
		}

		// During the tutorial, TutorialPage decides whether the move may proceed. A false result
		// shows the default alert and cancels the move.
		if(!mTmanager.mIsTutorialEnd)
		{			
			bool isAliveNetWork = mTPage.CheckMovePage(nextPageName);

			if(isAliveNetWork == false)
			{
				ShowAlert(null, null);
				return;
			}
		}

		// Stored before the pre-post, so Recv_Success_Delegate knows which page to retry.
		mNextPageName = nextPageName ;
		// TryPage enable시 현재 페이지정보와 타겟이되는 페이지정보가 다를때 처리하기위해 추가
		
		if(StatusData.isTryPost(mNextPageName) && pm_next.isPost) {
			// A request already in flight blocks the move outright. Otherwise Post_Before_Appear
			// may start one; if it does, the move is parked with mIsNextTryURL and repeated after
			// the reply.
			if( mURLRequest.isConnecting ) {
				return ;
			}
			
			pm_next.Post_Before_Appear();

			if( mURLRequest.isConnecting ){
				mIsNextTryURL = true;
				return ;
			}
		}



		//~ # 시간 재설정
		if(URLRequest.SharedRequest.AlarmRequestTime > -2f) {
			// Pulls AlarmRequestTime back by 2, but only while it is above -2. For example, 1
			// becomes -1, then -3, after which it is no longer reduced.
			URLRequest.SharedRequest.AlarmRequestTime -= 2f;
		}
		//~ # 시간 재설정
		
		mIsRun_Page_Animagin = true ;

		// The game-play view window covers the swap. It is placed at the lock depth when either
		// page blocks the whole screen, and at z=1000 otherwise.
		mGamePlayViewWindow.gameObject.SetActiveRecursively( true ) ;
		if( GMPage.IsBlockAllScreen(pm_prev) || GMPage.IsBlockAllScreen(pm_next) ){
			mGamePlayViewWindow.transform.position = mPosLockAll ;
		}else {
			mGamePlayViewWindow.transform.position = mPosGamePlayViewWindow ;
		}







		// Each fade half takes half the duration; for example, 0.25 s gives a fadeTime of 0.125.
		// The fade starts 0.1 s later through Invoke, which the CancelInvoke in delegate_cancel
		// also cancels.
		mFadeInOutLayer.fadeTime = mDurationPageAni / 2f ;

		Invoke("StartFadeInOut", 0.1f );
	}
	
	public void StartFadeInOut(){
		mFadeInOutLayer.StartFadeInOut();
	}
	
	
	/// <summary>
	/// Army and Draft have fixed back targets. Other pages try BackPageName, then
	/// Delegate_BackButton, then the stack, and finally fall back to the hero lobby.
	/// </summary>
	public void MoveToBack()
	{
		switch( mNowPageName ){
		case PageName.PageArmy :
			MoveToPage(PageName.PageCity, mDurationPageAni);
			break;
		case PageName.PageDraft :
			MoveToPage(PageName.PageArmy, mDurationPageAni);
			break;
		default :
			if(BackPageName != null){
				mIsBack = true ;
				MoveToPage(BackPageName, mDurationPageAni);
				BackPageName = null ;
				return ;
			}
			if(Delegate_BackButton != null){
				Delegate_BackButton() ;
				Delegate_BackButton = null ;
				return ;
			}
			// Pops entries until one differs from the current page; entries equal to the current
			// page are discarded. A null or empty entry ends the search.
			if(mPageStack.Count > 0){
				while(mPageStack.Count > 0){
					string back = (string)mPageStack.Pop();
					
					if(!string.IsNullOrEmpty(back)){
						if(!mNowPageName.Equals(back)){
							mIsBack = true ;
							MoveToPage(back, mDurationPageAni);
							return ;
						}
					}else{
						break;
					}
				}
			}
			MoveToPage(PageName.PageHeroLobby, mDurationPageAni);
			
			break;
		}
	}
	
	
	/// <summary>
	/// First half of the swap: parks and deactivates the current page, then activates the next one
	/// and shows or hides the three bars for it. completeBlackLayerDisappear must follow, since
	/// only it makes mNextPageName current.
	/// </summary>
	public void completeBlackLayerAppear()
	{
		PageManager now_page = GMPage.Get(mNowPageName);
		if( now_page != null ){
			now_page.transform.position = mPosFar ;
			now_page.disappear() ;
			now_page.IsRun = false ;
			now_page.gameObject.SetActiveRecursively( false );

			EventManager.UnloadUnuserdResource() ;
		}
		
		
		
		PageManager next_page = GMPage.Get(mNextPageName);
		if( next_page != null ){
			next_page.gameObject.SetActiveRecursively( true );
			next_page.transform.position = mPosPage ;
			next_page.willAppear() ;
			
			CheckShowOrHideBar(mNextPageName, PageName.PageTopHeroProperityInfo);
			CheckShowOrHideBar(mNextPageName, PageName.PageDisplayHeroState) ;
			CheckShowOrHideBar(mNextPageName, PageName.PageBottomHeroMenu);


			// Passes the next page's deco flag to the hero-state bar, but only if the bar already
			// exists.
			PageDisplayHeroState pds = GMPage.Get(PageName.PageDisplayHeroState, false) as PageDisplayHeroState ;
			if( pds != null ){
				( GMPage.Get(PageName.PageDisplayHeroState) as PageDisplayHeroState ).IsHideDeco = next_page.isHide_HeroState_Deco ;
			}
		}
	}
	
	
	// blacklayer disappear complete
	public void completeBlackLayerDisappear()
	{		
		if( mIsBack ){
			mIsBack = false ;
			mPrePageName = string.Empty ;
		}else {
			// Example: moving from Lobby to Shop pushes Lobby and remembers it in mPrePageName. A
			// back move from Shop pushes nothing and clears mPrePageName.
			if( !mPrePageName.Equals(mNowPageName) && GMPage.IsPushPrePage(mNowPageName) ){
				mPageStack.Push( mNowPageName ) ;

				mPrePageName = mNowPageName ;
			}
		}
		
		
		
		mNowPageName = mNextPageName ;
		mNextPageName = null ;
		
		
		PageManager now_page = GMPage.Get(mNowPageName);
		if( now_page != null ){
			now_page.appear() ;
			now_page.CheckTutorial();

			now_page.IsRun = true ;
		}
		
		
		mGamePlayViewWindow.transform.position = mPosFar ;
		mGamePlayViewWindow.gameObject.SetActiveRecursively( false ) ;
		
		mIsRun_Page_Animagin = false ;
		isLockAllButtons_0 = false ;
	}
	
	
	
	/// <summary>
	/// Decides from the flags of the page being shown whether the bar page targetPageName should be
	/// visible. Unknown targets default to shown.
	/// </summary>
	private void CheckShowOrHideBar(string nextPageName, string targetPageName){
		PageManager pm = GMPage.Get(nextPageName);
		
		bool isShow = true;
		if(targetPageName.Equals(PageName.PageTopHeroProperityInfo)){
			isShow = pm.isShow_TopHeroProperity;
		}else if(targetPageName.Equals(PageName.PageDisplayHeroState)){
			isShow = pm.isShow_HeroState;
		}else if(targetPageName.Equals(PageName.PageBottomHeroMenu)){
			isShow = pm.isShow_BottomMenu;
		}
		
		if( isShow ){
			PageManager pm_target = GMPage.Get(targetPageName);
			
			pm_target.transform.position = mPosBar ; 							// PageName.PageDisplayHeroState 는 pause 된다. 그래서 invalidate() 도 실행 되지 않는다. 
																				// 최초 한번만 무조건 직접 강제로 invalidate() 를 실행.
			
			bool isInvalidate = true ;
			if( StatusData.select_int(targetPageName) == 0 ){
				StatusData.update(targetPageName, "1");
				
				isInvalidate = false ;
			}
			
			// The full appear sequence runs when the bar is inactive, or on its first display ever
			// (status 0, now saved as 1). An already visible bar is not re-initialised on every
			// page change.
			if( !pm_target.gameObject.active || !isInvalidate ){
				pm_target.gameObject.SetActiveRecursively( true );
				
				pm_target.willAppear() ;
				pm_target.appear() ;
				pm_target.updatePage() ;
			}
		}else {
			// Hiding uses the two-argument lookup and checks for null, so an absent bar is
			// skipped.
			PageManager pm_target = GMPage.Get(targetPageName, false);
			
			if( pm_target != null ){
				if( pm_target.gameObject.active ){
					
					pm_target.transform.position = mPosFar ;
					
					pm_target.disappear() ;
					pm_target.gameObject.SetActiveRecursively( false ) ;
				}
			}
		}
	}
	
	
	
	
	/// <summary>
	/// Returns false when the quit prompt is up, the name is empty or already the primary popup, or
	/// GMPop has no such popup. A request for the alert is redirected to ShowAlert.
	/// </summary>
	public bool ShowPopUp(string popName, bool isOverPop = false, string anikind = null)
	{
		if( mIsPopQuitApplication == true ){
			return false;
		}

		if( string.IsNullOrEmpty(popName) || 
		    (!string.IsNullOrEmpty(mNowPopupName) && popName.Equals(mNowPopupName)) ){
			return false ;
		}

		if( popName.Equals(PopName.PopAlert) == true ){
			ShowAlert();
			return true ;
		}
		
		// AlertPop 이 뜬 상태에서 다른 팝업으로 호출될 떄 이전 Alert 창 제거.
		if( mIsAlertPop == true ){
			// HidePopUp still takes its alert branch here, which is a 0.02 s scale-down ending in
			// completeScaleDown.
			HidePopUp( false );
		}
		
		PopManager pm = GMPop.Get(popName);
		if( pm != null ){
			isLockAllButtons_0 = true ;
			
			PopManager pm_prev = GMPop.Get(mNowPopupName);
			// An over popup needs an existing primary. It replaces any previous over popup and
			// leaves the primary in place; without a primary, the call is treated as a normal
			// popup.
			if( isOverPop == true && pm_prev != null ){ // += Popup
				if( mOverPopupName != null ){
					PopManager pm_over = GMPop.Get(mOverPopupName);
					if( pm_over != null ){
						pm_over.transform.position = mPosFar ;

						pm_over.willDisappear() ;
						pm_over.disappear() ;
						pm_over.gameObject.SetActiveRecursively(false) ;
					}
				}

				mOverPopupName = popName ;
			}else { 							// = Popup
				isOverPop = false ;
				mOverPopupName = null ;

				// A normal popup replaces the primary. When no primary was open, the page is told
				// through PopUp_willAppear. The new popup's NowPage is the current page.
				PageManager prev_page = GMPage.Get(mNowPageName);
				if( pm_prev != null ){
					pm_prev.transform.position = mPosFar ;

					pm_prev.willDisappear() ;
					pm_prev.disappear();
					pm_prev.gameObject.SetActiveRecursively( false );
					
					pm_prev.NowPage = null ;
					
					mPrePopupName = mNowPopupName ;
				}else {
					mPrePopupName = null ;
					
					prev_page.PopUp_willAppear();
				}
				
				pm.NowPage = prev_page ;
				
				mNowPopupName = popName ;
			}
			
			
			pm.gameObject.SetActiveRecursively(true);
			pm.willAppear();
			
			
			if( anikind == null ){
				// Random slide: dir is -1 or 1 from the parity of a 0-99 roll, then either a
				// vertical or a horizontal offset is picked. The popup starts offset the opposite
				// way and MoveBy brings it back to its base. For example, dir=-1 on the width path
				// gives mMoveByWidth=-WIDTH(20), a start x of 320+WIDTH(20) and an end x of 320.
				int dir = ( Mathf.FloorToInt(UnityEngine.Random.value * 100f) % 2 == 0 ) ? -1 : 1 ;
				
				mMoveByHeight = 0f ;
				mMoveByWidth = 0f ;
				
				if( Util.RandBool() ){
					mMoveByHeight = PageManager.HEIGHT(25f) * dir ;
				}else {
					mMoveByWidth = PageManager.WIDTH(20f) * dir ;
				}
				
				
				if( isOverPop == true ){
					pm.transform.position = new Vector3(mPosPopUpOver.x + mMoveByWidth * -1f, mPosPopUpOver.y + mMoveByHeight * -1f, mPosPopUpOver.z);
				}else {
					pm.transform.position = new Vector3(mPosPopUp.x + mMoveByWidth * -1f, mPosPopUp.y + mMoveByHeight * -1f, mPosPopUp.z);
				}
				
				
				iTween.MoveBy(pm.gameObject, iTween.Hash("x", mMoveByWidth, 
				                                         "y", mMoveByHeight, 
				                                         "time", 0.3, 
				                                         "easetype", "easeOutCubic", 
				                                         "oncomplete", "completeScaleUp",
				                                         "oncompletetarget", this.gameObject));
				
				// Only this path marks the popup animation as running; completeScaleUp clears the
				// flag.
				mIsRun_Pop_Animagin = true ;
			}else if( anikind.Equals("NumberKeyPad") ){
				// Keypad style: starts |HEIGHT(-350)| below the base position and slides up into
				// place.
				mMoveByHeight = PageManager.HEIGHT(-350f) ;

				pm.transform.position = new Vector3(mPosPopUp.x, mPosPopUp.y - Mathf.Abs(mMoveByHeight), mPosPopUp.z);
				
				iTween.MoveBy(pm.gameObject, iTween.Hash(	"y", Mathf.Abs(mMoveByHeight), 
				                                         	"time", 0.3, 
				                                         	"easetype", "easeOutCubic", 
				                                         	"oncomplete", "completeScaleUp",
				                                         	"oncompletetarget", this.gameObject));
			}else if( anikind.Equals("none") ){
				// No tween: the popup is placed directly and finished in the same call.
				pm.transform.position = mPosPopUp ;
				
				completeScaleUp();
			}
			
			return true ;
		}
		
		return false ;
	}


	/// <summary>
	/// Replays the show slide with the stored offsets, preferring the primary popup over the over
	/// popup.
	/// </summary>
	void ScheduleShowPop()
	{
		PopManager pm = null ;
		if( mNowPopupName != null ){
			pm = GMPop.Get(mNowPopupName);
		}else if( mOverPopupName != null ){
			pm = GMPop.Get(mOverPopupName);
		}
		
		if( pm != null ){
			iTween.MoveBy(pm.gameObject, iTween.Hash("x", mMoveByWidth, 
			                                         "y", mMoveByHeight, 
			                                         "time", 0.3, 
			                                         "easetype", "easeOutCubic", 
			                                         "oncomplete", "completeScaleUp",
			                                         "oncompletetarget", this.gameObject));
		}
	}
	
	
	
	// 경고창
	public void ShowAlert(string content = null, string aniName = null)
	{
		// The alert is layered on top without changing the popup names. Its content is replaced
		// only when non-empty, so a call without content keeps the previous text.
		PopAlert pm = GMPop.Get(PopName.PopAlert) as PopAlert ;
		
		if( !string.IsNullOrEmpty(content) ){
			pm.content = content ;
		}

		mIsAlertPop = true ;

		// This literal is the same one URL passes when there is no network. It switches the
		// tutorial and the alert into their network-error handling.
		if( content != null && content.Equals("网络不给力") ) {
			mTmanager.NetWorkErrTutorial(true);
			pm.mIsNetWorkErr = true;
		
		}
		
		pm.NowPage = GMPage.Get(mNowPageName);
		
		pm.gameObject.SetActiveRecursively(true);
		// Placed at z=300, between the over-popup depth of 400 and mPosPopUp0 at 150.
		pm.transform.position = mPosPopUp2 ;
		pm.willAppear() ;
		
		
		// Starts at scale 0.8 and grows to 1 in 0.15 s. With aniName set, it skips the growth and
		// only waits 0.05 s through ValueTo before completeScaleUp, so the scale stays 0.8 until
		// completeScaleDown resets it.
		pm.transform.localScale = new Vector3(0.8f, 0.8f, 1f) ;
		if(aniName == null) {
			iTween.ScaleTo(pm.gameObject, iTween.Hash("x", 1, 
			                                          "y", 1, 
			                                          "time", 0.15, 
			                                          "easetype", "easeOutCubic", 
			                                          "oncomplete", "completeScaleUp",
			                                          "oncompletetarget", this.gameObject));
		}else {
			iTween.ValueTo(this.gameObject, iTween.Hash ("from", 1.0f, 
			                                             "to",   2.0f, 
			                                             "time", 0.05, 
			                                             "onupdate", "onupdate_wait",
			                                             "oncomplete", "completeScaleUp")) ;
		}
	}
	
	
	/// <summary>
	/// Empty onupdate target, so the ValueTo in ShowAlert acts as a plain timer.
	/// </summary>
	void onupdate_wait(float f){
	}
	
	
	
	/// <summary>
	/// Refreshes the bars the current page shows, then reruns the page's appear sequence and
	/// tutorial check.
	/// </summary>
	public void updateNowPage()
	{
		PageManager pm = GMPage.Get(mNowPageName);
		
		if( pm.isShow_TopHeroProperity ){
			PageTopHeroProperityInfo ptp = GMPage.Get(PageName.PageTopHeroProperityInfo) as PageTopHeroProperityInfo;
			ptp.updatePage();
		}
		
		if( pm.isShow_HeroState ){
			PageManager ui = GMPage.Get(PageName.PageDisplayHeroState) as PageDisplayHeroState ;
			ui.updatePage();
		}
		
		if( pm.isShow_BottomMenu ){
			PageManager ui = GMPage.Get(PageName.PageBottomHeroMenu) as PageManager ;
			ui.updatePage();
		}
		
		
		pm.willAppear();
		pm.appear();
		pm.updatePage();

		pm.CheckTutorial();
	}
	




	

	/// <summary>
	/// Finishes a show tween by calling appear on the alert, the over popup or the primary popup,
	/// in that priority. Only the primary case also tells the page PopUp_appear. The alert path
	/// leaves mIsRun_Pop_Animagin alone, since ShowAlert never sets it.
	/// </summary>
	void completeScaleUp(){
		PopManager pm = null ;
		
		if( mIsAlertPop == true ){
			pm = GMPop.Get(PopName.PopAlert) ;
			
			pm.appear();
		}else {
			if( mOverPopupName != null ){
				pm = GMPop.Get(mOverPopupName);
				
				pm.appear() ;
			}else {
				pm = GMPop.Get(mNowPopupName) ;
				
				pm.appear();
				
				GMPage.Get(mNowPageName).PopUp_appear();
			}
			
			mIsRun_Pop_Animagin = false ;
		}
		
		
		pm.CheckTutorial();
		
		isLockAllButtons_0 = false ;
	}




	/// <summary>
	/// Name passed to the latest HidePopUp call, or null when none was given.
	/// </summary>
	public string mNowHidePopName ;
	/// <summary>
	/// Chooses the alert, the over popup or the primary popup, in that priority. With _hidePopName
	/// set, nothing is hidden unless it equals the primary popup name. The alert shrinks to 0.9 in
	/// 0.02 s; other popups slide on by half the show offset in 0.15 s when isAction is set, and
	/// otherwise finish at once.
	/// </summary>
	public void HidePopUp(bool isAction = true, string _hidePopName = null)
	{
		mNowHidePopName = _hidePopName ;

		PopManager pm = null ;
		
		if( mIsAlertPop == true ){
			pm = GMPop.Get(PopName.PopAlert) ;
		}else {
			if( mOverPopupName != null ){
				pm = GMPop.Get(mOverPopupName) ;
			}else {
				pm = GMPop.Get(mNowPopupName) ;
			}
			
			mIsRun_Pop_Animagin = true ;
		}
		
		
		if(pm != null){
			if( mNowHidePopName != null && !mNowHidePopName.Equals(mNowPopupName) ){
				return ;
			}

			isLockAllButtons_0 = true ;
			
			
			pm.willDisappear() ;
			
			if( mIsAlertPop ){
				iTween.ScaleTo(pm.gameObject, iTween.Hash("x", 0.9, 
				                                          "y", 0.9, 
				                                          "time", 0.02, 
				                                          "easetype", "easeInCirc", 
				                                          "oncomplete", "completeScaleDown",
				                                          "oncompletetarget", this.gameObject));
			}else if( isAction ){
				iTween.MoveBy(pm.gameObject, iTween.Hash("x", mMoveByWidth * 0.5f, 
				                                         "y", mMoveByHeight * 0.5f, 
				                                         "time", 0.15, 
				                                         "easetype", "easeInCubic", 
				                                         "oncomplete", "completeScaleDown",
				                                         "oncompletetarget", this.gameObject));
			}else {
				completeScaleDown();
			}
		}
	}




	// 잠깐 Popup(네크워크를 막고 있는 Animation이 있는 Popup) 을 띄우기 위함. 
	// PopFlush 설정을 쓸수가 없어서 별도의 기능을 만듬.
	public void FlushPopUp()
	{
		PopManager pm = null ;
		if( mIsAlertPop == true ){
			pm = GMPop.Get(PopName.PopAlert) ;
			pm.transform.position = mPosFar ;

			pm.disappear() ;
			pm.gameObject.SetActiveRecursively( false );		
			mIsAlertPop = false ;
		}

		if( !string.IsNullOrEmpty(mOverPopupName) ){
			pm = GMPop.Get(mOverPopupName) ;
			pm.transform.position = mPosFar ;

			pm.disappear() ;
			pm.gameObject.SetActiveRecursively( false );

			mOverPopupName = null ;
		}
		
		if( mNowPopupName != null ){
			pm = GMPop.Get(mNowPopupName) ;
			pm.transform.position = mPosFar ;

			pm.disappear() ;
			pm.gameObject.SetActiveRecursively( false );
			mNowPopupName = null ;
			mPrePopupName = null ;
		}
		
		mIsRun_Page_Animagin = false ;
		mIsRun_Pop_Animagin = false ;
		mURLRequest.IsRunning = false ;
		
		isLockAllButtons = false ;
	}



	/// <summary>
	/// Finishes a hide: parks the chosen popup, resets its scale (the alert may be at 0.9) and
	/// deactivates it. Closing the alert notifies an open primary popup through PopUp_disappear and
	/// keeps that popup open; closing the primary clears the popup names.
	/// </summary>
	void completeScaleDown(){
		PopManager pm = null ;

		if( mIsAlertPop == true ){
			pm = GMPop.Get(PopName.PopAlert) ;
		}else if( mOverPopupName != null ){
			pm = GMPop.Get(mOverPopupName);
		}else {
			pm = GMPop.Get(mNowPopupName) ;
		}
		
		if( pm != null ){
			pm.transform.position = mPosFar ;
			pm.transform.localScale = new Vector3(1f, 1f, 1f) ;
			
			pm.disappear() ;
			
			pm.gameObject.SetActiveRecursively( false );
			
			
			if( mIsAlertPop == true ){
				if( mNowPopupName != null ){
					GMPop.Get( mNowPopupName ).PopUp_disappear();
				}
				
				mIsAlertPop = false ;
			}else {
				if( mOverPopupName == null ){
					mNowPopupName = null ;
					mPrePopupName = null ;
				}
			}

			if( mOverPopupName == null ){
				GMPage.Get( mNowPageName ).PopUp_disappear();
			}else {
				mOverPopupName = null ;
			}
			
			if( mIsAlertPop == false ){
				mIsRun_Pop_Animagin = false ;
			}
		}
		
		isLockAllButtons_0 = false ;
	}
	
	
	
	
	
	
	/// <summary>
	/// Overload without a script file name.
	/// </summary>
	public bool URL(WWWForm post){
		return URL(post, null) ;
	}
	/// <summary>
	/// Fails with the network alert when the device reports no reachability, and sends only if no
	/// connection or alarm request is active. A null POST result releases lock _0. On success the
	/// current page gets Start_URL and IsRunning is set, which holds lock _0 until the reply.
	/// </summary>
	public bool URL(WWWForm post, string phpFileName){
		if( Application.internetReachability == NetworkReachability.NotReachable ){
			ShowAlert("网络不给力");

			return false ;
		}

		
		if( mURLRequest && !mURLRequest.isConnecting && !mURLRequest.IsAlarm ){
			if( mURLRequest.POST(post, phpFileName) == null ){
				isLockAllButtons_0 = false ;
				
				return false ;
			}
			GMPage.Get(mNowPageName).Start_URL();
			
			mURLRequest.IsRunning = true ;
			
			
			return true ;
		}
		
		return false ;
	}
	
	
	
	
	/// <summary>
	/// An "err" entry in HeroData marks a server error. The page and the primary popup get
	/// err_Recv_Data, the entry is deleted so the next reply is not misread, and its text is shown
	/// as an alert.
	/// </summary>
	bool IsError()
	{
		string errstr = HeroData.select("err", false);

		if( !string.IsNullOrEmpty(errstr) ){
			PageManager pm = GMPage.Get(mNowPageName);
			if( pm != null ){
				pm.err_Recv_Data();
			}
			
			if( mNowPopupName != null ){
				PopManager pop = GMPop.Get(mNowPopupName);
				pop.err_Recv_Data();
			}
			
			HeroData.delete("err", false);
			
			ShowAlert(errstr);
			
			mURLRequest.IsRunning = false ;
			
			return true ;
		}
		
		return false ;
	}
	




	/// <summary>
	/// Any value other than NOT_DIFF_TABLE opens the update popup. Confirming it goes through
	/// delegate_update_ok, which flushes the popups and moves to the loading page.
	/// </summary>
	bool IsDiffTable(){
		if( HeroData.select_int("isDiffTable", false) != (int)PHP_DIFF_TABLE.NOT_DIFF_TABLE ){
			HeroData.delete("isDiffTable", false);
			
			PopUpdate pm_update = GMPop.Get(PopName.PopUpdate) as PopUpdate;
			pm_update.confirm_delegate = delegate_update_ok;

			pm_update.transform.position = new Vector3(mPosPopUp3.x, mPosPopUp3.y, mPosPopUp3.z + 20f);
			pm_update.gameObject.SetActiveRecursively( true );

			mURLRequest.IsRunning = false ;
			isLockAllButtons_0 = false ;
			return true ;
		}
		
		return false ;
	}
	
	//errflag 키에 받은 값으로 클라이언트 버젼 체크.
	public bool IsDiffClient(bool isCheckKey = true)
	{
		// With isCheckKey false the popup is shown unconditionally; otherwise it is shown only
		// when errflag equals CLIENT_UPDATE. The errflag entry is deleted whenever the popup is
		// shown.
		if( (isCheckKey && HeroData.select_int("errflag", false) == (int)PHP_UPDATE_STATUS.CLIENT_UPDATE) ||
		   (!isCheckKey) ){
			HeroData.delete("errflag", false);

			PopUpdateClient pm_update = GMPop.Get(PopName.PopUpdateClient) as PopUpdateClient;
			pm_update.confirm_delegate = delegate_update_client_ok;

			pm_update.transform.position = new Vector3(mPosPopUp3.x, mPosPopUp3.y, mPosPopUp3.z + 20f);
			pm_update.gameObject.SetActiveRecursively( true );
			
			isLockAllButtons_0 = false ;
			return true ;
		}
		
		return false ;
	}




	/// <summary>
	/// Order matters: the error, table and client checks each stop processing, so pages never see
	/// data from a failed or outdated reply. After that the bars refresh, a parked page move is
	/// retried, and finally the primary popup and the current page get the data, through the _2
	/// handlers when the request was an alarm.
	/// </summary>
	private void Recv_Success_Delegate(object sender)
	{
		mURLRequest.IsRunning = false ;




		if( IsError() ){
			return ;
		}



		if( IsDiffTable() ){
			return ;
		}
		
		if( IsDiffClient() ){
			return ;
		}







		PageManager pm = GMPage.Get(mNowPageName);
		
		if( pm.isShow_TopHeroProperity ){
			PageTopHeroProperityInfo ptp = GMPage.Get(PageName.PageTopHeroProperityInfo) as PageTopHeroProperityInfo;
			ptp.updatePage();
		}else {
			// When the top bar is hidden, its properties are still recalculated if the instance
			// exists.
			PageTopHeroProperityInfo ptp = GMPage.Get(PageName.PageTopHeroProperityInfo, false) as PageTopHeroProperityInfo;

			if( ptp != null )
				ptp.CalculateMyProperity() ;
		}
		
		if( pm.isShow_HeroState ){
			PageManager ui = GMPage.Get(PageName.PageDisplayHeroState) as PageDisplayHeroState ;
			ui.updatePage();
		}
		
		if( pm.isShow_BottomMenu ){
			PageManager ui = GMPage.Get(PageName.PageBottomHeroMenu) as PageManager ;
			ui.updatePage();
		}
		// The move parked by MoveToPage resumes here. The page's try-post status is updated first,
		// then MoveToPage runs with the stored duration, and the popup and page handlers are
		// skipped for this reply.
		if( mIsNextTryURL == true ){
			mIsNextTryURL = false ;
			
			StatusData.IsTryPostFalse(mNextPageName);
			
			MoveToPage( mNextPageName, mDurationPageAni );
			
			mURLRequest.IsRunning = false ;
			
			return ;
		}
		
		
		if( !string.IsNullOrEmpty( mNowPopupName ) ){
			PopManager pop = GMPop.Get(mNowPopupName);
			if(pop != null ){
				if(mURLRequest.IsAlarm){
					pop.success_Recv_Data_2();
				}else {
					pop.success_Recv_Data();
				}
			}
		}
		
		if(pm != null) {
			if(mURLRequest.IsAlarm){
				pm.success_Recv_Data_2();
			}else {
				pm.success_Recv_Data();
			}
		}
		
		isLockAllButtons_0 = false ;
	}




	/// <summary>
	/// Resets every in-progress flag and drops the pending page, which abandons a parked move. It
	/// then releases lock _0 and runs completeScaleDown when a primary popup exists.
	/// </summary>
	void Recv_Fail_Delegate(object sender)
	{	
		mURLRequest.IsRunning = false ;
		

		mIsNextTryURL = false ;
		mIsRun_Page_Animagin = false ;
		mIsRun_Pop_Animagin = false ;
		mURLRequest.IsRunning = false ;

		mNextPageName = string.Empty ;

		isLockAllButtons_0 = false ;
		
		if( !string.IsNullOrEmpty( mNowPopupName ) ){
			PopManager pop = GMPop.Get(mNowPopupName);
			if(pop != null ){
				completeScaleDown();
			}
		}
	}


	float mTouchPressed_ElapsedTime = 0f ;
	/// <summary>
	/// Time accumulates only while Update tracks a press, which happens only when
	/// Delegate_QuestAttackButton_Up is set. Because the counter resets on success, an over_time of
	/// 0.5 returns true once per 0.5 s of holding.
	/// </summary>
	public bool TouchPressed_Duration(float over_time){
		if( mTouchPressed_ElapsedTime >= over_time ){
			mTouchPressed_ElapsedTime = 0f ;

			return true ;
		}

		return false ;
	}
	float mCheckElapsedTime = 0f ;
	bool mIsPopQuitApplication = false ;
	void Update()
	{			
		float dt = Time.deltaTime;
		
		// On timeout the lock is released and stale animation flags are cleared. If a request is
		// still running, the countdown restarts at 2.5 s instead.
		if( mLockAll_0_runtime >= 0f ){
			mLockAll_0_runtime -= dt ;
			
			if( mLockAll_0_runtime < 0f ){
				if( !mURLRequest.IsRunning ){
					mIsRun_Pop_Animagin = false ;
					mIsRun_Page_Animagin = false ;
					
					isLockAllButtons_0 = false ;
				}else {
					mLockAll_0_runtime = 2.5f ;
				}
			}
		}



		if( mLockAll_runtime >= 0f ){
			mLockAll_runtime -= dt ;

			if( mLockAll_runtime < 0f ){
				if( !mURLRequest.IsRunning ){
					mIsRun_Pop_Animagin = false ;
					mIsRun_Page_Animagin = false ;
					
					isLockAllButtons = false ;
				}else {
					mLockAll_runtime = 2.5f ;
				}
			}
		}

		if(StatusData.IS_LOGING == false) {
			PageTimeCheck.ScreenLock (dt);
		}
		
		// A release of lock _0 is attempted every 0.5 s. The setter ignores it while anything is
		// running, so the lock drops within about half a second after the last animation or
		// request ends.
		mCheckElapsedTime += dt ;
		
		if( mCheckElapsedTime > 0.5f ){
			mCheckElapsedTime = 0f ;
			
			isLockAllButtons_0 = false ;
		}
		


		{
			// Tracks one press: button down starts it, and release fires the callback and resets
			// the hold time used by TouchPressed_Duration.
			if( Delegate_QuestAttackButton_Up != null ){
				if( mIsTouchPressed == true ){
					mTouchPressed_ElapsedTime += dt ;
					if( Input.GetMouseButtonUp(0) ){
						mIsTouchPressed = false ;
						mTouchPressed_ElapsedTime = 0f ;

						Delegate_QuestAttackButton_Up() ;
					}
				}else {
					if( Input.GetMouseButtonDown(0) ){
						mIsTouchPressed = true ;
					}
				}
			}
		}

		
		
		
		// GetKey is true on every frame the key is held, so mIsPopQuitApplication keeps the quit
		// prompt from being rebuilt each frame; it also blocks ShowPopUp until delegate_cancel
		// clears it. The loading page ignores the key.
		if( Application.platform == RuntimePlatform.Android ){
			if( Input.GetKey(KeyCode.Escape) ){
				if(mNowPageName.Equals(PageName.PageLoading)) {
					return;
				}
				
				if( mIsPopQuitApplication == true ){
					return ;
				}
				
				PopQuit pm = GMPop.Get(PopName.PopQuit) as PopQuit ;
				if( pm == null ){
					return;
				}
				
				pm.content = "结束游戏?" ;
				pm.cancel_delegate = delegate_cancel;
				pm.confirm_delegate=delegate_quit;

				pm.gameObject.SetActiveRecursively(true);
				pm.transform.position = mPosPopUp3 ;
				
				mIsPopQuitApplication = true ;
			}
		}
	}


	/// <summary>
	/// When UnionSDK reports its own exit, that exit is used and the prompt is closed; otherwise
	/// the app quits directly.
	/// </summary>
	void delegate_quit(){
		if(UnionSDK.hasExit()){
			UnionSDK.doExit();
			delegate_cancel();
		}else {
			Application.Quit() ;
		}
	}
	
	void ApplicationQuit(){
		Application.Quit() ;
	}

	/// <summary>
	/// Closes the quit prompt. CancelInvoke cancels every pending Invoke on this component,
	/// including a StartFadeInOut scheduled by MoveToPage.
	/// </summary>
	void delegate_cancel(){
		mIsPopQuitApplication = false ;

		PopQuit pm = GMPop.Get(PopName.PopQuit) as PopQuit;
		pm.QuitCancel();

		base.CancelInvoke ();

		pm.gameObject.SetActiveRecursively(false);
		pm.transform.position = mPosFar ;
	}

	/// <summary>
	/// Clears a parked page move, drops all popups and returns to the loading page, then hides the
	/// update popup.
	/// </summary>
	void delegate_update_ok(){
		mIsNextTryURL = false ;

		FlushPopUp();

		MoveToPage(PageName.PageLoading);
		
		((PopUpdate)GMPop.Get(PopName.PopUpdate)).transform.position = mPosFar ;
		GMPop.Get(PopName.PopUpdate).gameObject.SetActiveRecursively(false);
	}




	public void Go_Store(bool is_quit = true)
	{
	}







	void delegate_update_client_ok(){
		Go_Store();
	}






	void OnDestory()
	{
		if (StatusData.IS___Internal)
		{
			UnionSDK.doDestory();
		}
	}

	/// <summary>
	/// OnEnable and OnDisable forward resume, and pause plus stop, to UnionSDK only when
	/// StatusData.IS___Internal is set.
	/// </summary>
	void OnEnable() {
		if (StatusData.IS___Internal)
		{
			UnionSDK.doResume();
		}
	}
	
	void OnDisable() {
		if (StatusData.IS___Internal)
		{
			UnionSDK.doPause(); 
			UnionSDK.doStop();
		}
	}
}
