using UnityEngine;
using System.Collections.Generic;

/************ 방어시설 개체 클래스 구현 ***********/

public class CityBuilding : MonoBehaviour {
	private int m_BuildingNumber;				//건물 번호
	public int BuildingNumber {					//건물 번호의 속성 셋,겟
		get {
			return m_BuildingNumber;
		}
		set {
			m_BuildingNumber = value;
		}
	}

	private string m_BuildingName_Kor;			//건물 한국명
	public string BuildingName_Kor {			//건물 한국명의 속성 셋,겟
		get {
			return m_BuildingName_Kor;
		}
		set {
			m_BuildingName_Kor = value;
		}
	}
	
	private string m_BuildingName_Eng;			//건물 영문명
	public string BuildingName_Eng {			//건물 영문명의 속성 셋,겟
		get {
			return m_BuildingName_Eng;
		}
		set {
			m_BuildingName_Eng = value;
		}
	}

	private int m_Current_CityNumber;			//현재 방어시설 타워의 수
	public int Current_CityNumber {				//현재 방어시설 타워의 수의 속성 셋,겟
		get {
			return m_Current_CityNumber;
		}
		set {
			m_Current_CityNumber = value;
		}
	}

	private int m_Current_BuildingMaxLevel;		//현재 건물의 레벨의 최대치
	public int Current_BuildingMaxLevel {		//현재 건물의 레벨 최대치의 속성 셋,겟
		get {
			return m_Current_BuildingMaxLevel;
		}
		set {
			m_Current_BuildingMaxLevel = value;
		}
	}

	private string m_BuildingFileName;			//리스트에 맞는 건물 이길을 위한 String
	public string BuildingFileName {			//건물 이미지 리스트를 위한 String 의 속성 셋,겟
		get {
			return m_BuildingFileName;
		}
		set {
			m_BuildingFileName = value;
		}
	}

	private List<string> m_BuildingNameList_Eng;				//건물 영문명 리스트
	public List<string> BuildingNameList_Eng {					//건물 영문명 리스트의 속성 셋,겟
		get {
			return m_BuildingNameList_Eng;
		}
		set {
			m_BuildingNameList_Eng = new List<string>();
			m_BuildingNameList_Eng = value;
		}
	}

	private int m_BuildingIndex;				//건물 층수, 수치.
	private string m_NextBuildingBuildCost;		//다음 건물을 지을 때의 비용
	private string m_Current_BuildingLevel;		//현재 건물의 레벨

	//Text 를 바꾸는 요소들.
	private string m_BuildingBuildTotalTime;		//방어시설 업그레이드 총 소요시간
	private string m_BuildingBuildRemainTime;		//방어시설 업그레이드 남은 시간
	/// <summary>
	/// Starts as "0" so Update neither parses null nor reaches pageCity before StartClass has run.
	/// </summary>
	private string m_BuildingBuildProgressTime = "0";		//방어시설 업그레이드 진행 시간

	private float m_TimeProcessBar;				//남은 건설시간 베이스
	private float FULL_GAGE_WIDTH = 2f;			//슬라이스 스프라이트 가로 2로 고정.
	private float EMPTY_GAGE_WIDTH = 838f;		//슬라이스 스프라이트 2를 기준으로 838로 고정
	private Alarm reduceBuild_alarm = new Alarm();	//알람 2개로 감소시키기 위해 초 형식으로 생성해줌.

	private tk2dTextMesh m_Text_BuildingName;	//건물 이름
	private GameObject		m_Img_BuildingBuildGold;
	private tk2dTextMesh m_Text_BuildingBuildCost;		//건물 건설비용 소모 펀딩
	private tk2dTextMesh m_Text_BuildLevel;			//건물 현재 레벨
	private GameObject m_Text_CompleateBuild;			//건설 완료, MAX 일때 표시.
	private GameObject m_Img_Building;			//건물 이미지

	private GameObject m_Button_ExecutionBuild;				//건물 건설 & 업그레이드 실행 버튼.
	private GameObject m_Button_ExecutionBuild_Compleate;	//건물 건설 & 업그레이드 완료
	private GameObject m_Button_ExecutionBuild_LackGold;		//건물 건설 & 업그레이드 시 Gold 비용 부족
	private GameObject m_Button_ExecutionBuild_Immadiatly;		//건물 건설 업그레이드 즉시 실행 일시 종료 crystal
	private GameObject m_Text_WaitBuild;				//건설 대기 표시

	private tk2dSlicedSprite m_SlicedSprite_ReduceBuild;		//건물 건설 진행시간 SlicedSprite
	private tk2dTextMesh m_Text_BuildSituation;			//건물 건설 진행상황 표시 text

	private PageCity pageCity;
	public CityConstruction	cityConstruction;

