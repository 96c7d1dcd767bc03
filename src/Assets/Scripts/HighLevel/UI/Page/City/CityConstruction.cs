using UnityEngine;
using System.Collections.Generic;

/********* 방어시설 확장 페이지 클래스 구현  *****/

public class CityConstruction : PageManager {
	/// <summary>
	/// Every name, level and file list must hold at least this many entries, because they are
	/// indexed from 0 to 9.
	/// </summary>
	private const int MAX_TOWER = 10;			//개체 화할 건물 수

	private int m_Current_CityNumber;			//현재 방어시설 타워의 수
	private Vector3 m_StartPosition;			//팝업되기 전 위치
	private Vector3 m_EndPosition;				//닫힌 후 위치
	
	private PageCity pageCity;					//팝업시킨 PageCity.cs 오브젝트

	private GameObject m_CityBuildings;			//개체화되 건물들의 그룹
	private List<CityBuilding> m_CityBuildingList;	//방어시설 리스트 - 위에꺼를 가져왔음.

	//성장 상황에 따른 아이템을 가지는 리스트.
	private List<string> m_BuildingNameList_Kor;
	private List<string> m_BuildingNameList_Eng;
	private List<int> m_BuildingMaxLevelList;
	private List<string> m_BuildingFileNameList;

	/// <summary>
	/// Static so CityBuilding can reach it through CityConstruction.scroller. The most recent Awake
	/// replaces it.
	/// </summary>
	private static Scroller mScroller;		//스크롤을 관장하는 변수
	private GameObject mTouchArea;			//드래그를 하기 위한 터치영역
	private float mScrollHeight;			//스크롤 높이
	private PageCity mCityObj;				//PageCity 오브젝트를 가지는 오브젝트.

	public int Current_CityNumber {			//현재 방어시설 타워의 수의 속성 셋,겟
		get {
			return m_Current_CityNumber;
		}
		set {
			m_Current_CityNumber = value;
		}
	}

	public static Scroller scroller {		//스크롤바 변수의 속성
		get {
			return mScroller;
		}
	}

	private void Awake() {
		m_StartPosition = new Vector3(320f, 480f, 1170f);						//팝업의 시작 위치
		m_EndPosition = new Vector3(5000, 480f, 450f);						//팝업 닫힌 후 위치

		m_CityBuildings = Util.FindComponent<GameObject>(gameObject, "01_CityBuildings");
		mScroller = Util.AddComponent<Scroller>(gameObject, "01_CityBuildings");	//CityBuildings 를 건물 리스트 만큼 개체화하는 스크롤러

		mTouchArea = Util.FindComponent<GameObject>(gameObject, "03_Scroll_TouchArea");
		//************** manage ***************************
		if (mCityObj == null) {
			// Looks the page up by its instance name. If no such object exists, mCityObj cannot be
			// resolved.
			GameObject CityObj = GameObject.Find("PageCity(Clone)");
			mCityObj = Util.FindComponent<PageCity> (CityObj);
		}
		//*************************************************
	}

	/// <summary>
	/// The area is handed to the scroller and then destroyed. Nulling it makes repeat calls do
	/// nothing.
	/// </summary>
	public void InitScrollTouchArea() {
		if (mTouchArea != null) {
			mScroller.touchArea = mTouchArea;
			Destroy (mTouchArea);
			mTouchArea = null;
		}
	}

	/// <summary>
	/// mScrollHeight is 0 until CreateBuildings runs; ten rows give 2190.
	/// </summary>
	public void InitScrollHeight() {
		mScroller.DimensionY = mScrollHeight;
		mScroller.Comit ();
		mScroller.init ();
	}
	
	//만약 방어시벨 팝업 창이 없을 시,PageCity.cs 에서 방어시침 창 Object 정보를 받아서 띄운다.
	//방어시설 팝업창 띄우면서 딜레이 줘서 터치 차단하기.
	public void Call_Etc_PopCityConstruction() {
		// The slide-in only runs when no page state is set. The page is placed 640 below, then
		// moved up 640 over 0.5 s. Buttons stay locked until Oncomplete_iTweenMoveBy.
		if (PageCity.PageState == null) {
			gameObject.SetActiveRecursively (true);
			PageCity.PageState = "CityConstruction";
			gameObject.transform.position = m_StartPosition;
			gameObject.transform.localPosition = new Vector3(m_StartPosition.x, m_StartPosition.y - 640, m_StartPosition.z);
			GM.SharedManager.isLockAllButtons = true;
			PageCity.m_bCheckClosingPage = false;
			iTween.MoveBy (gameObject, iTween.Hash("y", HEIGHT(640), "easeType", "easeOutSine", 
			                                       "oncomplete", "Oncomplete_iTweenMoveBy", "time", 0.5f));
		}

		// The lists are rebuilt on every call. They must exist before Set_CityBuildings indexes
		// them.
		Create_BuildingName_Kor ();
		Create_BuildingName_Eng ();
		Create_BuildingMaxLevelList ();
		Create_BuildingFileNameList ();

		Set_CityBuildings ();

		InitScrollTouchArea();
		mScroller.enable = true;

		GM.SharedManager.Delegate_BackButton = close;

		mCityObj.CityNameShow(false);
	}

