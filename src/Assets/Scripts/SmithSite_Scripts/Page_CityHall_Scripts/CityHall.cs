/*
 * Runs a city-hall panel for the city in Current_CityNumber, with two timed bars (build-time
 * reduction and glory-crystal crafting) and a destroy-city cost. Call_Etc_PopCityHall places or
 * slides the panel in, then Set_CityHallPage reads per-city values from HeroData and switches each
 * bar between an active layout (remaining time, gauge, percent, cancel button) and an idle one
 * (costs, start button). While a loaded duration is above zero, Update recomputes that bar's gauge
 * and percent every frame, and the Display_* methods ask PageCity to refresh or complete once the
 * alarm reaches zero. Button handlers forward requests to PageCity. close slides the panel down,
 * and ClosePage parks it off-screen, sharing PageCity.PageState, PageCity.m_bCheckClosingPage and
 * GM.SharedManager's button lock and back-button delegate with other pages.
 */
using UnityEngine;

public class CityHall : PageManager {
	int m_Current_CityNumber;
	CityHall GameMng;
	
	/// <summary>
	/// The start position is where the panel rests while shown; the end position, far out on x, is
	/// where ClosePage parks it.
	/// </summary>
	Vector3 m_StartPosition, m_EndPosition;
	
	// pageCity
	private PageCity pageCity;
	
	/// <summary>
	/// Each alarm's time is loaded from HeroData in Set_ReduceBuildBar or Set_MakeHeroCrystalBar;
	/// its setp value is what the remaining-time labels display.
	/// </summary>
	private Alarm reduceBuild_alarm = new Alarm();
	private Alarm craftCrystal_alarm = new Alarm();
	
	string m_build_Speed_Time;
	string m_honor_crystal_time;
	
	/// <summary>
	/// Both widths are passed to every Util.GageX call together with a fill fraction, so changing
	/// one alters both gauges.
	/// </summary>
	float FULL_GAGE_WIDTH = 16f;
	float EMPTY_GAGE_WIDTH = 1475f;

	public int Current_CityNumber
	{
		get {return m_Current_CityNumber;}
		set {m_Current_CityNumber = value;}
	}
	
	tk2dTextMesh m_Text_Reduce_BuildTime;
	tk2dTextMesh m_Text_Reduce_NextBuildTime;
	tk2dTextMesh m_Text_Reduce_BuildTimeGoldCost;
	tk2dTextMesh m_Text_HonorCrystal_ColdCost;
	tk2dTextMesh m_Text_HonorCrystal_ManaCost;
	GameObject m_CraftGloryCrystal_GoldImg;
	GameObject m_CraftGloryCrystal_ManaImg;
	tk2dTextMesh m_Text_DestoryCityColdCost;
	
	/// <summary>
	/// Fill fractions passed to Util.GageX. A value of 1 also makes the matching Display_* method
	/// redraw its label even when the alarm's update() returns false.
	/// </summary>
	float m_ReduceTimerObject;
	float m_CraftTimerObject;
	
	tk2dSlicedSprite m_SlicedSprite_ReduceBuild;
	tk2dSlicedSprite m_SlicedSprite_CraftCrystal;
	tk2dTextMesh m_Text_RedeceBuild_RemainTime;
	tk2dTextMesh m_Text_CraftGloryCrystal_RemainTime;
	tk2dTextMesh m_Text_ReduceTimePercent;
	tk2dTextMesh m_Text_CraftCrystalTimePercent;
	
	/// <summary>
	/// Durations stay as text from HeroData and must hold integer text, because Update parses them
	/// with int.Parse every frame. The "0" default keeps Update idle until Set_CityHallPage has
	/// loaded real values and set the pageCity field.
	/// </summary>
	string m_Build_SpeedDuration = "0";
	string m_honor_crystal_duration = "0";
	
	tk2dButton m_Button_BuildTimeDown_Excution;
	tk2dButton m_Button_BuildTimeDown_Excution_Cancle;
	GameObject m_BuildTimeDownGoldImg;
	
	GameObject m_Button_CraftGloryCrystal;
	GameObject m_Button_CraftGloryCrystal_Cancle;	
	
	GameObject m_Button_InfoBar;
	
	Transform m_test_transform;
	
