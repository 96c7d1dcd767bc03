/*
 * Drives the quest list screen for the selected quest zone. It builds up to MAX_QUEST pooled
 * QuestRow objects from the hero's possible quest list and keeps only four of them active while
 * the Scroller moves. Tapping or holding a row's attack button sends an attack request. A
 * successful reply starts a chain of result steps in State_RunQuest_NextStep, which action-end
 * callbacks and popup closes resume, and which tracks its progress in the strings
 * mQuestResult_Step and mQuestState. The inherited ci string records which request or popup is
 * pending, so the shared network and popup callbacks know which branch to take.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PageQuest : PageManager
{
	/// <summary>
	/// Upper bound on pooled rows; every row array and the scroll-limit formula in
	/// Reset_scroll_limit are sized from it.
	/// </summary>
	public static readonly int		 		MAX_QUEST = 20;
	private Scroller						mScroller;
	private GameObject						Group_Scroll;
	private GameObject						Layer_TouchArea;
	private GameObject						Group_QuestTypeCache;
	private GameObject						Layer_LockButtons;
	private tk2dSprite				Sprite_Select_Guide;
	private GameObject						CityQuestBG;

	/// <summary>
	/// Parsed from select_quest_zone_id in Post_Before_Appear. Zone 0 is handled as the city quest
	/// zone: it uses a different attack command and background, keeps no saved scroll position, and
	/// clears a finished quest by leaving for PageCity.
	/// </summary>
	protected int							selectQuestZoneNumber;
	/// <summary>
	/// Number of valid entries in maNowVisibleRow; UpdateVisibleQuestRow uses it to hide the
	/// previously shown rows.
	/// </summary>
	private int								mNowVisibleRowCount;
	/// <summary>
	/// Set from the count of possible_quest_list in updatePage; it caps the visible range and
	/// shortens the scroll limit.
	/// </summary>
	private int								mTotalRowCount;
	/// <summary>
	/// Set to HEIGHT(218) in willAppear, the same spacing Load_QuestRow_WithIndex uses to place
	/// rows, so a scroll offset divided by it gives a row index.
	/// </summary>
	private float							mRowIntervalY;

	/// <summary>
	/// Contents of run_quest/&lt;id&gt;: element 0 is the step the quest reaches, and elements 1 to
	/// 3 are passed to SetMobHp.
	/// </summary>
	private List<string>					mRunningQuestState;
	/// <summary>
	/// Non-null while an attack is in flight or a quest info popup is open; Delegate_Attack refuses
	/// to start another attack while it is set.
	/// </summary>
	private QuestRow						mRunningQuestRow;
	private string							mRunningQuestID;
	private int								mRunningActionNum;
	
	private PopDropItemList					mPopDropItemList;
	private PageHeroInfo					mPageHeroInfo;

	/// <summary>
	/// maQuestRow and maQuestGameObj are parallel: index i holds the same row's component and
	/// object, created lazily and reused across updatePage calls.
	/// </summary>
	private QuestRow[]						maQuestRow = new QuestRow[MAX_QUEST];
	private GameObject[]					maQuestGameObj = new GameObject[MAX_QUEST];
	/// <summary>
	/// Maps a quest ID to its row index, stored as a string and parsed back in GetQuestRow.
	/// </summary>
	private Dictionary<string, string>		mDicQuestRowIndexing = new Dictionary<string, string>();
	/// <summary>
	/// Indices of the at most four rows currently active, lowest first; element 0 is compared
	/// against the new start row to skip redundant updates.
	/// </summary>
	private int[]							maNowVisibleRow = new int[4];
	
	/// <summary>
	/// Name of the result step last shown. "none" means no sequence is running; PopUp_disappear
	/// advances the sequence only for the step names it lists.
	/// </summary>
	private string 							mQuestResult_Step = "none";
	/// <summary>
	/// Outcome of the running quest decided in QuestStep_0_StartAction, then moved through
	/// clear_quest, reset_1_step and back to "none" by the later steps.
	/// </summary>
	private string 							mQuestState = "none";
	
	/// <summary>
	/// Above zero while an attack button is held (set by Delegate_Attack_Pressed), 0 after release,
	/// and -1 after a failed request; Update only auto-attacks while it is positive.
	/// </summary>
	private int								mTouchPressed_Attack_QuestID;
	/// <summary>
	/// Set when a held press has already fired an attack, so the release call that follows is
	/// swallowed instead of attacking a second time.
	/// </summary>
	private bool							mIsTouchPressed_Attack;

	/// <summary>
	/// Static across page instances: a zone ID key means its quest list has already been loaded,
	/// and Post_Before_Appear then skips the full list request.
	/// </summary>
	public static Dictionary<string, string> SyncZoneQuests = new Dictionary<string, string>();

	/// <summary>
	/// Static flag checked alongside ci when a popup closes; a value of "PopHpLack" re-enables the
	/// buttons.
	/// </summary>
	public static string state = "none";
	

	protected GameObject m_LockAll;
	
	/// <summary>
	/// Saved scroll offset per zone, stored at index zone minus 1, so it holds zones 1 to 20.
	/// </summary>
	private static float[] LastScrollPosition_y = new float[20];
	/// <summary>
	/// Write-only; assigning it overwrites the saved offset of every zone with the same value.
	/// </summary>
	public static float LastScrollPosition {
		set{
			for(int i = 0; i < 20; i++){
				LastScrollPosition_y[i] = value;
			}
		}
	}
	//튜토리얼
	private PopAnnouncement_Small popAnnouncement_Small;
	private enum TutorialStep { None, Step_01, Step_02, Step_03, Step_04, Step_05 };
	/// <summary>
	/// Progress through the tutorial popups; PopUp_disappear moves to the next step each time a
	/// popup closes.
	/// </summary>
	private TutorialStep	tutorialStep = TutorialStep.None;
	private TutorialPage mTPage;
	private TutorialManager mTManager;

	private GameObject mTTLevelLock;
	/// <summary>
	/// Looks up the page's child objects once. QuestRow.GroupQuestTypeCache is static, so every row
	/// created later shares this buffer object.
	/// </summary>
	void Awake()
	{
		m_LockAll = FindComponent<GameObject>("9999_LockAll");
		Destroy(m_LockAll);
		
		Group_QuestTypeCache = FindComponent<GameObject>("03_Quest_Buffer");
		Layer_LockButtons = FindComponent<GameObject>("04_LockAll");
	
		Layer_TouchArea = FindComponent<GameObject>("05_Scroll_TouchArea");
		Sprite_Select_Guide = FindComponent<tk2dSprite>("10_Select_Guide");
		CityQuestBG = FindComponent<GameObject>("11_CityQuestBG");

		QuestRow.GroupQuestTypeCache = Group_QuestTypeCache;
				
		mScroller = AddComponent<Scroller>("01_Quest_Scroll");
		mScroller.Delegate = this;
		Group_Scroll = mScroller.gameObject;

		ci = "none";
		IsPost_before_appear = true;

		mTPage = GameObject.Find("TutorialManager").GetComponent<TutorialPage>();
		mTManager = GameObject.Find("TutorialManager").GetComponent<TutorialManager>();
		mTTLevelLock = Util.FindComponent<GameObject>(gameObject, "06_LevelLock");

	}

	/// <summary>
	/// Fetches the popup from GMPop on first use and caches it in the field.
	/// </summary>
	private PopDropItemList popDropItemList
	{
		get {
			if(mPopDropItemList == null){
				mPopDropItemList = (PopDropItemList) GMPop.Get("PopDropItemList");
			}
			return mPopDropItemList;
		}
	}

	/// <summary>
	/// Locks or unlocks scrolling and shows the lock layer when disabling, so scroll and buttons
	/// change together.
	/// </summary>
	protected void EnableAllButtons(bool isEnable){
		mScroller.enable = isEnable;
		Layer_LockButtons.SetActiveRecursively(!isEnable);
	}

	/// <summary>
	/// Returns true to block the attack when HP is zero, after offering a move to the temple
	/// through PopNormal.
	/// </summary>
	private bool IsRevieTime()
	{
		int hp = HeroData.select_int("hp");
		if (hp == 0)
		{
			ci = "PopNormal";
			PopNormal pop = (PopNormal)GMPop.Get("PopNormal");
			pop.title = "寺院移动";
			pop.content = "体力不支倒地\n无法继续征程.\n\n需要返回寺院进行恢复吗?";
			((PopNormal)pop).confirm_delegate = new Confirm_Delegate(Delegate_MoveToTemple);
			pop.confirm = "寺院移动";
			pop.SetGreenButton();
			gm.ShowPopUp("PopNormal");
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Same popup as IsRevieTime but with the opposite return sense: false means the attack must
	/// stop.
	/// </summary>
	private bool IsEnoughHP()
	{
		int hp = HeroData.select_int("hp");
		if (hp == 0)
		{
			ci = "PopNormal";
			PopNormal pop = (PopNormal)GMPop.Get("PopNormal");
			pop.title = "寺院移动";
			pop.content = "体力不支倒地\n无法继续征程.\n\n需要返回寺院进行恢复吗?";
			((PopNormal)pop).confirm_delegate = new Confirm_Delegate(Delegate_MoveToTemple);
			pop.confirm = "寺院移动";
			pop.SetGreenButton();
			gm.ShowPopUp("PopNormal");
			return false;
		}
		return true;
	}

	private void Delegate_MoveToTemple(){
		gm.HidePopUp();
		gm.MoveToPage("PageTemple", 0.25f);
	}

	/// <summary>
	/// Called by the row on button release and by Update on a long press. Checks run in order:
	/// revive timer, HP against the quest's need_hp, the long-press guard, then scroll, busy and ID
	/// checks before sending the request.
	/// </summary>
	private bool Delegate_Attack(int questID, bool isTouchPressed = false)
	{
		int needHP = TableData.select_int("quest", questID, "need_hp");
		int hp = HeroData.select_int("hp");
		float revive_time = HeroData.select_time("revive_time", true);
		// A running revive timer wins over the HP check and opens PopHpLack with movenum false;
		// the HP branch below sets it true.
		if(revive_time > 0) {
			ci = "PopHpLack";
			PopHpLack.movenum = false;
			mScroller.enable = false;
			gm.ShowPopUp("PopHpLack", false, null);
			return false;
		} 
		
		// Example: need_hp 5 with hp 3 fails here even though hp is not zero.
		if(revive_time == 0 && TableData.select_int("quest", questID, "need_hp") > hp ||
		    revive_time == 0 && hp == 0) {
			ci = "PopHpLack";
			PopHpLack.movenum = true;
			mScroller.enable = false;
			gm.ShowPopUp("PopHpLack", false, null);
			return false;	
		}

		// A release after a long press that already attacked clears the flag and does nothing, so
		// one press never triggers two requests.
		if (!isTouchPressed && mIsTouchPressed_Attack)
		{
			mIsTouchPressed_Attack = false;
			return false;
		}

		// A release that ends a drag does not attack, and nothing starts while mRunningQuestRow is
		// still set from an earlier run.
		if (mScroller.isMovedScroll() == false && mRunningQuestRow == null && questID > 0)
		{
			if (IsRevieTime()) return false;
			if (!IsEnoughHP()) return false;

			//튜토리얼 적용되고 있고. 자동 시작이 되는 경우. 
			int level = HeroData.select_int ("level");
			// A level-1 hero still flagged in the tutorial has the tutorial highlight removed
			// before the first attack is sent.
			if ( level == 1 && HeroData.select_int("is_tutorial") == 1) {
				Quest_Tutorial_End ();
			}
			SoundManager.IsOnceMute_SellItem = true;

			return Url_Attack(questID);
		}
		return false;
	}

	/**
	 * Touch press와 Touch Up일 때 모두 호출됨.
	 */
	private bool Url_Attack(int questID)
	{
		// Stored as a string because GetQuestRow and the run_quest/<id> lookups use string keys.
		mRunningQuestID = questID.ToString();
		WWWForm form = null;
		// The city zone uses command pfc and sends no qzid; other zones send command pf together
		// with the zone ID.
		if (selectQuestZoneNumber == 0)
		{
			form = Util.Post(new string[]{
				"do", "quests",
				"cmd", "pfc",
				"qid", mRunningQuestID,
				"request", "qtemp:htemp:inCH:h7:mailN"
			});
		}
		else
		{
			form = Util.Post(new string[]{
				"do", "quests",
				"cmd", "pf",
				"qzid", selectQuestZoneNumber.ToString(),
				"qid", mRunningQuestID,
				"request", "qtemp:htemp:inCH:h7:mailN"
			});
		}
		// Only when gm.URL accepts the form is the row marked busy and greyed, so
		// success_Recv_Data can tell this reply apart by ci "RunQuest".
		if(gm.URL(form)) 
		{
			ci = "RunQuest";
			mRunningQuestRow = GetQuestRow(mRunningQuestID);
			mRunningQuestRow.AttackSprite.color = Color.gray;

			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Only records which quest is held; Update turns a long enough hold into an attack.
	/// </summary>
	private bool Delegate_Attack_Pressed(int questID, bool istouch = false){
		if(questID > 0){
			mTouchPressed_Attack_QuestID = questID;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Registered on gm in appear and removed in disappear; resetting to 0 stops Update's
	/// long-press attacks.
	/// </summary>
	protected void Delegate_QuestAttackButton_Up()
	{
		mTouchPressed_Attack_QuestID = 0;
	}

	/// <summary>
	/// While a positive quest ID is held and gm.TouchPressed_Duration(0.1f) passes, Delegate_Attack
	/// is retried every frame. A new attack can only start after State_RunQuest_NextStep finishes
	/// and clears mRunningQuestRow.
	/// </summary>
	private void Update()
	{
		if (mTManager.mIsTutorialEnd)
		{
			if (mTouchPressed_Attack_QuestID > 0 && 
				gm.TouchPressed_Duration(0.1f) && 
				Delegate_Attack(mTouchPressed_Attack_QuestID, true))
			{
				mIsTouchPressed_Attack = true;
			}
		}
		else
		{
			// Before the tutorial ends, long-press attacks work only while
			// TutorialManager.mIsScrollOn is set.
			if (TutorialManager.mIsScrollOn) 
			{
				if (mTouchPressed_Attack_QuestID > 0 && 
				    gm.TouchPressed_Duration(0.1f) && 
				    Delegate_Attack(mTouchPressed_Attack_QuestID, true))
				{
					mIsTouchPressed_Attack = true;
				}
			}
		}
		
	}
	
	/// <summary>
	/// Opens the info popup when a row is tapped without dragging.
	/// </summary>
	private void Delegate_QuestInfo(int questID)
	{
		if (mScroller.isMovedScroll() == false)
		{
			SoundManager.Play("button_Touch", 0f);
			var QuestId = questID.ToString();
			PopQuestInfo pop = (PopQuestInfo)GMPop.Get("PopQuestInfo");
			pop.QuestId = QuestId;
			// Holding the row here lets PopUp_disappear refresh its remaining time when the popup
			// closes; it also blocks attacks until then.
			mRunningQuestRow = GetQuestRow (QuestId);
			if (mRunningQuestRow != null && selectQuestZoneNumber != 0) {
				pop.QuestStep = mRunningQuestRow.NowStep;
			}
			ci = "PopQuestInfo";
			gm.ShowPopUp("PopQuestInfo", false, null);
		}
	}

	/// <summary>
	/// Monster ID 0 or below is ignored; buttons stay locked until PopUp_disappear sees ci
	/// "PopNPCInfo".
	/// </summary>
	private void Delegate_MonsterInfo(int monsterID)
	{
		if (!mScroller.isMovedScroll() && monsterID > 0)
		{
			SoundManager.Play("button_Touch", 0f);
			ci = "PopNPCInfo";
			EnableAllButtons(false);
			PopNPCInfo.MonsterID = monsterID.ToString();
			gm.ShowPopUp("PopNPCInfo", false, null);
		}
	}

	/// <summary>
	/// SubHeroExp is reset to 0 so the popup does not show a value from an earlier use.
	/// </summary>
	private void Delegate_SubHeroInfo(int subHeroID)
	{
		if (mScroller.isMovedScroll() == false)
		{
			SoundManager.Play("button_Touch", 0f);
			ci = "PopNPCInfo";
			EnableAllButtons(false);
			PopNPCInfo.SubHeroExp = 0;
			PopNPCInfo.SubHeroID = subHeroID.ToString();
			gm.ShowPopUp("PopNPCInfo", false, null);
		}
	}

	/// <summary>
	/// Wired to each row's QuestType in updatePage. It is ignored unless a result sequence is
	/// running, and advances it once the action count falls to zero or below.
	/// </summary>
	private void Delegate_ActionEnd(int sender)
	{
		if (mQuestResult_Step.Equals("none"))
			return;
		
		// The count is clamped back to 0 below, so it never stays negative.
		--mRunningActionNum;
		if (mRunningActionNum <= 0)
		{
			mRunningActionNum = 0;
			State_RunQuest_NextStep();
		}
	}

	/// <summary>
	/// Waits the given seconds, then advances the result sequence; it only runs when started as a
	/// coroutine.
	/// </summary>
	private IEnumerator State_RunQuest_NextStep_Delay(float time) {
		yield return new WaitForSeconds(time);
		State_RunQuest_NextStep ();
	}
	
	/// <summary>
	/// Called repeatedly, once per finished animation or closed popup. Each call runs the first
	/// step whose condition holds, records its name and returns; when no step applies, the quest is
	/// cleared and the page unlocks. The order fixes what the player sees: level-up, drops, quest
	/// complete, reset, new quests, step progress.
	/// </summary>
	private void State_RunQuest_NextStep()
	{
		// The first call after a successful attack sets a step name that PopUp_disappear ignores,
		// so only Delegate_ActionEnd, firing when the start animation ends, can move on.
		if (mQuestResult_Step.Equals("0_StartAction"))
		{
			
			mQuestResult_Step = "will_stop_action";
			QuestStep_0_StartAction();
			return;
		}
		
		if (QuestStep_01_LevelUp())
		{
			mQuestResult_Step = "01_LevelUp";
			return;
		}
		
		if (QuestStep_1_Report_DropItems())
		{
			mQuestResult_Step = "1_Report_DropItems";
			SoundManager.Play("QuestStep_1_Report_DropItems", 0f);
			return;
		}

		if (QuestStep_2_Complete_Quest())
		{
			mQuestResult_Step = "2_Complete_Quest";
			SoundManager.Play("questPerpectCompleteWindow_PopUp", 0f);
			return;
		}

		if (QuestStep_22_Reset_Quest())
		{
			mQuestResult_Step = "22_Reset_Quest";
			return;
		}

		if (QuestStep_3_NewQuests())
		{
			mQuestResult_Step = "3_Report_NewQuests";
			return;
		}

		if (QuestStep_4_Complete_1_Step())
		{
			mQuestResult_Step = "4_Complete_Step";
			SoundManager.Play("itemDrop_popUp", 0f);
			return;
		}
		
		if (QuestStep_5_Reset_Step())
		{
			mQuestResult_Step = "5_Reset_Step";
			return;
		}
		
		// Final step: clears the finished quest, re-enables input and frees mRunningQuestRow so
		// the next attack can start.
		QuestStep_23_Clear_Quest();
		EnableAllButtons(true);
		mQuestResult_Step = "none";
		mRunningQuestRow = null;
	}
	
	/// <summary>
	/// The server's level-up flag is deleted before the animation so this step fires once per
	/// level-up.
	/// </summary>
	private bool QuestStep_01_LevelUp()
	{
		int isLevelUp = HeroData.select_int ("is_Level_Up");
		if (isLevelUp > 0) {

			HeroData.delete("is_Level_Up");
			int HeroLev = HeroData.select_int ("level");

			// Zones 2 to 7 are checked; if the new level equals a zone's level value,
			// PageQuestZone is flagged through StatusData.IsTryPostTrue.
			for (int i = 2; i <= 7; i++)
			{
				if (HeroLev == TableData.select_int("questzone", i, "level"))
				{
					StatusData.IsTryPostTrue("PageQuestZone");
					break;
				}
			}

			// Clearing the map forces every other zone to reload its list on its next visit; only
			// the current zone stays marked as loaded.
			SyncZoneQuests.Clear ();
			Util.DicAdd <string>(SyncZoneQuests, selectQuestZoneNumber.ToString(), "true");
	
			SoundManager.Play("levelUpWindow_PopUp", 0.4f);
			ActionManager.play("LevelUp", new Vector3(POSX(320), POSY(480), 0f), 0f);
			ActionManager.play("LevelUpText", new Vector3(POSX(320), POSY(525), 0f), 0.4f);
			// When the animations finish, Delegate_LevelUp_Action_End opens PopLevelUp; closing it
			// resumes the sequence because "01_LevelUp" is among the names PopUp_disappear
			// accepts.
			ActionManager.ActionEndDelegate = new ActionManager.AllActionEndDelegage(Delegate_LevelUp_Action_End);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Unregisters itself first so later ActionManager animations do not reopen the level-up popup.
	/// </summary>
	private void Delegate_LevelUp_Action_End()
	{
		ActionManager.ActionEndDelegate = null;
		ci = "PopLevelUp";
		gm.ShowPopUp("PopLevelUp", false, null);
		// During the tutorial, levelling up lifts the level scroll block and hides its overlay.
		if(!mTManager.mIsTutorialEnd)
		{
			TutorialManager.mIsLevelScrollBlock = false;
			mTTLevelLock.SetActive(false);
			mTPage.Checklevel(HeroData.select_int("level"));
		}
		iOS_InAppPurchase.GetInstance().td_Account_Info();
	}

	/// <summary>
	/// Reparents the guide sprite under the row so it scrolls with it, at a fixed offset inside the
	/// row.
	/// </summary>
	private void AttachSelectGuide(Transform questrowTransform)
	{
		Sprite_Select_Guide.gameObject.SetActiveRecursively(true);
		Sprite_Select_Guide.transform.parent = questrowTransform.transform;
		// The z of -40 puts the guide in front of the row's sprites.
		Sprite_Select_Guide.transform.localPosition = new Vector3(305f, -115f, -40f);
	}
	private void RetireSelectGuide()
	{
		Sprite_Select_Guide.gameObject.SetActiveRecursively(false);
		Sprite_Select_Guide.transform.parent = transform;

	}
	/// <summary>
	/// Reads the hero data returned by the attack and decides mQuestState, then plays the row's hit
	/// or mob-HP animation, whose end reaches Delegate_ActionEnd.
	/// </summary>
	private void QuestStep_0_StartAction()
	{
		AttachSelectGuide(mRunningQuestRow.transform);

		bool isDeliverKind = mRunningQuestRow.QuestType.QuestKind.Equals("물건배달");
		List<string> run_quest_list = null;
		if (selectQuestZoneNumber == 0)
		{
			run_quest_list = HeroData.select_list ("run_city_quest_list");
		}
		else
		{
			run_quest_list = HeroData.select_list("run_quest_list");
		}
		// A quest still in the running list has steps left; a quest missing from it has been
		// completed by this attack.
		if (run_quest_list != null && run_quest_list.Contains(mRunningQuestID))
		{
			mRunningQuestState = HeroData.select_list("run_quest/" + mRunningQuestID);
			int goal_step = int.Parse(mRunningQuestState[0]);
			// Example: goal step 3 with NowStep 2 means a multi-step quest advanced; the row keeps
			// its old step for now and QuestStep_5_Reset_Step applies the new one after the
			// completion popups.
			if (goal_step > 1 && goal_step > mRunningQuestRow.NowStep)
			{//진행 형태의 물건배달 혹은 퀘스트 일 경우 ex) 물건배달 2 단계 진행 형태
				if (isDeliverKind)
				{
					SoundManager.Play("npcQuest_progress", 0f);
					mRunningQuestRow.QuestType.SetMobHp_Clear();
				}
				mQuestState = "complete_1_step";
			}
			else
			{
				// Otherwise the new step is applied to the row immediately.
				mRunningQuestRow.Step(mRunningQuestState[0]);
				if (isDeliverKind)
				{
					SoundManager.Play("npcQuest_progress", 0f);
					mRunningQuestRow.QuestType.SetMobHp(new string[]{mRunningQuestState[1], mRunningQuestState[2], mRunningQuestState[3]});
				}
			}
		}
		else
		{//평범한 물건을 배달하는 퀘스트일 경우 단계가 없음 ex) 우유 배달하기
			if (isDeliverKind)
			{
				SoundManager.Play("npcQuest_progress", 0f);
				mRunningQuestRow.QuestType.SetMobHp_Clear();
			}
			// The finished quest is handled later by QuestStep_2_Complete_Quest and
			// QuestStep_23_Clear_Quest.
			mQuestState = "complete_quest";
		}
		
		QuestResult.Shared.Parse();
		// Delivery quests animate mob HP without the hit action; other kinds play the hit
		// animation.
		if (isDeliverKind)
		{
			mRunningQuestRow.QuestType.ActionMobHp(false);
		}
		else 
		{
			mRunningQuestRow.QuestType.ActionHit();
		}
		EnableAllButtons(false);
	}
	
	/// <summary>
	/// Shows the first pending reward popup: dropped items, then sub-heroes, then buffs. Each close
	/// of a popup re-enters this step until none remain.
	/// </summary>
	private bool QuestStep_1_Report_DropItems()
	{
		PopDropItemList dropItemPop = (PopDropItemList) GMPop.Get("PopDropItemList");
		if (dropItemPop.isExist_DropItem())
		{
			gm.ShowPopUp("PopDropItemList", false, null);
			return true;
		}
		
		// Once no dropped items are left, the item list popup is hidden before the other reward
		// lists are checked.
		gm.HidePopUp(true, "PopDropItemList");

		List<string> dropSubHeroList = HeroData.select_list("drop_subhero_list");
		if (dropSubHeroList != null && dropSubHeroList.Count > 0)
		{
			gm.ShowPopUp("PopRewardHero", false, null);
			return true;
		}
		
		List<string> dropBuffList = HeroData.select_list("quest_reward_buffs");
		if (dropBuffList != null && dropBuffList.Count > 0)
		{
			gm.ShowPopUp("PopRewardBuff", false, null);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Moves a completed quest to clear_quest. Only non-city zones show the all-steps popup; in the
	/// city zone the sequence continues until QuestStep_23_Clear_Quest.
	/// </summary>
	private bool QuestStep_2_Complete_Quest()
	{
		if (mQuestState.Equals("complete_quest"))
		{
			mQuestState = "clear_quest";
			if (selectQuestZoneNumber != 0){
				
				PopClearAllStep pop = (PopClearAllStep) GMPop.Get("PopClearAllStep");
				pop.QuestStep = mRunningQuestRow.NowStep.ToString();
				pop.QuestId = mRunningQuestRow.QuestType.QuestID.ToString();
				gm.ShowPopUp("PopClearAllStep", false, null);

				RetireSelectGuide();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Its return value is not used by State_RunQuest_NextStep.
	/// </summary>
	private bool QuestStep_23_Clear_Quest()
	{
		if (mQuestState.Equals("clear_quest"))
		{
			mQuestState = "none";
			
			// City zone: marks the city quest done, refreshes the bottom menu and leaves for
			// PageCity.
			if (selectQuestZoneNumber == 0)
			{//도시퀘스트 별도 예외처리
				HeroData.update(PageQuestCity.First_Complete, "1");
				HeroData.update("city_quest_state", "2");
				GMPage.Get("PageBottomHeroMenu", true).updatePage();
				gm.MoveToPage("PageCity", 0.25f);
				return false; //도시퀘 버튼들 락 해제 방지
			}
			
			// The row returns to step 0 and stays grey until UpdateVisibleQuestRow or a later run
			// whitens it.
			mRunningQuestRow.Step("0");
			mRunningQuestRow.Check_RemainTime();
			mRunningQuestRow.AttackSprite.color = Color.gray;
			return true;
		}
		// Runs when no quest was cleared and restores the attack button colour.
		mRunningQuestRow.AttackSprite.color = Color.white;
		return false;
	}

	/// <summary>
	/// Puts the row back to step 0 and plays the mob-HP animation from zero HP.
	/// </summary>
	private bool QuestStep_22_Reset_Quest()
	{
		if (mQuestState.Equals("reset_quest"))
		{//창 이펙트 도중 퀘스트 요청 실패 등.
			mQuestState = "none";
			
			mRunningQuestRow.Step("0");
			mRunningQuestRow.QuestType.SetMobHp(new string[]{"0", "0", "0"});
			mRunningQuestRow.QuestType.ActionMobHp(false);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// The server flag is deleted first so the popup appears once; the list and scroll limit are
	/// rebuilt before the popup shows the new rows.
	/// </summary>
	private bool QuestStep_3_NewQuests()
	{
		if (HeroData.select_bool("is_have_new_quest"))
		{
			HeroData.delete("is_have_new_quest");
			updatePage();
			Reset_scroll_limit();
			gm.ShowPopUp("PopNewQuest", false, null);
			
			return true;
		}
		return false;
	}

	/// <summary>
	/// Switches to reset_1_step and re-runs the chain at once so QuestStep_5_Reset_Step applies the
	/// step. After that nested call returns, the step name is overwritten with "4_Complete_Step".
	/// </summary>
	private bool QuestStep_4_Complete_1_Step()
	{
		if (mQuestState.Equals("complete_1_step"))
		{//진행 형태의 물건 배달 중 입장했던 경우.
			
			mQuestState = "reset_1_step";
			State_RunQuest_NextStep();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Applies the step and mob HP held back in QuestStep_0_StartAction and animates them.
	/// </summary>
	private bool QuestStep_5_Reset_Step()
	{
		if (mQuestState.Equals("reset_1_step"))
		{//진행 형태의 물건 배달 중 입장했던 경우2
			mQuestState = "none";
			
			mRunningQuestRow.Step(mRunningQuestState[0]);
			mRunningQuestRow.QuestType.SetMobHp(new string[]{mRunningQuestState[1], mRunningQuestState[2], mRunningQuestState[3]});
			mRunningQuestRow.QuestType.ActionMobHp(true);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Shows the rows that fit the window for the current scroll offset and hides those shown
	/// before.
	/// </summary>
	private void UpdateVisibleQuestRow(float elapsedY)
	{
		// Example: elapsedY 450 with a row interval of 218 gives start row 2, so rows 2 to 5 are
		// shown if they exist; a negative offset is clamped to row 0.
		int startIndex = (int)(elapsedY / mRowIntervalY);
		if (startIndex < 0) startIndex = 0;
		
		// Skips the update while the top row has not changed.
		if (startIndex == maNowVisibleRow[0]) return;
		
		for (int i = 0; i < mNowVisibleRowCount; ++i)
		{
			GameObject go = maQuestGameObj[maNowVisibleRow[i]];
			if (go != null) go.SetActiveRecursively(false);
		}
		
		// At most four rows are active, and the range stops at the last listed quest.
		int endIndex = startIndex + 4;
		if (endIndex >= mTotalRowCount)
			endIndex = mTotalRowCount;
		
		mNowVisibleRowCount = 0;
		for (int i = startIndex; i < endIndex; ++i)
		{
			GameObject go = maQuestGameObj[i];
			if (go != null)
			{
				maQuestGameObj[i].SetActiveRecursively(true);
				maNowVisibleRow[mNowVisibleRowCount] = i;
				++mNowVisibleRowCount;
				maQuestRow[i].SetButtonColorWhite();
			}
		}
	}

	/// <summary>
	/// The quest ID must have been indexed by updatePage; TryGetValue leaves index null for an
	/// unknown ID, and int.Parse then throws.
	/// </summary>
	private QuestRow GetQuestRow(string questID)
	{
		string index = null;
		mDicQuestRowIndexing.TryGetValue(questID, out index);
		return maQuestRow[int.Parse(index)];
	}

	/// <summary>
	/// Must run after updatePage, because the visible rows and scroll limit come from
	/// mTotalRowCount.
	/// </summary>
	public void Init_Scroll()
	{
		Reset_scroll_limit();
		mNowVisibleRowCount = 0;
		mScroller.init();
		for (int i = 0; i < MAX_QUEST; ++i)
		{
			if(maQuestGameObj[i] != null)
			{
				// Only the first four listed rows start active; every other pooled row is hidden.
				if (i < mTotalRowCount && i < 4)
				{
					 maQuestGameObj[i].SetActiveRecursively(true);
					maNowVisibleRow[i] = i;
					++mNowVisibleRowCount;
				}
				else
				{
					maQuestGameObj[i].SetActiveRecursively(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Example: with 5 quests the limit is HEIGHT(3736 - 15 * 218) = HEIGHT(466); with all 20 it is
	/// HEIGHT(3736).
	/// </summary>
	private void Reset_scroll_limit()
	{
		//scroll limit 설정을 인덱스값 정리후 true되는 행의 숫자만큼 계산으로 한다.
		mScroller.limitY = HEIGHT(3736-((MAX_QUEST-mTotalRowCount)*218));
	}

	/// <summary>
	/// A failed attack reply releases the row so a new attack can start; the -1 ID stops long-press
	/// retries until the next press.
	/// </summary>
	public override void fail_Recv_Data()
	{
		if(mTouchPressed_Attack_QuestID > 0) {
			mTouchPressed_Attack_QuestID = -1;
		}
		if (ci == "RunQuest")
		{
			ci = "PopError";
			mRunningQuestRow.AttackSprite.color = Color.white;
			mRunningQuestRow = null;
		}
	}
	
	public override void err_Recv_Data()
	{
		if(mTouchPressed_Attack_QuestID > 0) {
			mTouchPressed_Attack_QuestID = -1;
		}
		if (ci == "RunQuest")
		{
			ci = "PopError";
			mRunningQuestRow.AttackSprite.color = Color.white;
			mRunningQuestRow = null;
		}
	}
	
	/// <summary>
	/// Scrolling is locked while any request is pending; success_Recv_Data and success_Recv_Data_2
	/// unlock it only when nothing else is pending.
	/// </summary>
	public override void Start_URL()
	{
		mScroller.enable = false;
	}
	
	/// <summary>
	/// ci tells which request this reply belongs to: none, an attack, or the tutorial reward.
	/// </summary>
	public override void success_Recv_Data()
	{
	 	// Unlocks scrolling only when no popup flow and no quest result are pending.
	 	if (ci.Equals("none") && (mQuestState.Equals("none")))
		{
			mScroller.enable = true;
		}
		else if (ci.Equals("RunQuest"))
		{
			ci = "none";
			mQuestResult_Step = "0_StartAction";
			StatusData.IsTryPostTrue("PageParty");
			State_RunQuest_NextStep();
		}
		//튜토리얼
		else if(ci.Equals("Command_Reward_TutorialCompleate"))
		{
			ci = "none";
			tutorialStep = TutorialStep.Step_05;
			//popup을 띄우고, ci를 이용해 처리한다.
			popAnnouncement_Small = (PopAnnouncement_Small) GMPop.Get("PopAnnouncement_Small");
			popAnnouncement_Small.m_Text_Title = "新手任务奖励";
			popAnnouncement_Small.m_Text_Contents = "完成新手任务奖励，获得微光项链奖励.";
			gm.ShowPopUp("PopAnnouncement_Small", false, null);
		}
	}
	public override void success_Recv_Data_2()
	{
		if (ci.Equals("none") && (mQuestState.Equals("none")))
		{
			mScroller.enable = true;
		}
	}
	/// <summary>
	/// Chooses how much to request from the server before the page appears, based on whether this
	/// zone's list is already cached in SyncZoneQuests.
	/// </summary>
	public override void Post_Before_Appear()
	{
		string select_inven_slot = HeroData.select("select_inven_slot");
		string select_quest_zone_id = HeroData.select("select_quest_zone_id");
		selectQuestZoneNumber = int.Parse (select_quest_zone_id);

		string SyncResult = null;
		SyncZoneQuests.TryGetValue(select_quest_zone_id, out SyncResult);
		
		// First visit to this zone since the cache was cleared: request the full quest list,
		// adding the inEH part only when no inventory slot is selected.
		if (SyncResult == null) {
			if(string.IsNullOrEmpty(select_inven_slot))
			{
				gm.URL(Util.Post(new string[]{
					"do", "quests",
					"cmd", "ls",
					"qzid", select_quest_zone_id,
					"request", "inEH:psH"
				}));
			}
			else
			{
				gm.URL(Util.Post(new string[]{
					"do", "quests",
					"cmd", "ls",
					"qzid", select_quest_zone_id,
					"request", "psH"
				}));
			}
		}
		//liststore가 최신이 아닐때만 request하고 , 최신일떄는 query만으로 퀘리하자
		else if(string.IsNullOrEmpty(select_inven_slot))
		{
			// The list is cached, so only the extra data is requested, and only when no inventory
			// slot is selected; otherwise no request is sent.
			gm.URL(Util.Post(new string[]{
					"request", "inEH:psH"
				}));
		}
	}

	/// <summary>
	/// Rechecks which rows should be visible for the current offset.
	/// </summary>
	public override void Touch_Move ()
	{
		UpdateVisibleQuestRow(mScroller.elapsedY);
	}
	
	public override void Touch_End()
	{
		if (mScroller.isTouchMoved)
		{
			UpdateVisibleQuestRow(mScroller.elapsedY);
			
			// Resets button scale on the rows now in view once the drag ends; empty slots are
			// skipped.
			int endIndex = maNowVisibleRow[0] + 4;
			if (endIndex >= MAX_QUEST)
				endIndex = MAX_QUEST;
				
			for (int i = maNowVisibleRow[0]; i < endIndex; ++i)
			{
				QuestRow questRow = maQuestRow[i];
				if (questRow != null)
				{
					questRow.InitButtonSpriteScale();
				}
			}
		}
	}

	public override void PopUp_willAppear()
	{
		EnableAllButtons(false);
	}
	
	/// <summary>
	/// Routes on ci first: page moves and the info popup return early; otherwise the result
	/// sequence and tutorial advance, and ci decides whether buttons unlock.
	/// </summary>
	public override void PopUp_disappear()
	{
		if (ci.Equals("MoveTo_Inventory"))
		{
			HeroData.delete("is_have_new_quest");
			ci = "none";
			gm.MoveToPage("PageInventory", 0.25f);
			return;
		}
		else if (ci.Equals("MoveTo_PartyJoin"))
		{
			HeroData.delete("is_have_new_quest");
			ci = "none";
			gm.MoveToPage("PageParty", 0.25f);
			return;
		}
		
		else if (ci.Equals("PopQuestInfo"))
		{
			ci = "none";
			mRunningQuestRow.Check_RemainTime();
			mRunningQuestRow = null;
			EnableAllButtons(true);
			RetireSelectGuide();
			return;
		}

		// String.Contains on the slash-joined list: any listed step name, including a part of one,
		// resumes the sequence; "none", "0_StartAction" and "will_stop_action" are not matched.
		if ( string.IsNullOrEmpty(mQuestResult_Step) == false && 
		    "01_LevelUp/1_Report_DropItems/2_Complete_Quest/22_Reset_Quest/3_Report_NewQuests/4_Complete_Step/5_Reset_Step".Contains(mQuestResult_Step))
		{
			
			State_RunQuest_NextStep();
		}

		// Each tutorial popup close opens the next one; closing step 4 sends the reward request,
		// whose reply opens the step 5 popup.
		switch (tutorialStep) {
		case TutorialStep.Step_01:
			Popup_TutorialStep_02();
			break;
		case TutorialStep.Step_02:
			Popup_TutorialStep_03();
			break;
		case TutorialStep.Step_03:
			Popup_TutorialStep_04();
			break;
		case TutorialStep.Step_04:
			Command_Reward_TutorialCompleate();
			break;
		case TutorialStep.Step_05:
			Popup_TutorialStep_05();
			break;
		default:
			break;
		}
		
		if (ci.Equals("none"))
		{
			ci = "none";
			EnableAllButtons(true);
		}
		else if (ci.Equals("PopHpLack") || state.Equals("PopHpLack"))
		{
			ci = "none";
			EnableAllButtons(true);
		}
		else if (ci.Equals("PopNPCInfo") || ci.Equals("PopError") || ci.Equals("PopNormal"))
		{
			ci = "none";
			EnableAllButtons(true);
		}
		else if (ci.Equals("Popup_Tutorial"))
		{
			// Tutorial popups keep the buttons locked between steps.
			ci = "none";
			EnableAllButtons(false);

		}
		else if (ci.Equals("Pop_NeedPartymember"))
		{
			ci = "none";
			EnableAllButtons(true);
		}
	}

	/// <summary>
	/// Resets press and selection state, rebuilds the rows for the zone, then sets the background
	/// and restores the saved scroll position.
	/// </summary>
	public override void willAppear()
	{
		//TUTORIAL
		mTTLevelLock.SetActive(false);
		// Heroes below level 2 in the tutorial get the level lock overlay and the scroll block.
		if(!mTManager.mIsTutorialEnd)
		{
			TutorialManager.mIsLevelScrollBlock = false;
			mTTLevelLock.SetActive(false);
			var hero_lev = HeroData.select_int("level");
			if(hero_lev < 2)
			{
				TutorialManager.mIsLevelScrollBlock = true;
				mTTLevelLock.SetActive(true);
			}
		}
		
		RetireSelectGuide();
		mTouchPressed_Attack_QuestID = 0;
		mIsTouchPressed_Attack = false;
		Layer_LockButtons.SetActiveRecursively(false);
		mRowIntervalY = HEIGHT(218);
		mRunningQuestRow = null;
		// Runs only on the first appearance, because the field is set to null afterwards.
		if (Layer_TouchArea != null)
		{
			mScroller.touchArea = Layer_TouchArea;
			Destroy(Layer_TouchArea);
			Layer_TouchArea = null;
		}
		updatePage(); 

		// Init_Scroll resets the scroller, so the saved position is restored after it.
		Init_Scroll();
		if (selectQuestZoneNumber == 0)
		{
			CityQuestBG.SetActiveRecursively(true);
			EventManager.Change_Texture(CityQuestBG, "07_Town_Quest_BG/03_Town_Recapture_image");
			CityQuestBG.transform.localPosition = new Vector3(0, -56.68466f, 0);
			mScroller.transform.localPosition = new Vector3(0, -200f, 0);
		}
		else
		{
			//도시용 백그라운드 이미지 숨기기.
			CityQuestBG.SetActiveRecursively(false);
			CityQuestBG.transform.localPosition = new Vector3(0, -56.68466f, -2000);
		}
		// 마지막으로 로딩한 퀘스트 리스트 최대한 유지한채로 로딩.
		MoveToLastScrollPosition();

		MiniChat.Instance.ShowReady(true);
	}
	
	public override void appear()
	{
		//TUTORIAL
		if(!mTManager.mIsTutorialEnd)
		{
			TutorialManager.mIsLevelScrollBlock = false;
			mTTLevelLock.SetActive(false);
			var hero_lev = HeroData.select_int("level");
			if(hero_lev < 2)
			{
				TutorialManager.mIsLevelScrollBlock = true;
				mTTLevelLock.SetActive(true);
			}
		}
		else
		{
			TutorialManager.mIsLevelScrollBlock = false;
			mTTLevelLock.SetActive(false);
		}
		StatusData.IsTryPostTrue("PageQuest");
		EnableAllButtons(true);
		
		Util.DicAdd <string>(SyncZoneQuests, selectQuestZoneNumber.ToString(), "true");
		
		gm.Delegate_QuestAttackButton_Up = new Void_Delegate(Delegate_QuestAttackButton_Up);
		
		MiniChat.Instance.ShowStart();
	}
	
	public override void disappear()
	{
		// Only zones above 0 save their offset; the city zone always starts at the top.
		if(selectQuestZoneNumber>0) LastScrollPosition_y[selectQuestZoneNumber-1] = mScroller.mElapsed_y;
		mQuestResult_Step = "none";
		mQuestState = "none";
		
		ci = "none";
		ActivityRow(false);
		gm.Delegate_QuestAttackButton_Up = null;
		MiniChat.Instance.ShowEnd();
	}
	
	/// <summary>
	/// Rebuilds the pooled rows from possible_quest_list for the zone and restores each running
	/// quest's step and mob HP.
	/// </summary>
	public override void updatePage()
	{
		string selectQuestZoneString = selectQuestZoneNumber.ToString();
		List<string> possibleQuestList = HeroData.select_list("possible_quest_list/" + selectQuestZoneString);
		List<string> run_quest_list = null;
		if (selectQuestZoneNumber == 0)
		{
			run_quest_list = HeroData.select_list ("run_city_quest_list");
		}
		else
		{
			run_quest_list = HeroData.select_list("run_quest_list");
		}

		// All rows are set inactive first; only rows filled below are set active again.
		ActivityRow(false);
		if (possibleQuestList != null)
		{
			mTotalRowCount = possibleQuestList.Count;
			int i = 0;
			foreach (string questID in possibleQuestList)
			{
				Load_QuestRow_WithIndex(i);
				maQuestRow[i].gameObject.SetActiveRecursively(true);
				maQuestRow[i].InitWithQuestID(int.Parse(questID));
				// Rows without a QuestType are not counted: i does not advance, so the next quest
				// reuses that slot.
				if (maQuestRow[i].QuestType != null)
				{	
					maQuestRow[i].QuestType.Delegate_ActionEnd = new IntValue_Delegate(Delegate_ActionEnd);
					maQuestRow[i].QuestType.Delegate_MobInfo = new IntValue_Delegate(Delegate_MonsterInfo);
					maQuestRow[i].QuestType.Delegate_SubHeroInfo = new IntValue_Delegate(Delegate_SubHeroInfo);
					
					Util.DicAdd(mDicQuestRowIndexing, questID, i.ToString() );
					
					if (run_quest_list != null && run_quest_list.Contains(questID))
					{
						//진행 형태의 물건 배달일 경우
						List<string> runningStateList = HeroData.select_list("run_quest/" + questID);
						//런큐에스트_페이지인포 2단계 설정부분
						maQuestRow[i].Step(runningStateList[0]);
						//step값이 0이 아니면 quest_info에 몬스터띄움
						maQuestRow[i].QuestType.SetMobHp(new string[]{runningStateList[1], runningStateList[2], runningStateList[3]});
						// Commits the HP values to the row without animation.
						maQuestRow[i].QuestType.ComitMobHp(false);
					}
					else
					{
						//평범한 퀘스트 또는 물건 배달일 경우
						maQuestRow[i].Step("0");
					}
					maQuestRow[i].Check_RemainTime();
					maQuestRow[i].IsActivity = true;
					i ++;
				}
			}
		}
	}
	/// <summary>
	/// Sets IsActivity on every created row.
	/// </summary>
	private void ActivityRow(bool isActivity)
	{
		for (int i = 0; i < PageQuest.MAX_QUEST; ++i)
		{
			if (maQuestRow[i] != null)
				maQuestRow[i].IsActivity = isActivity;
		}
	}

	/// <summary>
	/// Creates the row for index i once and wires its callbacks; indices outside 0 to MAX_QUEST-1
	/// are ignored.
	/// </summary>
	private void Load_QuestRow_WithIndex(int i)
	{
		if (i < 0 || i >= PageQuest.MAX_QUEST) return;
		if (maQuestGameObj[i] == null)
		{
			// Example: row 2 sits at the group's position shifted left by WIDTH(308.57) and at y +
			// HEIGHT(264) - 2 * HEIGHT(218), matching mRowIntervalY.
			Vector3 pos = Group_Scroll.transform.position;
			pos.x -= WIDTH(308.57f);
			pos.y += HEIGHT(264);
			pos.y -= HEIGHT(218) * i;
			
			maQuestGameObj[i] = (GameObject) Instantiate(Resources.Load("04_PagePrefab/00_PmcWork/QuestUnit/QuestRow"));
			maQuestGameObj[i].AddComponent("QuestRow");
			maQuestGameObj[i].transform.parent = Group_Scroll.transform;
			maQuestGameObj[i].transform.position = pos;
			maQuestGameObj[i].transform.localScale = new Vector3(1f, 1f, 1f);
			
			maQuestRow[i] = (QuestRow) maQuestGameObj[i].GetComponent(typeof(QuestRow));
			maQuestRow[i].Delegate_QuestInfo = new IntValue_Delegate(Delegate_QuestInfo);
			maQuestRow[i].Delegate_Attack = new QuestRow.AttackButtonDelegate(Delegate_Attack);
			maQuestRow[i].Delegate_Attack_Pressed = new QuestRow.AttackButtonDelegate(Delegate_Attack_Pressed);
		}
	}
	///TUTORIAL
	private void Command_Reward_TutorialCompleate()
	{
		// Setting ci first lets success_Recv_Data recognise the reply and open the step 5 popup.
		ci = "Command_Reward_TutorialCompleate";
		WWWForm form = Util.Post(new string[]{
			"do", "hero",
			"cmd", "tutorial",
			"request", "r2:e1"
		});
		gm.URL(form);
	}
	private void Check_TutorialStart(QuestRow[] questRow)
	{
		var hero_level = HeroData.select_int("level");

		// Only a level-1 hero whose is_tutorial is 0 gets the tutorial; everyone else has the row
		// highlights removed.
		if(hero_level == 1 && HeroData.select_int("is_tutorial") == 0)
		{
			Popup_Tutorial_Start();
		}
		else
		{
			Destory_QuestGlow();
		}
	}

	/// <summary>
	/// Destroys each row's outline object and clears the reference, so later checks see null.
	/// </summary>
	private void Destory_QuestGlow()
	{
		foreach (QuestRow row in maQuestRow) {
			if(row != null && row.m_QuestOutLine != null)
			{
				Destroy(row.m_QuestOutLine.gameObject);
				row.m_QuestOutLine = null;
			}
		}
	}

	/// <summary>
	/// Tutorial steps 1 to 4 each show a popup and set ci so PopUp_disappear keeps the buttons
	/// locked.
	/// </summary>
	private void Popup_Tutorial_Start()
	{	
		tutorialStep = TutorialStep.Step_01;
		popAnnouncement_Small = (PopAnnouncement_Small) GMPop.Get("PopAnnouncement_Small");
		popAnnouncement_Small.m_Text_Title = "教程";
		popAnnouncement_Small.m_Text_Contents = "进入了\"光荣的开始\". 您所要执行的征程可在目录中查看.";
		gm.ShowPopUp("PopAnnouncement_Small", false, null);
		ci = "Popup_Tutorial";
	}
	private void Popup_TutorialStep_02()
	{	
		tutorialStep = TutorialStep.Step_02;
		popAnnouncement_Small = (PopAnnouncement_Small) GMPop.Get("PopAnnouncement_Small");
		popAnnouncement_Small.m_Text_Title = "教程";
		popAnnouncement_Small.m_Text_Contents = "确定开始征程吗.点击\"攻击\"按钮将开始征程.";
		gm.ShowPopUp("PopAnnouncement_Small", false, null);
		ci = "Popup_Tutorial";
	}
	private void Popup_TutorialStep_03()
	{
		tutorialStep = TutorialStep.Step_03;
		popAnnouncement_Small = (PopAnnouncement_Small) GMPop.Get("PopAnnouncement_Small");
		popAnnouncement_Small.m_Text_Title = "教程";
		popAnnouncement_Small.m_Text_Contents = "自此您的新手引导结束. 希望皇家骑士团能够给你带来快乐!";
		gm.ShowPopUp("PopAnnouncement_Small", false, null);
		ci = "Popup_Tutorial";
	}
	private void Popup_TutorialStep_04()
	{
		tutorialStep = TutorialStep.Step_04;
		popAnnouncement_Small = (PopAnnouncement_Small) GMPop.Get("PopAnnouncement_Small");
		popAnnouncement_Small.m_Text_Title = "新手提示";
		popAnnouncement_Small.m_Text_Contents = "提示：长按 “攻击” 按钮可进行自动攻击.";
		gm.ShowPopUp("PopAnnouncement_Small", false, null);
		ci = "Popup_Tutorial";
	}
	/// <summary>
	/// Shows the first row's outline and pushes its attack button 431 units forward in z, saving
	/// the original position for Quest_Tutorial_End.
	/// </summary>
	private void Popup_TutorialStep_05()
	{
		tutorialStep = TutorialStep.Step_05;
		if(maQuestRow[0].m_QuestOutLine != null)
		{
			maQuestRow[0].m_QuestOutLine.SetActiveRecursively(true);
			maQuestRow[0].m_QuestOutLineFadeSprite.StartFadeEvent(true, 1.0f);
			m_IniLocalPosition = maQuestRow[0].Btn_Attack.transform.localPosition;
			maQuestRow[0].Btn_Attack.transform.localPosition = new Vector3(m_IniLocalPosition.x, m_IniLocalPosition.y, m_IniLocalPosition.z - 431f);
		}
	}
	private Vector3 m_IniLocalPosition = Vector3.zero;
	/// <summary>
	/// Undoes Popup_TutorialStep_05 when the first tutorial attack starts.
	/// </summary>
	private void Quest_Tutorial_End()
	{
		mScroller.enable = true;
		if(maQuestRow[0].m_QuestOutLine != null)
		{
			maQuestRow[0].m_QuestOutLine.SetActiveRecursively(false);
			
			// A zero vector means the original position was never recorded, so the button and the
			// tutorial flag are left as they are.
			if(m_IniLocalPosition == Vector3.zero) return; //초기화 못했으면 패스
			
			maQuestRow[0].Btn_Attack.transform.localPosition = m_IniLocalPosition;
			Tutorial.Set_QestTutorial_End();
			Destory_QuestGlow();
		}
	}

	/// <summary>
	/// Scrolls to the offset saved in disappear and refreshes the visible rows; the stored value is
	/// then cleared so it is used only once.
	/// </summary>
	private void MoveToLastScrollPosition(){
		// 선택된 퀘스트존이 있으면 이동시키기
		if(selectQuestZoneNumber>0){
			mScroller.MoveToPosY(LastScrollPosition_y[selectQuestZoneNumber-1],0);
			Touch_Move();
			LastScrollPosition_y[selectQuestZoneNumber-1]=0;
		}
	}
}