	private void Oncomplete_iTweenMoveBy() {
		GM.SharedManager.isLockAllButtons = false;
	}

	//리스트를 건물 한글명만큼 만들어 줌.
	private void Create_BuildingName_Kor() {
		m_BuildingNameList_Kor = new List<string>();
		m_BuildingNameList_Kor.Add("市政厅");
		m_BuildingNameList_Kor.Add("农场");
		m_BuildingNameList_Kor.Add("神圣之塔");
		m_BuildingNameList_Kor.Add("魔法师之塔");
		m_BuildingNameList_Kor.Add("兵营");
		m_BuildingNameList_Kor.Add("同盟营地");
		m_BuildingNameList_Kor.Add("军事指挥所");
		m_BuildingNameList_Kor.Add("监视哨所");
		m_BuildingNameList_Kor.Add("设置陷阱");
		m_BuildingNameList_Kor.Add("扩建城墙");
	}
	
	//리스트를 건물 영문명만큼 만들어 줌.
	private void Create_BuildingName_Eng() {
		m_BuildingNameList_Eng = new List<string>();
		m_BuildingNameList_Eng.Add("hall");
		m_BuildingNameList_Eng.Add("farm");
		m_BuildingNameList_Eng.Add("holy_tower");
		m_BuildingNameList_Eng.Add("wizard_tower");
		m_BuildingNameList_Eng.Add("barrack");
		m_BuildingNameList_Eng.Add("tent");
		m_BuildingNameList_Eng.Add("commander");
		m_BuildingNameList_Eng.Add("guard");
		m_BuildingNameList_Eng.Add("trap");
		m_BuildingNameList_Eng.Add("wall");
	}

	//건물 레벨의 최대값
	private void Create_BuildingMaxLevelList() {
		m_BuildingMaxLevelList = new List<int>();
		m_BuildingMaxLevelList.Add(24);
		m_BuildingMaxLevelList.Add(24);
		m_BuildingMaxLevelList.Add(24);
		m_BuildingMaxLevelList.Add(24);
		m_BuildingMaxLevelList.Add(24);
		m_BuildingMaxLevelList.Add(24);
		m_BuildingMaxLevelList.Add(24);
		m_BuildingMaxLevelList.Add(51);
		m_BuildingMaxLevelList.Add(31);
		m_BuildingMaxLevelList.Add(31);
	}

	//방어시설 개체 파일 이름 리스트
	private void Create_BuildingFileNameList() {
		m_BuildingFileNameList = new List<string>();
		m_BuildingFileNameList.Add("03_Town_build01");
		m_BuildingFileNameList.Add("03_Town_build02");
		m_BuildingFileNameList.Add("03_Town_build03");
		m_BuildingFileNameList.Add("03_Town_build04");
		m_BuildingFileNameList.Add("03_Town_build05");
		m_BuildingFileNameList.Add("03_Town_build06");
		m_BuildingFileNameList.Add("03_Town_build07");
		m_BuildingFileNameList.Add("03_Town_build08");
		m_BuildingFileNameList.Add("03_Town_build09");
		m_BuildingFileNameList.Add("03_Town_build10");
	}

	//방어 시설 개체화되면 출력 정보가, 업데이트 될 때 마다 정렬되어 업데이트 되게 만들어 둠.
	private void Set_CityBuildings() {
		// The first call creates the rows. Later calls refresh them in place and keep their
		// number, max level and file name.
		if(m_CityBuildingList == null ) {
			CreateBuildings ();
		} else {
			UpdateBuildings ();
		}
	}