	/// <summary>
	/// Caches child widgets by name once. Every Set_* and Display_* method uses these references,
	/// so renaming a child in the scene leaves them unset.
	/// </summary>
	void Awake()
	{
		m_StartPosition = new Vector3(320, 480, 800);
		m_EndPosition = new Vector3(5000, 480, 800);
		
		m_Text_Reduce_BuildTime = Util.FindComponent<tk2dTextMesh>(this.gameObject, "03_Text_Reduce_BuildTime");
		m_Text_Reduce_NextBuildTime = Util.FindComponent<tk2dTextMesh>(this.gameObject, "06_Text_Reduce_NextBuildTime");
		m_Text_Reduce_BuildTimeGoldCost = Util.FindComponent<tk2dTextMesh>(this.gameObject, "05_Text_Reduce_BuildTimeGoldCost");
		
		m_Text_HonorCrystal_ColdCost = Util.FindComponent<tk2dTextMesh>(this.gameObject, "06_Text_HonorCrystal_ColdCost");
		m_Text_HonorCrystal_ManaCost = Util.FindComponent<tk2dTextMesh>(this.gameObject, "08_Text_HonorCrystal_ManaCost");
		
		m_CraftGloryCrystal_GoldImg = Util.FindComponent<GameObject>(this.gameObject, "04_CraftGloryCrystal_GoldImg");
		m_CraftGloryCrystal_ManaImg = Util.FindComponent<GameObject>(this.gameObject, "07_CraftGloryCrystal_ManaImg");
		
		m_Text_DestoryCityColdCost = Util.FindComponent<tk2dTextMesh>(this.gameObject, "06_Text_DestoryCityColdCost");
		m_SlicedSprite_ReduceBuild = Util.FindComponent<tk2dSlicedSprite>(this.gameObject, "04_SlicedSprite_ReduceBuild");
		m_SlicedSprite_CraftCrystal = Util.FindComponent<tk2dSlicedSprite>(this.gameObject, "04_SlicedSprite_CraftCrystal");
		m_Text_RedeceBuild_RemainTime = Util.FindComponent<tk2dTextMesh>(this.gameObject, "09_Text_RedeceBuild_RemainTime");
		m_Text_CraftGloryCrystal_RemainTime = Util.FindComponent<tk2dTextMesh>(this.gameObject, "11_Text_CraftGloryCrystal_RemainTime");
		
		m_Button_BuildTimeDown_Excution = Util.FindComponent<tk2dButton>(this.gameObject, "07_Button_BuildTimeDown_Excution");
		
		m_Button_BuildTimeDown_Excution_Cancle = Util.FindComponent<tk2dButton>(this.gameObject, "07_Button_BuildTimeDown_Excution_Cancle");
		
		m_Text_ReduceTimePercent = Util.FindComponent<tk2dTextMesh>(this.gameObject, "05_Text_ReduceTimePercent");
		
		m_BuildTimeDownGoldImg = Util.FindComponent<GameObject>(this.gameObject, "04_BuildTimeDownGoldImg");
		
		m_Text_CraftCrystalTimePercent = Util.FindComponent<tk2dTextMesh>(this.gameObject, "05_Text_CraftCrystalTimePercent");
		
		m_Button_CraftGloryCrystal = Util.FindComponent<GameObject>(this.gameObject, "09_Button_CraftGloryCrystal");

			
		m_Button_CraftGloryCrystal_Cancle = Util.FindComponent<GameObject>(this.gameObject, "09_Button_CraftGloryCrystal_Cancle");
	}
	
	/// <summary>
	/// Looks up the info bar under PageCity on first use and caches it for later reads.
	/// </summary>
	private GameObject Button_InfoBar
	{
		get
		{
			if(m_Button_InfoBar == null)
			{
				PageCity pageCity = (PageCity)GMPage.Get("PageCity");
				m_Button_InfoBar = Util.FindComponent<GameObject>(pageCity.gameObject, "0300_Menu_Infobar");
			}	
			
			return m_Button_InfoBar;
		}
	}
		
