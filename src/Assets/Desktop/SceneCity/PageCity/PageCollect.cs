/*
 * Lists each owned city with its collectable gold and mana, sums them into two totals, and sends a
 * collect command to the server. The caller sets CityCount, CityNumberList and CityNames before
 * appear; appear then reads per-city amounts from HeroData, fills a pool of rows under the scroll
 * area and updates the totals and the collect button. Rows are created once and reused, and unused
 * rows are hidden. After the server reply, success_Recv_Data plays a sound if the collect was sent
 * and returns to the city page.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageCollect : PageManager {
	private int					m_CurrentCityNumber;
	private int					m_CityCount;
	private List<int>			m_CityNumberList;
	private List<string>		m_CityNames;
	private List<Collect_CityInformation> m_Collect_CityInformationList; 
	
	private tk2dTextMesh		m_Text_OwnCity;
	private GameObject			m_TextInfo_Area;
	
	private tk2dTextMesh		m_Text_Total_GoldCollect;
	private tk2dTextMesh		m_Text_Total_ManaCollect;			
	private List<ulong>			m_City_ColletGoldList;
	private List<ulong>			m_City_ColletManaList;
	/// <summary>
	/// Running totals. appear adds onto them, and only disappear sets them back to zero.
	/// </summary>
	private ulong				m_Total_GoldCollect = 0;
	private ulong				m_Total_ManaCollect = 0;
	
	private GameObject			m_Button_CollectNow;
	private	GameObject			m_Button_CollectNow_Deactive;
	
	private Scroller mScroller;                //	TextInfo_Area에 해당하는 스크롤러..
	private GameObject mTouchArea;
	private float mScrollHeight;               //	TextInfo_Area의 높이?
	
	public CameraControl Camera_Control;       //	TextInfo_Area를 부드럽게 이동하는기능...
	
	public int CurrentCityNumber
	{
		get {return m_CurrentCityNumber;}
		set {m_CurrentCityNumber = value;}
	}
	public int CityCount
	{
		get {return m_CityCount;}
		set {m_CityCount = value;}
	}
	public List<int> CityNumberList
	{
		get {return m_CityNumberList;}
		set {m_CityNumberList = value;}
	}
	public List<string> CityNames
	{
		get {return m_CityNames;}
		set {m_CityNames = value;}
	}
	// Use this for initialization
	void Awake () 
	{	
		m_Text_OwnCity = FindComponent<tk2dTextMesh>("01_Text_OwnCity");
		m_TextInfo_Area = FindComponent<GameObject>("04_TextInfo_Area");
		
		m_Text_Total_GoldCollect = FindComponent<tk2dTextMesh>("03_Text_Total_GoldCollect");
		m_Text_Total_ManaCollect = FindComponent<tk2dTextMesh>("05_Text_Total_ManaCollect");
		
		m_Button_CollectNow      = FindComponent<GameObject>("06_Button_CollectNow");
		m_Button_CollectNow_Deactive = FindComponent<GameObject>("06_Button_CollectNow_Deactive");
		
		mScroller   = Util.AddComponent<Scroller>(gameObject, "04_TextInfo_Area");
		mTouchArea  = Util.FindComponent<GameObject>(gameObject, "04_Scroll_TouchArea");
		Camera_Control = AddComponent<CameraControl> ("05_Camera_Scroll");
		Camera_Control.gameObject.SetActiveRecursively(false);	
		mScroller.enable = false;
	}
	
	public void InitScrollTouchArea()
	{
		if (mTouchArea != null)
		{
			mScroller.touchArea = mTouchArea;
			Destroy(mTouchArea);
			mTouchArea = null;
		}
	}
	
	public void InitScrollHeight()
	{
		mScroller.DimensionY   = mScrollHeight;
		mScroller.Comit();
		mScroller.init();
	}

	void MoveToCity()
	{
		SoundManager.SoundPlay_ByName("button_Touch");
		Camera_Control.Enable (false);
		gm.MoveToPage("PageCity", 0.25f);
	}
	
	public override void willAppear()
	{
		// The scroll area is hidden until appear rebuilds it.
		mScroller.gameObject.SetActive(false);
	}
	
	public override void appear()
	{
		mScroller.gameObject.SetActive(true);
		Init_Camera_Scroll();
		// Input stays off while the rows and totals are rebuilt, and is switched back on only at
		// the end.
		Camera_Control.Enable(false);
		mScroller.enable = false;
		// Shows the city count in parentheses, so with CityCount 3 it ends in "(3)".
		string ownCity = "持有城池(" + m_CityCount.ToString() + ")";
		// Must run before Create_Collect_CityInformations, which reads the per-city lists built
		// here.
		Create_CityInfoList();
		Create_Collect_CityInformations();	
		EventManager.Change_TextMesh(m_Text_OwnCity, ownCity);
		// Adds thousands separators, so 1234567 shows as "1,234,567" and 0 shows as "0".
		EventManager.Change_TextMesh(m_Text_Total_GoldCollect, m_Total_GoldCollect.ToString("###,##0"));
		EventManager.Change_TextMesh(m_Text_Total_ManaCollect, m_Total_ManaCollect.ToString("###,##0"));
		Set_CollectButtons();
		InitScrollTouchArea();
		InitScrollHeight();
		SoundManager.SoundPlay_ByName("Tax_View");
		Camera_Control.Enable(true);
		mScroller.enable = true;			
	}
	
	private void Set_CollectButtons ()
	{	
		// The active collect button is shown only when collect_time reads zero. Otherwise the
		// inactive one is shown.
		if (HeroData.select_time("collect_time", true) == 0)
		{
			m_Button_CollectNow.SetActiveRecursively(true);
			m_Button_CollectNow_Deactive.SetActiveRecursively(false);
		}
		else
		{
			m_Button_CollectNow.SetActiveRecursively(false);
			m_Button_CollectNow_Deactive.SetActiveRecursively(true);
		}
	}
	
	private void Create_CityInfoList ()
	{	
		m_City_ColletGoldList = new List<ulong>();
		m_City_ColletManaList = new List<ulong>();
		
		// Each city's stored amount goes through ulong.Parse, so a missing or non-numeric value
		// throws.
		foreach (int City in m_CityNumberList)
		{
			m_City_ColletGoldList.Add(ulong.Parse(HeroData.select("city/collect_gold/" + City.ToString())));
			m_City_ColletManaList.Add(ulong.Parse(HeroData.select("city/collect_mana/" + City.ToString())));
		}
		
		foreach (ulong City_ManaCount in m_City_ColletGoldList)
			m_Total_GoldCollect = m_Total_GoldCollect + City_ManaCount;
		foreach (ulong City_GoldCount in m_City_ColletManaList)
			m_Total_ManaCollect = m_Total_ManaCollect + City_GoldCount;
	}
	
	private void Create_Collect_CityInformations ()
	{
		// Each shown city adds 50 to the scroll height, matching the 50-unit row spacing in
		// CreateRow. Three cities give a height of 150.
		mScrollHeight = 0;
		for (int i = 0; i < m_CityCount; ++i)
		{
			CreateRow(i);
			mScrollHeight = mScrollHeight + 50;
			m_Collect_CityInformationList[i].CityNumber = m_CityNumberList[i];	
			m_Collect_CityInformationList[i].CityName = m_CityNames[i];
			m_Collect_CityInformationList[i].CityCollectGold = m_City_ColletGoldList[i];	
			m_Collect_CityInformationList[i].CityCollectMana = m_City_ColletManaList[i];
			m_Collect_CityInformationList[i].StartClass();
			
			m_Collect_CityInformationList[i].gameObject.SetActiveRecursively(true);	
		}	
		// Rows left over from an earlier visit with more cities are hidden, not destroyed.
		for (int i = m_CityCount; i < m_Collect_CityInformationList.Count; ++i)
		{
			m_Collect_CityInformationList[i].gameObject.SetActiveRecursively(false);	
		}	
	}
	
	private void CreateRow(int index)
	{
		Collect_CityInformation row = null;
		GameObject go = null;
		Object original = null;
		
		if(m_Collect_CityInformationList == null)
		{
			m_Collect_CityInformationList = new List<Collect_CityInformation>();
			original = Resources.Load("04_PagePrefab/City/Collect_CityInformation");
		}
		
		// A row at this index already exists, so it is reused.
		if(m_Collect_CityInformationList.Count >= index+1)
			return;
		
		// After the first row exists, new rows are cloned from row 0 and the prefab is not loaded
		// again.
		if(original == null) // there is a copy the original.
			original = m_Collect_CityInformationList[0].gameObject;
		
		
		go  = Instantiate(original) as GameObject;
		row = go.GetComponent<Collect_CityInformation>();
		
		if(row == null)
			row = go.AddComponent("Collect_CityInformation") as Collect_CityInformation;
		
		row.transform.parent = m_TextInfo_Area.transform;
		row.transform.localScale = new Vector3 (1, 1, 1);	
		// Rows stack downward from the top: index 0 at y 0, index 2 at y -100.
		row.transform.localPosition = new Vector3(0, index * -50, 0);
		
		m_Collect_CityInformationList.Add(row);
	}
	
	void Command_Collect()
	{
		SoundManager.SoundPlay_ByName("Tax_View");
		WWWForm form = Util.Post("do", "town", "cmd", ("collect:" + m_CurrentCityNumber.ToString()), "request", "cbI:r2");
		// ci is set only when gm.URL accepts the request. success_Recv_Data uses it to decide
		// whether to play the collect sound.
		if(gm.URL(form)) ci = "collect";
	}
	
	public override void disappear ()
	{
		m_Total_GoldCollect = 0;
		m_Total_ManaCollect = 0;
	}

	public override void success_Recv_Data()
	{
		if(!string.IsNullOrEmpty(ci))
		{
			if(ci == "collect") SoundManager.Play("sell_Item");
			ci = string.Empty;
		}
		
		// Whatever was sent, a reply sends the player back to the city page.
		StatusData.IsTryPostFalse("PageCity");
		gm.MoveToPage("PageCity", 0.25f);
	}
	
	private void Init_Camera_Scroll()
	{
		if(mTouchArea != null)
		{	
			mScroller.touchArea = mTouchArea;
			mScroller.Delegate  = this;
			
			Camera_Control.viewArea = mTouchArea;
			Destroy(mTouchArea);
			mTouchArea = null;
		}
	}
}