	//건물 창을 팝업 시킨다.
	private void Awake (){
		m_Text_BuildingName = Util.FindComponent<tk2dTextMesh> (gameObject, "03_Text_BuildingName");
		m_Img_BuildingBuildGold = Util.FindComponent<GameObject>(gameObject, "04_Img_BuildingBuildGold");
		m_Text_BuildingBuildCost = Util.FindComponent<tk2dTextMesh> (gameObject, "05_Text_BuildingBuildCost");
		m_Text_BuildLevel = Util.FindComponent<tk2dTextMesh> (gameObject, "01_Text_BuildLevel");
		m_Text_CompleateBuild = Util.FindComponent<GameObject>(gameObject, "06_Text_CompleateBuild");
		m_Img_Building = Util.FindComponent<GameObject>(gameObject, "09_Img_Building");

		m_Button_ExecutionBuild = Util.FindComponent<GameObject>(gameObject, "10_Button_ExecutionBuild");
		m_Button_ExecutionBuild_Compleate = Util.FindComponent<GameObject>(gameObject, "10_Button_ExecutionBuild_Compleate");
		m_Button_ExecutionBuild_LackGold = Util.FindComponent<GameObject>(gameObject, "10_Button_ExecutionBuild_LackGold");
		m_Button_ExecutionBuild_Immadiatly = Util.FindComponent<GameObject>(gameObject, "10_Button_ExecutionBuild_Immadiatly");

		m_SlicedSprite_ReduceBuild = Util.FindComponent<tk2dSlicedSprite>(gameObject, "04_SlicedSprite_ReduceBuild");

		m_Text_BuildSituation = Util.FindComponent<tk2dTextMesh>(gameObject, "01_Text_BuildSituation");
		m_Text_WaitBuild = Util.FindComponent<GameObject>(gameObject, "02_Text_WaitBuild");
	}

	private void Start (){
	}

	private void Update () {
		Display_BuildTime ();
	}

	/// <summary>
	/// Runs every frame. Nothing happens while progress time is "0", which also keeps the division
	/// below from dividing by zero.
	/// </summary>
	private void Display_BuildTime () {
		//건물 건설 진행시간이 0 보다 크다면,
		if (int.Parse(m_BuildingBuildProgressTime) > 0) {
			//건물 건설시간 감소시키기위한 알람
			Display_ReduceBuildTimer ();
			
			//건물 건설시간연산 감소시키기 위한 Sliced 이미지 진행도 배율
			//알람 계산 불가능. if 문의 종료를 줘도 프레임 별로 들어옴. 수동 계산.
			float elapsedRate =((float.Parse(m_BuildingBuildProgressTime) - reduceBuild_alarm.time) / float.Parse(m_BuildingBuildProgressTime));
			// This works out to remaining/progress. For example, progress 600 with 150 seconds
			// left gives elapsedRate 0.75, so the bar is 0.25.
			m_TimeProcessBar = 1.0f - elapsedRate;

			Util.GageX (m_SlicedSprite_ReduceBuild, m_TimeProcessBar , FULL_GAGE_WIDTH, EMPTY_GAGE_WIDTH);
		}
	}

	//화면에 배정된 타이머.
	private void Display_ReduceBuildTimer() {
		// The label is rewritten, and completion checked, only on ticks where update() returns
		// true.
		if (reduceBuild_alarm.update() == true) {
			string display_sec  = reduceBuild_alarm.setp.ToString();

			EventManager.Change_TextMesh(m_Text_BuildSituation, EventManager.Time_Display_All(int.Parse (display_sec)));
			
			//초 단위를 출력하다가 0 이되면 자동으로 갱신해줌.
			if (reduceBuild_alarm.time == 0) {
				// Completion is requested only when the remaining time is exactly 0.
				pageCity.Request_ColmpleateBuilding();
			}
		}
	}