	// Use this for initialization
	void Start ()
	{		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Example: duration "600" with alarm time 150 gives timer = (600 − 150) / 600 = 0.75. The
		// label then shows "75.00%", and the gauge gets 1 − 0.75 = 0.25.
		if(int.Parse(m_Build_SpeedDuration) > 0)
		{
			Display_ReduceBuildTimer();			
			float timer = (float.Parse(m_Build_SpeedDuration) - reduceBuild_alarm.time) / float.Parse(m_Build_SpeedDuration);
			m_ReduceTimerObject = 1f - timer;
			
			Util.GageX(m_SlicedSprite_ReduceBuild, m_ReduceTimerObject, FULL_GAGE_WIDTH, EMPTY_GAGE_WIDTH);
			EventManager.Change_TextMesh(m_Text_ReduceTimePercent, timer.ToString("#0.00%"));
			
			// Pinning the fraction at 1 makes the next frame's Display_ReduceBuildTimer take its
			// branch even if the alarm reports no change, so it keeps calling the refresh while
			// the duration stays above zero.
			if(reduceBuild_alarm.time <= 0)
			{
				m_ReduceTimerObject = 1;
			}
		}
		
		if(int.Parse(m_honor_crystal_duration) > 0)
		{
			Display_CraftCrystalTimer();
			
			float timer = (float.Parse(m_honor_crystal_duration) - craftCrystal_alarm.time) / float.Parse(m_honor_crystal_duration);
			m_CraftTimerObject = 1f - timer;
			Util.GageX(m_SlicedSprite_CraftCrystal, m_CraftTimerObject, FULL_GAGE_WIDTH, EMPTY_GAGE_WIDTH);
			EventManager.Change_TextMesh(m_Text_CraftCrystalTimePercent, timer.ToString("#0.00%"));
			
			if(craftCrystal_alarm.time <= 0)
			{
				m_CraftTimerObject = 1;
			}
		}
	}
	
	void Display_ReduceBuildTimer()
	{
		// The label is redrawn only when the alarm's update() returns true or the gauge fraction
		// is pinned at 1. setp is turned into text and parsed back to an int for Time_Display_All.
		if(reduceBuild_alarm.update() || m_ReduceTimerObject == 1)
		{
			string Remain_Time_Second = reduceBuild_alarm.setp.ToString();
			EventManager.Change_TextMesh(m_Text_RedeceBuild_RemainTime, EventManager.Time_Display_All(int.Parse(Remain_Time_Second)));
			
			if(reduceBuild_alarm.time <= 0)
			{
				// pageCity is set in Set_CityHallPage. This branch is reachable only after that
				// call, because only that call loads a nonzero duration.
				pageCity.Request_Refresh_CityHallInfomation();
			}
		}
	}
	
	void Display_CraftCrystalTimer()
	{
		if(craftCrystal_alarm.update() || m_CraftTimerObject == 1)
		{
			string Remain_Time_Second = craftCrystal_alarm.setp.ToString();
			EventManager.Change_TextMesh(m_Text_CraftGloryCrystal_RemainTime, EventManager.Time_Display_All(int.Parse(Remain_Time_Second)));
			
			if(craftCrystal_alarm.time <= 0)
			{
				// Runs when the crafting alarm reaches zero. Like the build branch, it repeats
				// each frame while the pinned fraction and a nonzero duration remain.
				pageCity.Request_CompleateCraftCrystal();
			}
		}
	}
	
	/// <summary>
	/// Unconditional version of the label update, used right after switching to the active layout
	/// so the label is filled before the first Update.
	/// </summary>
	void Display_ReduceBuildTimer_Fist()
	{
		string Remain_Time_Second = reduceBuild_alarm.setp.ToString();
		EventManager.Change_TextMesh(m_Text_RedeceBuild_RemainTime, EventManager.Time_Display_All(int.Parse(Remain_Time_Second)));
	}
	
