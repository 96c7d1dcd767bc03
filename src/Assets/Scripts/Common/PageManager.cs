/*
 * Holds the per-page state that other pages and popups read and change: the command string ci
 * (also reachable as State), the previous and next page names, and the run and post flags. Whether
 * the top bar, hero state and bottom menu show is worked out from the class name unless a page
 * sets it explicitly. The static scale and offset turn 640x960 layout values into screen values
 * and stay at identity until ScreenScale and ScreenOffset are called. The virtual hooks are empty,
 * so a subclass overrides only the ones it needs.
 */
using UnityEngine;
using System.Collections.Generic;

// 모든 페이지(와 팝업)의 기반. GM 이 페이지를 바꿀 때 아래 가상 함수들을 부른다.
public class PageManager : MonoBehaviour
{
	// 게임에 들어가기 전 페이지들 : 위/아래 바를 보이지 않는다.
	private static readonly List<string> NO_BAR_PAGES = new List<string>()
	{
		"PageUrlInput", "PageLogo", "PageLoading", "PageLogin", "PageTerm", "PageServerList", "PageHeroList", "PageNewHero",
		"PageTopHeroProperityInfo", "PageDisplayHeroState", "PageBottomHeroMenu"
	};

	/// <summary>
	/// Defaults of scale 1 and offset 0 make WIDTH, HEIGHT, POSX and POSY return their input
	/// unchanged.
	/// </summary>
	private static float sScaleW = 1f, sScaleH = 1f, sOffsetX, sOffsetY;
	/// <summary>
	/// These are half of the 640x960 layout width and height.
	/// </summary>
	public static readonly float POS_ZERO_X = 320f;
	public static readonly float POS_ZERO_Y = 480f;

	/// <summary>
	/// Static, so every page and popup shares one reference; CheckTutorial fills it lazily.
	/// </summary>
	public static TutorialManager mTutorial;

	/// <summary>
	/// GMPage.Init puts this back to "none" for every cached page.
	/// </summary>
	public string ci = "none";
	public string PreCommand;
	public string NextPageName;
	public string PrePageName;
	public bool isPost = true;
	public bool isHide_HeroState_Deco;
	protected bool mIsRunning;

	/// <summary>
	/// Null means follow the class-name default; once a page sets a value, that value wins for that
	/// page.
	/// </summary>
	private bool? mIsShowTop, mIsShowState, mIsShowBottom;

	public GM gm
	{
		get { return GM.SharedManager; }
	}

	// 팝업이 NowPage.State 로 페이지의 ci 를 바꾼다.
	public string State
	{
		get { return ci; }
		set { ci = value; }
	}

	public bool IsRun
	{
		get { return mIsRunning; }
		set { mIsRunning = value; }
	}

	public bool IsPost_before_appear
	{
		get { return isPost; }
		set { isPost = value; }
	}

	private bool IsBarPage
	{
		// Matches on GetType().Name exactly, so PageLogin gets no bars, while a subclass with a
		// name not in the list gets all three.
		get { return !NO_BAR_PAGES.Contains(GetType().Name); }
	}
	public bool isShow_TopHeroProperity
	{
		get { return mIsShowTop ?? IsBarPage; }
		set { mIsShowTop = value; }
	}
	public bool isShow_HeroState
	{
		get { return mIsShowState ?? IsBarPage; }
		set { mIsShowState = value; }
	}
	public bool isShow_BottomMenu
	{
		get { return mIsShowBottom ?? IsBarPage; }
		set { mIsShowBottom = value; }
	}

	// 640x960 기준 좌표/크기를 화면에 맞춘다.
	public static void ScreenScale(float sw, float sh) { sScaleW = sw; sScaleH = sh; }
	/// <summary>
	/// Only positions take the offset; sizes are scaled alone. Example: scale 0.5 and offset 10
	/// give POSX(100) = 60 and WIDTH(100) = 50.
	/// </summary>
	public static void ScreenOffset(float ox, float oy) { sOffsetX = ox; sOffsetY = oy; }
	public static float WIDTH(float w) { return w * sScaleW; }
	public static float HEIGHT(float h) { return h * sScaleH; }
	public static float POSX(float x) { return x * sScaleW + sOffsetX; }
	public static float POSY(float y) { return y * sScaleH + sOffsetY; }

	/// <summary>
	/// Searches all descendants breadth-first by name, then falls back to a path lookup.
	/// </summary>
	public T FindComponent<T>(string name) where T : Object
	{
		return Util.FindComponent<T>(gameObject, name);
	}

	/// <summary>
	/// Unlike FindComponent, only a direct child or a path is looked up, and a missing component is
	/// added.
	/// </summary>
	public T AddComponent<T>(string name) where T : Object
	{
		return Util.AddComponent<T>(gameObject, name);
	}

	/// <summary>
	/// Equal counts as enough: gold 100 with need 100 returns true.
	/// </summary>
	public bool isEnoughGold(int need) { return HeroData.select_int("gold") >= need; }
	public bool isEnoughMana(int need) { return HeroData.select_int("mana") >= need; }
	public bool isEnoughCrystal(int need) { return HeroData.select_int("crystal") >= need; }

	// 이전 페이지가 정해져 있으면 그리로 돌아간다 : GM 의 뒤로 가기처럼 (스택에서 꺼내고, 떠나는 페이지는 넣지 않는다).
	public bool MoveTo_PrePagename()
	{
		if (string.IsNullOrEmpty(PrePageName)) return false;
		string page = PrePageName;
		// Cleared before moving, so a second call returns false until a new previous page is set.
		PrePageName = null;
		// Pops only when the top of the stack is the page being returned to; any other top is left
		// in place.
		if (GM.mPageStack.Count > 0 && page.Equals(GM.mPageStack.Peek())) GM.mPageStack.Pop();
		gm.IsBack = true;
		gm.MoveToPage(page);
		return true;
	}

	/// <summary>
	/// The manager is found by the object name TutorialManager and cached; if it is missing, each
	/// call searches again.
	/// </summary>
	public virtual void CheckTutorial()
	{
		if (mTutorial == null)
		{
			GameObject go = GameObject.Find("TutorialManager");
			if (go != null) mTutorial = go.GetComponent<TutorialManager>();
		}
		if (mTutorial != null) mTutorial.CheckCurPageTutorial("Page");
	}

	public virtual void willAppear() { }
	public virtual void appear() { }
	public virtual void disappear() { }
	public virtual void updatePage() { }
	public virtual void Post_Before_Appear() { }
	public virtual void Start_URL() { }
	public virtual void success_Recv_Data() { }
	public virtual void success_Recv_Data_2() { }
	public virtual void err_Recv_Data() { }
	public virtual void fail_Recv_Data() { }
	public virtual void PopUp_willAppear() { }
	public virtual void PopUp_appear() { }
	public virtual void PopUp_disappear() { }
	public virtual void Touch_Move() { }
	public virtual void Touch_End() { }
	public virtual void NumberKeyPad_Editting(string value) { }
}