	//생성 부분
	private void CreateBuildings() {
		Object _obj = Resources.Load ("04_PagePrefab/City/CityBuilding");

		m_CityBuildingList = new List<CityBuilding>();
		mScrollHeight = 0;

		for (int i = 0; i < MAX_TOWER; i ++) {
			GameObject buildingObject = Instantiate (_obj) as GameObject;
			CityBuilding cityBuilding = buildingObject.GetComponent<CityBuilding>();

			if (cityBuilding == null) {
				cityBuilding = buildingObject.AddComponent<CityBuilding>();
			}

			cityBuilding.cityConstruction = this;
			m_CityBuildingList.Add (cityBuilding);
			m_CityBuildingList[i].transform.parent = m_CityBuildings.transform;
			m_CityBuildingList[i].transform.localScale = new Vector3(1f, 1f, 1f);
			// Rows step down by 219 from y 249, so the tenth row sits at 249 - 9*219 = -1722.
			m_CityBuildingList[i].transform.localPosition = new Vector3(3, 249 + (i * -219), -30);
			mScrollHeight += 219;
			
			//건물 번호
			m_CityBuildingList[i].BuildingNumber = i + 1;
			
			//건물 한국명
			m_CityBuildingList[i].BuildingName_Kor = m_BuildingNameList_Kor[i];
			
			//건물 영문명
			m_CityBuildingList[i].BuildingName_Eng = m_BuildingNameList_Eng[i];
			
			//현재 방어시설의 수
			m_CityBuildingList[i].Current_CityNumber = m_Current_CityNumber;
			
			//건물 최대 레벨 리스트
			m_CityBuildingList[i].Current_BuildingMaxLevel = m_BuildingMaxLevelList[i];
			
			//건물 영문명 리스트
			m_CityBuildingList[i].BuildingNameList_Eng = m_BuildingNameList_Eng;
			
			//건물 파일명
			m_CityBuildingList[i].BuildingFileName = m_BuildingFileNameList[i];
			
			//방어시설 클래스 시작하기.
			m_CityBuildingList[i].StartClass();
		}
	}

	//Update 부분.
	private void UpdateBuildings() {
		
			for (int i = 0; i < MAX_TOWER; i ++) {
				//건물 한국명
				m_CityBuildingList[i].BuildingName_Kor = m_BuildingNameList_Kor[i];
				
				//건물 영문명
				m_CityBuildingList[i].BuildingName_Eng = m_BuildingNameList_Eng[i];
				
				//현재 방어시설의 수
				m_CityBuildingList[i].Current_CityNumber = m_Current_CityNumber;
				
				//건물 영문명 리스트
				m_CityBuildingList[i].BuildingNameList_Eng = m_BuildingNameList_Eng;
				
				//방어시설 클래스 시작하기.
				m_CityBuildingList[i].StartClass();
			}
		}

	private void ClosePage () {
		// Position is moved and page state cleared only when the closing flag, set by close, is
		// on.
		if (PageCity.m_bCheckClosingPage == true) {
			gameObject.transform.position = m_EndPosition;
			PageCity.PageState = null;
		}
		gameObject.SetActiveRecursively (false);
		// Releases the lock taken in close.
		GM.SharedManager.isLockAllButtons = false;

		mCityObj.CityNameShow(true);
	}

	//GMPage 기반 호출.
	//창 닫기.
	public void close() {
		// Back-button path: always refreshes PageCity, then slides out.
		close(true, true);
		GM.SharedManager.isLockAllButtons = false;
	}

	//CityConstruction 컴포저넌트의 값을 장난중 닫기. [PageCity.cs에서 닫을 때 트리거]
	public void close(bool bCheck_UpdateNecessity, bool bCheckToGoPageCity) {

		//Update_PageData 를 할 것 인가 안 할 것인가
		if (bCheck_UpdateNecessity == true) {
			Update_PageData();
		}

		PageCity.m_bCheckClosingPage = true;
		GM.SharedManager.isLockAllButtons = true;	// CityConstruction 닫는 도중에 PageCity를 닫을 수 없게 도.

		if (bCheckToGoPageCity == true) {
			// The elapsedY scroll offset is subtracted from the -640 move.
			iTween.MoveBy (gameObject, iTween.Hash("delay", 0, "y", HEIGHT(-640) - mScroller.elapsedY, "easeType", "easeOutSine", 
			                                       "oncomplete", "ClosePage", "time", 0.5f));
		} else {
			ClosePage ();
		}
	}
	
	//PageCity 클래스 바로 참조 및 Update_CityPage 호출
	public void Update_PageData() {
		PageCity pagecityInstance = (PageCity)(GMPage.Get ("PageCity", true));
		pagecityInstance.Update_CityPage ();
	}


}