	/// <summary>
	/// With _isShow true, the panel is claimed as "CityHall" only when no other page state is open.
	/// It then drops 430 below the start position and tweens up with buttons locked; otherwise it
	/// snaps to the start position. With _isShow false, only the contents are refreshed, and the
	/// lock and back button are released if CityHall is the open state.
	/// </summary>
	public void Call_Etc_PopCityHall(bool _isShow = true)
	{
		SoundManager.SoundPlay_ByName("City_Hall_View");
		this.gameObject.SetActiveRecursively(true);
		this.gameObject.transform.position = m_StartPosition;
		
		if(_isShow == true)
		{
			if(PageCity.PageState == null)
			{
				PageCity.PageState = "CityHall";
				PageCity pageCity = (PageCity)GMPage.Get("PageCity");
				
				this.gameObject.transform.localPosition = new Vector3(m_StartPosition.x, m_StartPosition.y - 430 , m_StartPosition.z); 
				
				GM.SharedManager.isLockAllButtons = true;
				PageCity.m_bCheckClosingPage	= true;
				// iTween finds the oncomplete handler by method name on this object, so renaming
				// Oncomplete_iTweenMoveBy would leave all buttons locked after the slide.
				iTween.MoveBy(this.gameObject, iTween.Hash("delay", 0, "y", PageManager.HEIGHT(430f), "easeType", "easeOutSine", "oncomplete", "Oncomplete_iTweenMoveBy", "time", 0.3f));				
			}
			else
			{
				this.gameObject.transform.position = m_StartPosition;
			}
		}
		
		Set_CityHallPage();
		
		if(_isShow == false)
		{
			this.gameObject.transform.localPosition = new Vector3(m_StartPosition.x, m_StartPosition.y - 430 , m_StartPosition.z); 
			
			if(PageCity.PageState != null && PageCity.PageState.Equals("CityHall") == true)
			{
				GM.SharedManager.Delegate_BackButton 	= null;
				GM.SharedManager.isLockAllButtons 		= false;
				
				this.gameObject.transform.position = m_StartPosition;
			}
		}		
		else
		{			
			// Routes the device back button to the parameterless close, which refreshes PageCity
			// and slides the panel out.
			GM.SharedManager.Delegate_BackButton = new GM.DelegateBackButton(close);
		}
	}
	
	void Oncomplete_iTweenMoveBy()
	{
		GM.SharedManager.isLockAllButtons = false;
	}
	
	void Set_CityHallPage()
	{
		// Stores the page in the field that the timers and the start and cancel handlers use.
		pageCity = (PageCity)GMPage.Get("PageCity");
		
		Set_ReduceBuildBar();
		Set_MakeHeroCrystalBar();
		Set_DistroyCityBar();
	}
	
	/// <summary>
	/// Costs come from fixed HeroData keys, while duration and remaining time are keyed by city
	/// number; for city 3 the duration key is "city/honor_crystal_duration/3".
	/// </summary>
	void Set_MakeHeroCrystalBar()
	{
		string honor_crystal_cost_gold = HeroData.select("honor_crystal_cost_gold", false);
		string honor_crystal_cost_mana = HeroData.select("honor_crystal_cost_mana", false);

		m_honor_crystal_duration = HeroData.select(Util.SB("city/honor_crystal_duration/", m_Current_CityNumber.ToString()), false);
		//해금되기까지 남은 시간
		craftCrystal_alarm.time = HeroData.select_time(Util.SB("city/honor_crystal_time/", m_Current_CityNumber.ToString()), true, false);

		EventManager.Change_TextMesh(m_Text_HonorCrystal_ColdCost, honor_crystal_cost_gold);
		EventManager.Change_TextMesh(m_Text_HonorCrystal_ManaCost, honor_crystal_cost_mana);

		// 활성화 	
		if(float.Parse(m_honor_crystal_duration) > 0)
		{
			Set_ActiveCraftCrystal();
			Display_CraftCrystalTimer_First();
		}
		else
		{
			Set_DisactiveCraftCrystal();
		}
	}
	
	/// <summary>
	/// Hides the costs and start button and shows the timer widgets and cancel button. The gauge is
	/// drawn with whatever m_CraftTimerObject last held.
	/// </summary>
	void Set_ActiveCraftCrystal()
	{
		m_Text_HonorCrystal_ColdCost.transform.gameObject.SetActiveRecursively(false);
		m_Text_HonorCrystal_ManaCost.transform.gameObject.SetActiveRecursively(false);
		
		m_CraftGloryCrystal_GoldImg.SetActiveRecursively(false);
		m_CraftGloryCrystal_ManaImg.SetActiveRecursively(false);
		
		m_Text_CraftGloryCrystal_RemainTime.transform.gameObject.SetActiveRecursively(true);	
		m_Text_CraftCrystalTimePercent.transform.gameObject.SetActiveRecursively(true);	
		
		m_Button_CraftGloryCrystal.SetActiveRecursively(false);
		m_Button_CraftGloryCrystal_Cancle.SetActiveRecursively(true);
		
		Util.GageX(m_SlicedSprite_CraftCrystal, m_CraftTimerObject, FULL_GAGE_WIDTH, EMPTY_GAGE_WIDTH);
		m_SlicedSprite_CraftCrystal.transform.gameObject.SetActiveRecursively(true);
	}
	