	/// <summary>
	/// Before this is called, BuildingName_Eng, Current_CityNumber, BuildingNameList_Eng,
	/// BuildingFileName and Current_BuildingMaxLevel must be set. Keys look like
	/// "city/farm/level/3".
	/// </summary>
	public void StartClass() {
		pageCity = (PageCity)(GMPage.Get ("PageCity", true));

		m_Current_BuildingLevel = HeroData.select (Util.SB ("city/", m_BuildingName_Eng, "/level/", m_Current_CityNumber.ToString()), false);
		m_BuildingBuildTotalTime = HeroData.select (Util.SB ("city/", m_BuildingName_Eng, "/requiretime/", m_Current_CityNumber.ToString()), false);
		m_BuildingBuildProgressTime = HeroData.select (Util.SB ("city/", m_BuildingName_Eng, "/duration/", m_Current_CityNumber.ToString()), false);
		m_BuildingBuildRemainTime = HeroData.select_time (Util.SB ("city/", m_BuildingName_Eng, "/remain_time/", m_Current_CityNumber.ToString()), true, false).ToString ();

		// Empty values become "0" so the float and int parses below don't throw. A remain time of
		// "0" also selects the not-under-construction branch when the cost is displayed.
		if (string.IsNullOrEmpty (m_BuildingBuildProgressTime)) {
			m_BuildingBuildProgressTime = "0";
		}
		if (string.IsNullOrEmpty (m_BuildingBuildRemainTime)) {
			m_BuildingBuildRemainTime = "0";
		}

		// Must run after the level read above. The level has no default, so it must already parse
		// as an int.
		Extraction_BuildingIndex ();

		EventManager.Change_TextMesh (m_Text_BuildingName, m_BuildingName_Kor);

		EventManager.Change_TextMesh (m_Text_BuildLevel, m_Current_BuildingLevel);


		EventManager.Change_2DTKIMG_ByName(m_Img_Building, m_BuildingFileName);

		// Must be set before the cost display and the first label write below, because both read
		// the alarm.
		reduceBuild_alarm.time = float.Parse(m_BuildingBuildRemainTime);


		//가격을 표시해줌.
		Display_BuildingBuildCost ();

		//최초에 Setp 를 돌림. [충격과 공포]
		Display_ReduceBuildTimer_Fist ();
	}

	//최초에 Setp 를 돌림. 이게 없으면 [충격과 공포] 걍 초기화.
	private void Display_ReduceBuildTimer_Fist() {
			// Writes the label once right away, without waiting for update() to return true.
			string display_sec  = reduceBuild_alarm.setp.ToString();
			EventManager.Change_TextMesh(m_Text_BuildSituation, EventManager.Time_Display_All(int.Parse (display_sec)));
	}

	
	private void Pop_BuildingInformation() {
		// A tap that ends a scroll drag is ignored.
		if (CityConstruction.scroller.isMovedScroll ()) {
			return;
		}

		pageCity.BuildingIndex = m_BuildingIndex;
		pageCity.BuildingName = m_BuildingName_Kor;
		pageCity.Current_BuildingMaxLevel = m_Current_BuildingMaxLevel;
		pageCity.NextBuildingBuildCost = m_NextBuildingBuildCost;
		// The total time must parse as an int here.
		pageCity.BuildingBuildTotalTime = int.Parse (m_BuildingBuildTotalTime);
		pageCity.Pop_BuildingInformation ();
	}

	/// <summary>
	/// Index is level + list position * 100. For example, "farm" at position 1 with level 7 gives
	/// 107. With no matching name the previous value stays. With duplicates the last match wins.
	/// </summary>
	private void Extraction_BuildingIndex() {
		//건물 층수의 산정
		int i = 0;
		foreach (string buildingname in m_BuildingNameList_Eng) {
			if(!System.String.Equals(m_BuildingName_Eng, buildingname)){
				i ++;
				continue;
			}
			
			m_BuildingIndex = int.Parse(m_Current_BuildingLevel) + (i * 100);
			i ++;
		}
	}

