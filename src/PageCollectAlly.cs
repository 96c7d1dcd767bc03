/*
 * Shows the alliance members with the gold and mana collected from each, plus totals, and lets the
 * player start a collection. When the page appears, the "ally_collect_list" record from HeroData
 * is split into parallel name, gold and mana lists. One pooled row object per member is then
 * filled and laid out 50 units apart, and the scroller height is set from the row count. The
 * collect command posts a server request and tags it through ci, so success_Recv_Data can play a
 * sale sound before returning to the city page. The hidden scroll touch area is handed to the
 * scroller and the camera once, then destroyed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib;
using System.Net.Json;

public class PageCollectAlly : PageManager {

#region Data

	List<string> m_Ally_Collect_List;
	tk2dTextMesh m_Text_Support_HeroName;
	tk2dTextMesh m_Text_Total_GoldCollectAlly;
	tk2dTextMesh m_Text_Total_ManaCollectAlly;
	/// <summary>
	/// Member count derived from the raw list; it also decides which pooled rows stay visible and
	/// whether collecting sends a request.
	/// </summary>
	int m_TotlaAllyNumber;
	List<CollectAlly_Information> m_CollectAlly_InformationList;
	GameObject m_TextInfo_Area;
	List<string> m_AllyHeroNameList;
	List<ulong> m_AllyHeroCollectGoldList;
	List<ulong> m_AllyHeroCollectManaList;

	GameObject m_Button_CollectNow;
	GameObject m_Button_CollectNow_Deactive;
#endregion	

	private Scroller mScroller;
	
	/// <summary>
	/// Height given to the scroller, rebuilt as 50 per shown member, so 3 members give 150.
	/// </summary>
	private float mScrollHeight = 0f;
	
	private GameObject Dumy_TouchArea;
	
	public CameraControl Camera_Control;
	
	private void Awake() 
	{
		m_Text_Support_HeroName = this.FindComponent<tk2dTextMesh>("01_Text_Support_HeroName");
		m_Text_Total_GoldCollectAlly = this.FindComponent<tk2dTextMesh>("03_Text_Total_GoldCollectAlly");
		m_Text_Total_ManaCollectAlly = this.FindComponent<tk2dTextMesh>("05_Text_Total_ManaCollectAlly");
		m_TextInfo_Area = this.FindComponent<GameObject>("04_TextInfo_Area");

		m_Button_CollectNow = this.FindComponent<GameObject>("06_Button_CollectNow");
		m_Button_CollectNow_Deactive = this.FindComponent<GameObject>("06_Button_CollectNow_Deactive");
				
		mScroller = Util.AddComponent<Scroller>(this.gameObject, "04_TextInfo_Area");
		Dumy_TouchArea = Util.FindComponent<GameObject>(this.gameObject, "04_Scroll_TouchArea", false);
		Camera_Control = this.AddComponent<CameraControl>("05_Camera_Scroll");
		
		Camera_Control.gameObject.SetActiveRecursively(false);
		
		mScroller.enable = false;
		m_TextInfo_Area.SetActive(false);
	}
	
	public void InitScrollHeight()
	{
		mScroller.DimensionY = this.mScrollHeight;
		mScroller.Comit();
		mScroller.init();
	}
	
	private void MoveToCity() {
		SoundManager.SoundPlay_ByName("button_Touch");
		Camera_Control.Enable(false);
		gm.MoveToPage("PageCity", 0.25f);
	}

	/// <summary>
	/// Asks the server for page info only when select_time reports zero for "pginfo_time". It
	/// stores "60" for that timer first, so the following appearances skip the request until
	/// select_time reports zero again.
	/// </summary>
	public override void Post_Before_Appear() 
	{ 
		if(HeroData.select_time("pginfo_time") == 0)
		{
			HeroData.update("pginfo_time", "60");
			
			WWWForm form = Util.Post(new string[]{
				"request","pginfo",
			});			
			
			gm.URL (form);
		}
	}
	
	public override void willAppear() 
	{		
		m_TextInfo_Area.SetActive(false);
	}

	/// <summary>
	/// The active collect button shows only when the "collect_ally_time" timer reads zero;
	/// otherwise the inactive copy is shown instead.
	/// </summary>
	private void Set_CollectAAllyButtons() 
	{
		if(HeroData.select_time("collect_ally_time") == 0)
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
	
	private void Create_CollectAllyInformation() 
	{
		m_Ally_Collect_List = HeroData.select_list("ally_collect_list");
		if(m_Ally_Collect_List != null) 
		{
			// The first two entries are the totals and each member takes three entries (name,
			// gold, mana). So 8 entries give (8 - 2) / 3 = 2 members, at indexes 2-4 and 5-7, and
			// a trailing incomplete triple is dropped by the integer division.
			m_TotlaAllyNumber = (m_Ally_Collect_List.Count - 2) / 3;
			
			m_AllyHeroNameList = new List<string>();
			m_AllyHeroCollectGoldList = new List<ulong>();
			m_AllyHeroCollectManaList = new List<ulong>();
			
			for(int i=0; i<m_TotlaAllyNumber; i++)
			{
				m_AllyHeroNameList.Add( m_Ally_Collect_List[i * 3 + 2] ); m_AllyHeroCollectGoldList.Add( ulong.Parse( m_Ally_Collect_List[i * 3 + 3] ) ); m_AllyHeroCollectManaList.Add( ulong.Parse( m_Ally_Collect_List[i * 3 + 4] ) );
			}
		}
	}
	
	/// <summary>
	/// Rows are created or reused per member, filled and shown. Pooled rows beyond the current
	/// count are hidden rather than destroyed, so a shorter list after a longer one leaves the
	/// extra rows inactive.
	/// </summary>
	private void Create_Collect_CityInformations() {
		mScrollHeight = 0f;
		for(int iGetCityNum = 0; iGetCityNum < m_TotlaAllyNumber; iGetCityNum++) {
			CreateRow(iGetCityNum);
			
			mScrollHeight += 50f;
			
			m_CollectAlly_InformationList[iGetCityNum].HeroName = m_AllyHeroNameList[iGetCityNum];
			m_CollectAlly_InformationList[iGetCityNum].AllyCollectGold = m_AllyHeroCollectGoldList[iGetCityNum];
			m_CollectAlly_InformationList[iGetCityNum].AllyCollectMana = m_AllyHeroCollectManaList[iGetCityNum];
			m_CollectAlly_InformationList[iGetCityNum].StartClass();
			
			m_CollectAlly_InformationList[iGetCityNum].gameObject.SetActiveRecursively(true);
		}
		if(m_CollectAlly_InformationList != null)
		{
			for(int i=m_TotlaAllyNumber; i<m_CollectAlly_InformationList.Count; i++)
			{
				m_CollectAlly_InformationList[i].gameObject.SetActiveRecursively(false);
			}
		}
	}
	
	private UnityEngine.Object mCollectAlly_Information_Src = null;
	
	/// <summary>
	/// Builds the row for index only when the pool holds fewer than index + 1 rows, so existing
	/// rows are reused. The prefab is loaded once and cached, and the first pooled row's object
	/// becomes the clone source if that load yields nothing. New rows are parented under the text
	/// area at y = index * -50.
	/// </summary>
	private void CreateRow(int index) {
		CollectAlly_Information mSampleRow = null;
		
		GameObject gobj= null;
		
		if(m_CollectAlly_InformationList == null) {
			m_CollectAlly_InformationList = new List<CollectAlly_Information>();	
			
			if(mCollectAlly_Information_Src == null) mCollectAlly_Information_Src = Resources.Load("04_PagePrefab/City/CollectAlly_Information");
		}
		
		if(m_CollectAlly_InformationList.Count >= index + 1) {
			return;
		}
		
		if(mCollectAlly_Information_Src == null) mCollectAlly_Information_Src = m_CollectAlly_InformationList[0].gameObject;
		
		gobj = GameObject.Instantiate(mCollectAlly_Information_Src) as GameObject;		
		
		mSampleRow = gobj.GetComponent<CollectAlly_Information>();
		
		if(mSampleRow == null)
		{
			mSampleRow = gobj.AddComponent("CollectAlly_Information") as CollectAlly_Information;
		}
		
		mSampleRow.transform.parent = m_TextInfo_Area.transform;
		mSampleRow.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		mSampleRow.transform.localPosition = new Vector3(0f, index * -50, 0f);
		
		m_CollectAlly_InformationList.Add(mSampleRow);
	}

	private void Command_AllyCollect()
	{
		SoundManager.SoundPlay_ByName("AllyTax_View");
		
		if(m_TotlaAllyNumber == 0)
		{
			PopAnnouncement_Small mPopAnnouncement_SmallScript = ((PopAnnouncement_Small)GMPop.Get("PopAnnouncement_Small"));
			mPopAnnouncement_SmallScript.m_Text_Title = "告知"; mPopAnnouncement_SmallScript.m_Text_Contents = "同盟成员不存在.";
			gm.ShowPopUp("PopAnnouncement_Small", false);
		}
		else
		{
			HeroData.update("pginfo_time", "60");
			
			WWWForm form = Util.Post(new string[]{
				"do","town",
				"cmd","collectA",
				"request","pginfo:r2:cbI",
			});			
			// Tags the request so success_Recv_Data knows the reply belongs to a collect and plays
			// the sale sound.
			ci = "collectA";
			gm.URL (form);
		}
	}
	
	public void Move_TargetHeroInformation(string target_HeroName)
	{
		PageHeroInfo mScript = ((PageHeroInfo)GMPage.Get("PageHeroInfo", true));
		mScript.HeroName = target_HeroName;
		
		gm.MoveToPage("PageHeroInfo", 0.25f);
	}
	
	/// <summary>
	/// Order matters: the rows must be built before InitScrollHeight, because it reads the height
	/// that Create_Collect_CityInformations accumulates. Camera and scroller stay disabled until
	/// the page is fully rebuilt.
	/// </summary>
	public override void appear()
	{		
		m_TextInfo_Area.SetActive(true);
		
		Init_Camera_Scroll();
		
		Camera_Control.Enable(false);
		mScroller.enable = false;
		
		/////유저 공개 정보 호출
		Create_CollectAllyInformation();
		Create_Collect_CityInformations();
		
		/////동료목록숫자
		string ally_number = Util.StringBuild(new string[]{"同盟成员(", m_TotlaAllyNumber.ToString(), "人)"});
		EventManager.Change_TextMesh(m_Text_Support_HeroName, ally_number);
				
		if(m_Ally_Collect_List != null)
		{
			// Entries 0 and 1 are the gold and mana totals, formatted with group separators, so
			// 1234567 shows as "1,234,567" and 0 as "0".
			EventManager.Change_TextMesh(m_Text_Total_GoldCollectAlly, int.Parse( m_Ally_Collect_List[0] ).ToString("###,##0"));
			EventManager.Change_TextMesh(m_Text_Total_ManaCollectAlly, int.Parse( m_Ally_Collect_List[1] ).ToString("###,##0"));
		}
		else
		{
			EventManager.Change_TextMesh(m_Text_Total_GoldCollectAlly, string.Empty);
			EventManager.Change_TextMesh(m_Text_Total_ManaCollectAlly, string.Empty);
		}
		
		Set_CollectAAllyButtons();
		
		this.InitScrollHeight();
		SoundManager.SoundPlay_ByName("AllyTax_View");
		
		Camera_Control.Enable(true);
		mScroller.enable = true;
	}
	
	public override void disappear()
	{	
		Camera_Control.Enable(false);
		mScroller.enable = false;
		
		StatusData.IsTryPostTrue("PageCollectAlly");
	}
	
	public override void updatePage () {

	}
	
	/// <summary>
	/// Any server reply clears the tag and returns to the city page; only a collect reply plays the
	/// sound first.
	/// </summary>
	public override void success_Recv_Data() 
	{
		if(!string.IsNullOrEmpty(ci))
		{
			if(ci == "collectA")
			{
				SoundManager.Play("sell_Item");
			}
			ci = string.Empty;
		}
		gm.MoveToPage("PageCity", 0.25f);
	}
	
	/// <summary>
	/// Acts only while the dummy touch area still exists: it becomes the scroller's touch area and
	/// the camera's view area, then is destroyed and the field cleared, so later calls do nothing.
	/// </summary>
	private void Init_Camera_Scroll()
	{
		if (this.Dumy_TouchArea != null) {
			this.mScroller.touchArea = this.Dumy_TouchArea;
			this.mScroller.Delegate = this;
			this.Camera_Control.viewArea = this.Dumy_TouchArea;
			UnityEngine.Object.Destroy(this.Dumy_TouchArea);
			this.Dumy_TouchArea = null;
		}
	}
	
}