	void Display_CraftCrystalTimer_First()
	{
		string Remain_Time_Second = craftCrystal_alarm.setp.ToString();
		EventManager.Change_TextMesh(m_Text_CraftGloryCrystal_RemainTime, EventManager.Time_Display_All(int.Parse(Remain_Time_Second)));
	}
	
	/// <summary>
	/// Inverse of Set_ActiveCraftCrystal. Every widget toggled there is toggled back here, except
	/// the gauge, which is hidden but not redrawn.
	/// </summary>
	void Set_DisactiveCraftCrystal()
	{
		m_Text_HonorCrystal_ColdCost.transform.gameObject.SetActiveRecursively(true);
		m_Text_HonorCrystal_ManaCost.transform.gameObject.SetActiveRecursively(true);
		
		m_CraftGloryCrystal_GoldImg.SetActiveRecursively(true);
		m_CraftGloryCrystal_ManaImg.SetActiveRecursively(true);
		
		m_Text_CraftGloryCrystal_RemainTime.transform.gameObject.SetActiveRecursively(false);
		m_Text_CraftCrystalTimePercent.transform.gameObject.SetActiveRecursively(false);
			
		m_Button_CraftGloryCrystal.SetActiveRecursively(true);
		m_Button_CraftGloryCrystal_Cancle.SetActiveRecursively(false);
		m_SlicedSprite_CraftCrystal.transform.gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// The destroy cost comes from the static table rather than HeroData, so it does not vary with
	/// the city number.
	/// </summary>
	void Set_DistroyCityBar()
	{
		string honor_crystal_cost_gold = TableData.select("pr", "101", "value");
		EventManager.Change_TextMesh(m_Text_DestoryCityColdCost, honor_crystal_cost_gold);
	}
	
	/// <summary>
	/// Fetches PageCity itself instead of using the field, so it works even before Set_CityHallPage
	/// has run.
	/// </summary>
	public void DestroyCity()
	{
		PageCity pageCity = (PageCity)GMPage.Get("PageCity");
		pageCity.Request_DestroyCity();
	}
	
	/// <summary>
	/// Relies on the pageCity field, so Set_CityHallPage must have run first.
	/// </summary>
	void Pop_ConfirmDestroyCity()
	{
		pageCity.Pop_ConfirmDestroyCity();
	}
	
	/// <summary>
	/// Current, next and gold values are keyed by city number. The duration decides the layout, and
	/// the alarm time seeds the countdown.
	/// </summary>
	void Set_ReduceBuildBar()
	{
		string curr = HeroData.select( Util.SB("city/build_speed/", m_Current_CityNumber.ToString()), false );
		string cur = Util.SB(" 减少建设时间", curr, "秒");
		
		string next_curr = HeroData.select( Util.SB("city/build_speed_next/", m_Current_CityNumber.ToString()), false );
		string next = Util.SB("下一 ", next_curr);
		
		string costGold = HeroData.select( Util.SB("city/build_speed_gold/", m_Current_CityNumber.ToString()), false );
		
		// 할인중인지 체크
		m_Build_SpeedDuration = HeroData.select( Util.SB("city/build_speed_duration/", m_Current_CityNumber.ToString()), false );	
		// 할인 끝나기까지 남은 시간 등록
		reduceBuild_alarm.time = HeroData.select_time(Util.SB("city/build_speed_time/", m_Current_CityNumber.ToString()), true, false);

		EventManager.Change_TextMesh(m_Text_Reduce_BuildTime, cur);
		EventManager.Change_TextMesh(m_Text_Reduce_NextBuildTime, next);
		EventManager.Change_TextMesh(m_Text_Reduce_BuildTimeGoldCost, costGold);

		// 활성화 	
		if(float.Parse(m_Build_SpeedDuration) > 0)
		{
			Set_ActiveReduceBuildTime();
			Display_ReduceBuildTimer_Fist();
		}
		else
		{
			Set_DeactiveReduceBuildTime();
		}
	}

	/// <summary>
	/// Active layout: hides the next-value label, gold cost, gold icon and start button, and shows
	/// the remaining-time label, gauge, percent and cancel button.
	/// </summary>
	void Set_ActiveReduceBuildTime()
	{
		m_Text_Reduce_NextBuildTime.transform.gameObject.SetActiveRecursively(false);
		m_Text_Reduce_BuildTimeGoldCost.transform.gameObject.SetActiveRecursively(false);

		m_Text_RedeceBuild_RemainTime.transform.gameObject.SetActiveRecursively(true);	

		Util.GageX(m_SlicedSprite_ReduceBuild, m_ReduceTimerObject, FULL_GAGE_WIDTH, EMPTY_GAGE_WIDTH);
		m_SlicedSprite_ReduceBuild.transform.gameObject.SetActiveRecursively(true);

		m_Button_BuildTimeDown_Excution.transform.gameObject.SetActiveRecursively(false);
		m_Button_BuildTimeDown_Excution_Cancle.transform.gameObject.SetActiveRecursively(true);

		m_Text_ReduceTimePercent.transform.gameObject.SetActiveRecursively(true);			

		m_BuildTimeDownGoldImg.SetActiveRecursively(false);
	}

	/// <summary>
	/// Exact inverse of Set_ActiveReduceBuildTime, used when the duration is zero or below.
	/// </summary>
	void Set_DeactiveReduceBuildTime()
	{
		m_Text_Reduce_NextBuildTime.transform.gameObject.SetActiveRecursively(true);
		m_Text_Reduce_BuildTimeGoldCost.transform.gameObject.SetActiveRecursively(true);

		m_Text_RedeceBuild_RemainTime.transform.gameObject.SetActiveRecursively(false);
		m_SlicedSprite_ReduceBuild.transform.gameObject.SetActiveRecursively(false);

		m_Button_BuildTimeDown_Excution.transform.gameObject.SetActiveRecursively(true);
		m_Button_BuildTimeDown_Excution_Cancle.transform.gameObject.SetActiveRecursively(false);

		m_Text_ReduceTimePercent.transform.gameObject.SetActiveRecursively(false);			

		m_BuildTimeDownGoldImg.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Resets the fraction to 1 before the request, so the next active layout starts its gauge from
	/// that value and the label is forced to redraw.
	/// </summary>
	void Start_ReduceBuildTime()
	{
		m_ReduceTimerObject = 1;		
		pageCity.Request_Start_ReduceBuildTime();
	}
	
	void Cancle_ReduceBuildTime()
	{
		m_ReduceTimerObject = 1;		
		pageCity.Request_Cancle_ReduceBuildTime();
	}
	
	/// <summary>
	/// Same reset as the build handlers, applied to the crafting gauge before asking PageCity to
	/// start crafting.
	/// </summary>
	void Start_CraftCrystal()
	{
		m_CraftTimerObject = 1;
		pageCity.Request_Start_CraftCrystal();
	}
	
	void Cancle_CraftCrystal()
	{
		m_CraftTimerObject = 1;
		pageCity.Request_Cancle_CraftCrystal();
	}
	
	/// <summary>
	/// Serves as the iTween oncomplete target from close. It parks the panel and clears the page
	/// state only when PageCity allows closing, but it always clears the back button and the button
	/// lock.
	/// </summary>
	void ClosePage()
	{
		if(PageCity.m_bCheckClosingPage == true)
		{
			this.gameObject.transform.position 		= m_EndPosition;
			PageCity.PageState = null;
		}
		
		GM.SharedManager.Delegate_BackButton 	= null;
		GM.SharedManager.isLockAllButtons 		= false;
	}
	
	/// <summary>
	/// Back-button entry point: releases the lock, then closes with a data refresh and the
	/// slide-out.
	/// </summary>
	public void close()
	 {
		GM.SharedManager.isLockAllButtons 		= false;
		this.close(true,true);
	}
	
	/// <summary>
	/// Buttons stay locked from here until ClosePage runs, either at once or when the 0.6-second
	/// slide of −430 finishes.
	/// </summary>
	public void close(bool bCheck_UpdateNecessity, bool bCheck_MoveToCityHallTab)
	{
		if(bCheck_UpdateNecessity == true)
		{
			Update_PageData();
		}

		GM.SharedManager.isLockAllButtons = true;

		if(bCheck_MoveToCityHallTab == true)
		{
			iTween.MoveBy(this.gameObject, iTween.Hash("delay", 0, "y", PageManager.HEIGHT(-430f), "easeType", "easeOutSine", "oncomplete", "ClosePage", "time", 0.6f));
		}
		
		else
		{
			ClosePage();
		}
	}
	
	/// <summary>
	/// Asks PageCity to rebuild its own page, so values changed here show once the panel closes.
	/// </summary>
	public void Update_PageData()
	{
		PageCity pageCity = (PageCity)GMPage.Get("PageCity");
		pageCity.Update_CityPage();
	}
}