	//약간 의미가 바껴서, 금화를 소모함.
	private void Display_BuildingBuildCost() {
		ulong crystal_tmp_gold = ulong.Parse (HeroData.select ("gold", false));
		m_NextBuildingBuildCost = HeroData.select (Util.SB ("city/", m_BuildingName_Eng, "/cost/", m_Current_CityNumber.ToString()), false);

		// This is a string comparison, so only the exact text "0" counts as not building.
		if (!System.String.Equals (m_BuildingBuildRemainTime, "0")) {
			m_Img_BuildingBuildGold.SetActiveRecursively (false);
			m_Text_BuildingBuildCost.gameObject.SetActiveRecursively (false);
			m_Text_CompleateBuild.SetActiveRecursively (true);
			EventManager.Change_TextMesh (m_Text_CompleateBuild, "建设中");

			m_Button_ExecutionBuild.SetActiveRecursively (false);
			m_Button_ExecutionBuild_Compleate.SetActiveRecursively (false);
			m_Button_ExecutionBuild_LackGold.SetActiveRecursively (false);
			m_Button_ExecutionBuild_Immadiatly.SetActiveRecursively (true);

			// Draws the last computed m_TimeProcessBar. Update recomputes it on the next frame.
			Util.GageX (m_SlicedSprite_ReduceBuild, m_TimeProcessBar , FULL_GAGE_WIDTH, EMPTY_GAGE_WIDTH);
			m_SlicedSprite_ReduceBuild.gameObject.SetActiveRecursively (true);

			m_Text_WaitBuild.SetActiveRecursively (false);
			return;
		}

		if(int.Parse (m_Current_BuildingLevel) == m_Current_BuildingMaxLevel) {
			m_Img_BuildingBuildGold.SetActiveRecursively (false);
			m_Text_BuildingBuildCost.gameObject.SetActiveRecursively (false);
			m_Text_CompleateBuild.SetActiveRecursively (true);
			EventManager.Change_TextMesh(m_Text_CompleateBuild, "MAX");

			m_Button_ExecutionBuild.SetActiveRecursively (false);
			m_Button_ExecutionBuild_Compleate.SetActiveRecursively (true);
			m_Button_ExecutionBuild_LackGold.SetActiveRecursively (false);
			m_Button_ExecutionBuild_Immadiatly.SetActiveRecursively (false);
			
			m_SlicedSprite_ReduceBuild.gameObject.SetActiveRecursively (false);
			m_Text_WaitBuild.SetActiveRecursively (true);

			EventManager.Change_TextMesh(m_Text_WaitBuild, "MAX");
			return;
		}

		m_Img_BuildingBuildGold.SetActiveRecursively (true);
		m_Text_BuildingBuildCost.gameObject.SetActiveRecursively (true);
		m_Text_CompleateBuild.SetActiveRecursively (false);
		
		m_SlicedSprite_ReduceBuild.gameObject.SetActiveRecursively (false);
		m_Text_WaitBuild.SetActiveRecursively (true);
		EventManager.Change_TextMesh(m_Text_WaitBuild, "建设待机");

		//기본적이고 속편한 비교식.
		if (crystal_tmp_gold >= ulong.Parse (m_NextBuildingBuildCost)) {
			// The format turns 1234567 into "1,234,567", and 0 into an empty string.
			EventManager.Change_TextMesh_Grade (m_Text_BuildingBuildCost, int.Parse (m_NextBuildingBuildCost).ToString ("###,###,###"), 1);
			m_Button_ExecutionBuild.SetActiveRecursively (true);
			m_Button_ExecutionBuild_Compleate.SetActiveRecursively (false);
			m_Button_ExecutionBuild_LackGold.SetActiveRecursively (false);
			m_Button_ExecutionBuild_Immadiatly.SetActiveRecursively (false);
		}
		else {
			EventManager.Change_TextMesh_Grade (m_Text_BuildingBuildCost, int.Parse (m_NextBuildingBuildCost).ToString ("###,###,###"), 7);
			m_Button_ExecutionBuild.SetActiveRecursively (false);
			m_Button_ExecutionBuild_Compleate.SetActiveRecursively (false);
			m_Button_ExecutionBuild_LackGold.SetActiveRecursively (true);
			m_Button_ExecutionBuild_Immadiatly.SetActiveRecursively (false);
		}
	}

	private void Command_ImmadiatlyBuild() {
		// Set before the scroll check, so it changes even when the tap is ignored.
		m_TimeProcessBar = 1;
		SoundManager.SoundPlay_ByName ("button_Touch");
		if (CityConstruction.scroller.isMovedScroll ()) {
			return;
		}
		int current_Crystal = int.Parse (HeroData.select("crystal",false));

		int BasePrice = int.Parse(TableData.select ("pr", "1301", "value"));
		int MinutePerCrystal = int.Parse ( TableData.select ("pr", "1302", "value") );
		int AddPrice = int.Parse ( TableData.select ("pr", "1303", "value") );

		// Minutes are floored, then divided by MinutePerCrystal with integer division. For 3000 s
		// left, per 10 and add 2: 50/10*2 = 10, plus BasePrice. Fewer minutes than
		// MinutePerCrystal add nothing. MinutePerCrystal must not be 0.
		int need_crystal = BasePrice + Mathf.FloorToInt( (int)Mathf.Floor (reduceBuild_alarm.time/60f) / MinutePerCrystal * AddPrice);


		// Stored on pageCity before either popup opens, so the popup can read them.
		pageCity.NeedCrystal_ImmadiatlyBuild = need_crystal;
		pageCity.BuildingNumber = m_BuildingNumber;


		if(current_Crystal >= need_crystal){
			pageCity.Pop_ImmadiatlyBuild ();
		}
		else{
			pageCity.Pop_Lack_ImmadiatlyBuildCrystal();
		}
	}
	
	private void Command_BuildStart() {
		m_TimeProcessBar = 1;
		SoundManager.SoundPlay_ByName ("button_Touch");
		if (CityConstruction.scroller.isMovedScroll ()) {
			return;
		}
		// The building number must be set before Command_BuildStart reads it.
		pageCity.BuildingNumber = m_BuildingNumber;
		pageCity.Command_BuildStart ();
	}
	
	void Build_LackGold() {
		SoundManager.SoundPlay_ByName ("button_Touch");
		if (CityConstruction.scroller.isMovedScroll ()) {
			return;
		}
		pageCity.Pop_LackGold ();
	}


}
