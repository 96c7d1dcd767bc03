using UnityEngine;
using System.Collections.Generic;

public class CitySelectBar : MonoBehaviour {
	
	// 하단에 배치될 도시 정보의 개수
	const int MAX_DISPLAY_CITY = 6;
	// 창에 표시될 도시 페이지 최대값
	const int MAX_CITYICON_PAGE = 4;
	
	// 간편이동창이 보유중인 도시의 총 개수
	public int m_CityCount;
	public List<int> m_CityNumberList;
	
	// 클릭된 도시 버튼의 도시순번 
	int m_Selected_CityButtonNumber;
	
	// 현재 표시 중인 도시 아이콘 페이지 번호
	public static int m_Current_CityPageNumber;
	
	public static int m_CityButtonNumber;
	int m_ButtonNumber;
	int m_Current_ActiveCityIconCount;
	int m_CurrentBar_FirstCityIconCount;
	int m_CurrentBar_MaxPageCount;
	
	GameObject m_CityIcon_SelectedImage;
	GameObject m_CityIcon_GameObject;
	
	PageCity	pageCity;
	PageArmy 	pageArmy;
	
	GameObject[] m_CityButton;
	
	AudioClip	m_ButtonTouchClip;
	
	// 선택된 도시의 번호를 반환한다. 
	public int Selected_CityNumber
	{
		set
		{
			m_Selected_CityButtonNumber = value;
		}
		get
		{
			return m_Selected_CityButtonNumber;
		}
	}

	public static int CityButtonNumber
	{
		set
		{
			m_CityButtonNumber = value;
		}
		get
		{
			return m_CityButtonNumber;
		}
	}
	
	public string NowPageName
	{
		get
		{
			return m_NowPageName;
		}
		
		set
		{
			m_NowPageName = value;
		}
	}
		
	// 개별 도시 아이콘 오브젝트
	GameObject[] 	m_CityIcons;
	
	// 도시 선택 버튼을 묶어 놓은 Conatainer
	tk2dButton[] 	m_Button_Citys;
	
	// 도시 선택 버튼의 Image 묶음 Conatainer
	tk2dSprite[] 	m_Image_Citys;
	
	// 도시 선택 바의 컬러 변화를 위한 Image Container
	tk2dSprite[] 	m_Image_Selected_CityBars;
	
	// 도시 아이콘에 번호를 표시하는 텍스트 메쉬 Container
	tk2dTextMesh[]	m_Text_City_Numbers;
	
	// 도시 아이콘에 뒷배경으로 까는 Text의 Container
	tk2dTextMesh[]	m_Text_City_Number_Backs;
	
	// 도시 방향 화살표 버튼
	GameObject 		m_Button_NextArrow_L;
	GameObject 		m_Button_NextArrow_R;
	GameObject 		m_Image_NextArrow_L_DeActive;
	GameObject 		m_Image_NextArrow_R_DeActive;
	
	string			m_NowPageName;
	
	void Awake ( )
	{	
		// 처음에는 1페이지를 표시하게 한다.
		m_Current_CityPageNumber = 1;
		
		// 개별 도시 아이콘 오브젝트 
		m_CityIcons = new GameObject[MAX_DISPLAY_CITY];
		
		// 도시선택 버튼을 묶어 놓은 Container
		m_Button_Citys = new tk2dButton[MAX_DISPLAY_CITY];
		
		// 도시선택버튼의 Image 묶음 Conatainer
		m_Image_Citys = new tk2dSprite[MAX_DISPLAY_CITY];
		
		// 도시 선택bar의 컬러변화를 위한 Image Container
		m_Image_Selected_CityBars = new tk2dSprite[MAX_DISPLAY_CITY];
		
		// 도시 아이콘에 번호를 표시하는 텍스트 메쉬 Container
		m_Text_City_Numbers = new tk2dTextMesh[MAX_DISPLAY_CITY];
		m_Text_City_Number_Backs = new tk2dTextMesh[MAX_DISPLAY_CITY];
		
		// 각 오브젝트를 할당하고 이벤트 연결
		for(int i = 0; i < MAX_DISPLAY_CITY; i++)
		{
			m_CityIcons[i] = Util.FindComponent<GameObject>(gameObject, "0" + (i + 1) + "_CityButton");
			m_Button_Citys[i] = Util.FindComponent<tk2dButton>(gameObject, "0" + (i + 1) + "_CityButton");
			m_Image_Citys[i] = Util.FindComponent<tk2dSprite>(gameObject, "0" + (i + 1) + "_Image_City");
			m_Image_Selected_CityBars[i] = Util.FindComponent<tk2dSprite>(gameObject, "0" + (i + 1) + "_Image_City_Select");
			m_Text_City_Numbers[i] = Util.FindComponent<tk2dTextMesh>(gameObject, "0" + (i + 1) + "_Text_City_Number");
			m_Text_City_Number_Backs[i] = Util.FindComponent<tk2dTextMesh>(gameObject, "0" + (i + 1) + "_Text_City_Number_Back");
			
			m_Button_Citys[i].ButtonDownEvent += TouchDownEvent;
		}
		
		// 도시 방향 화살표 버튼
		m_Button_NextArrow_L 	  = Util.FindComponent<GameObject>(gameObject, "01_Button_NextArrow_L");
		m_Button_NextArrow_R 	  = Util.FindComponent<GameObject>(gameObject, "02_Button_NextArrow_R");
		m_Image_NextArrow_L_DeActive = Util.FindComponent<GameObject>(gameObject, "03_Image_NextArrow_L_DeActive");
		m_Image_NextArrow_R_DeActive = Util.FindComponent<GameObject>(gameObject, "04_Image_NextArrow_R_DeActive");
		
		m_ButtonTouchClip = Resources.Load("button_Touch", typeof(AudioClip)) as AudioClip;
	}
	
	// 도시 선택 바 초기화
	public void Initialize_CitySelectBar ( )
	{
		// 도시 아이콘을 Deactive시키고
		Deactive_CityIcons ( );
		
		// 도시 버튼 세팅
		Set_CityIconButtons ( );
	}
	
	// 도시 아이콘을 Deactive
	void Deactive_CityIcons ( )
	{
		// 아이콘이 하나도 없다면 함수 종료
		if ( m_CityIcons == null )
			return;
		
		foreach(GameObject button in m_CityIcons) {
			button.SetActiveRecursively(false);
		}
	}
	
	// 도시 아이콘 버튼 설정
	void Set_CityIconButtons ( )
	{
		Count_CurrentActiveCityIcon ( );
		Active_CityIcons ( );
		Set_CityIcons ( );
		Set_CityIconMoveButton ( );
	}
	
	// 현재 페이지에 표시할 아이콘의 개수를 구한다. 최대 6개
	void Count_CurrentActiveCityIcon ( )
	{
		m_Current_ActiveCityIconCount = m_CityCount - ( m_Current_CityPageNumber - 1 ) * 6;
		
		if ( m_Current_ActiveCityIconCount > 6 )
			m_Current_ActiveCityIconCount = 6;
		
		if ( m_Current_ActiveCityIconCount > 6 )
			m_Current_ActiveCityIconCount = 6;
	}
	
	// 현재 페이지의 도시 아이콘 개수만큼 활성화
	void Active_CityIcons ( )
	{
		// 도시 아이콘 활성화
		for(int i = 0; i < m_Current_ActiveCityIconCount; i++) {
			m_CityIcons[i].SetActiveRecursively(true);
		}
	}
	
	// 보유 도시를 순서대로 세운다
	void Set_CityIcons ( )
	{
		int own_CityNumber;
		m_CurrentBar_FirstCityIconCount = 1 + (m_Current_CityPageNumber - 1) * 6;
		
		for(int i = 0; i < m_Current_ActiveCityIconCount; i++) 
		{
			own_CityNumber = m_CityNumberList[ ( i + m_CurrentBar_FirstCityIconCount - 1 ) ];
			Set_CityIconImage ( i, own_CityNumber );
			Set_CityIconText ( i, own_CityNumber );
		}
	}
	
	// 도시 아이콘의 백그라운드 이미지를 바꿔준다.
	void Set_CityIconImage ( int bar_CityCount, int own_CityNumber )
	{	
		string cityRace = HeroData.select( "city/race/" + own_CityNumber );

		if ( cityRace.Equals( "1" ) )
		{
			m_Image_Citys[bar_CityCount].spriteId = m_Image_Citys[bar_CityCount].GetSpriteIdByName( "03_Town_occupation_white" );
		}
		
		else
		{
			m_Image_Citys[bar_CityCount].spriteId = m_Image_Citys[bar_CityCount].GetSpriteIdByName( "03_Town_occupation_black" );
		}
	}
	
	// 도시 아이콘에 번호를 넣어준다.
	void Set_CityIconText ( int bar_CityCount, int own_CityNumber )
	{
		EventManager.Change_TextMesh( m_Text_City_Numbers[bar_CityCount], own_CityNumber.ToString( ) );
		EventManager.Change_TextMesh( m_Text_City_Number_Backs[bar_CityCount], own_CityNumber.ToString( ) );
	}
	
	void City_ImageChange( int cityCount )
	{
		string cityRace = HeroData.select( "city/race/" + cityCount );
		string raceCheck = HeroData.select( "race" );

		if ( cityRace.Equals( "1" ) )
		{
			m_Image_Citys[cityCount].spriteId = m_Image_Citys[cityCount].GetSpriteIdByName( "03_Town_occupation_white" );
		}
		
		else
		{
			m_Image_Citys[cityCount].spriteId = m_Image_Citys[cityCount].GetSpriteIdByName( "03_Town_occupation_black" );
		}
		
		if ( cityCount == 0 && raceCheck.Equals("" ) )
		{
			m_Image_Citys[0].spriteId = m_Image_Citys[0].GetSpriteIdByName( "03_Town_occupation_white" );
		}
		
		else if ( cityCount == 0 && raceCheck.Equals("" ) )
		{
			m_Image_Citys[0].spriteId = m_Image_Citys[0].GetSpriteIdByName( "03_Town_occupation_black" );
		}
	}
	
	// 도시 버튼들을 정렬한다. 
	void Initialize_Button_PositionAndScale ( )
	{
		int buttonArray = 0;
		
		// 모든 버튼의 크기,위치 초기화
		foreach(GameObject m_CityIcon in m_CityIcons) 
		{
			m_CityIcon.transform.localPosition = new Vector3(-170 + ( 80 * buttonArray ), 280, -50);
			m_CityIcon.transform.localScale = new Vector3(1, 1, 1);
			
			buttonArray++;
		}
	}
	
	// 도시 아이콘 이동버튼 Active
	void Set_CityIconMoveButton ( )
	{
		m_CurrentBar_MaxPageCount = (int)Mathf.Ceil( m_CityCount / 6.00f );
		
		// 만약 현재 페이지가 1페이지라면 좌측 화살표의 기능을 제한한다.
		if ( m_Current_CityPageNumber == 1 )
		{
			m_Button_NextArrow_L.SetActiveRecursively(false);
			m_Image_NextArrow_L_DeActive.SetActiveRecursively(true);
		}
		
		else
		{
			m_Button_NextArrow_L.SetActiveRecursively(true);
			m_Image_NextArrow_L_DeActive.SetActiveRecursively(false);
		}
		
		// 만약 현재 페이지가 마지막 페이지라면 우측 화살표의 기능을 제한한다.
		if ( m_Current_CityPageNumber < m_CurrentBar_MaxPageCount )
		{
			m_Button_NextArrow_R.SetActiveRecursively(true);
			m_Image_NextArrow_R_DeActive.SetActiveRecursively(false);
		}
		
		else
		{
			m_Button_NextArrow_R.SetActiveRecursively(false);
			m_Image_NextArrow_R_DeActive.SetActiveRecursively(true);
		}
	}
	
	public void CityButtonTouch ( int CityButtonNumber )
	{
		int buttonNumber;
		
		if( CityButtonNumber > 6 )
		{
			m_Current_CityPageNumber = Mathf.CeilToInt ( CityButtonNumber / 6.0f );
			buttonNumber = CityButtonNumber - (6 * ( m_Current_CityPageNumber - 1 ) );
		}
		
		else
		{
			m_Current_CityPageNumber = 1;
			buttonNumber = CityButtonNumber;
		}
		
		TouchDownEvent ( m_Button_Citys[ buttonNumber - 1 ] );
	}
	public void FirCityTouch()
	{
		m_Current_CityPageNumber = 1;
		TouchDownEvent ( m_Button_Citys[0] );
	}

	// 도시 버튼 터치 이벤트
	void TouchDownEvent ( tk2dButton sender )
	{		
		Initialize_CityIcon_SelectedImage ( );
		
		// 버튼넘버를 구하고
		int buttonNumber = EventManager.Extraction_ObjectNumber<tk2dButton>(sender, 2);
		CityButtonNumber = EventManager.Extraction_ObjectNumber<tk2dButton>(sender, 2);
			
		m_CityIcon_SelectedImage = sender.transform.FindChild( "0" + buttonNumber + "_Image_City_Select" ).gameObject;
		m_CityIcon_GameObject = m_CityIcon_SelectedImage.transform.parent.gameObject;
		
		m_CityIcon_SelectedImage.GetComponent<tk2dSprite>().color = new Color ( 1f, 1f, 1f, 1f );
		iTween.ScaleTo ( m_CityIcon_SelectedImage, iTween.Hash( "x", 1.56, "y", 1.56, "time", 0.04f, "easetype", "easeOutCirc", "oncomplete", "ScaleDownEvent", "oncompletetarget", gameObject ) );
		
		// 현재 페이지를 반영한 도시 순번을 구한다
		Extract_CityButtonNumber ( buttonNumber );
		Update_Page( );
	}
	
	void Update_Page ( )
	{
		Util.Log(m_NowPageName);
		
		if ( m_NowPageName.Equals( "PageCity(Clone)" ) || m_NowPageName.Equals( "PageCity" ) )
		{
			Update_CityPage ( );
		}
		
		if ( m_NowPageName.Equals( "PageArmy(Clone)" ) || m_NowPageName.Equals( "PageArmy" ) )
		{
			Update_ArmyPage ( );
		}
	}
	
	void Extract_CityButtonNumber ( int buttonNumber )
	{
		Util.Log(" m_Current_CityPageNumber " + m_Current_CityPageNumber);
		Util.Log("buttonNumber " + buttonNumber);
		
		// 클릭한 버튼의 번호 추출
		m_Selected_CityButtonNumber = ( ( m_Current_CityPageNumber - 1 ) * 6 ) + buttonNumber;
		
		Util.Log(m_Selected_CityButtonNumber);
	}
	
	 
	// 다른 메소드에게 번호를 건네준다. 
	void Update_ArmyPage ( )
	{
		pageArmy = GMPage.Get<PageArmy>( "PageArmy" );
		pageArmy.SelectedCityButtonNumber = m_Selected_CityButtonNumber;
		pageArmy.Update_ArmyPage ( );
	}
	
	void Update_CityPage ( )
	{
		pageCity = GMPage.Get<PageCity>( "PageCity" );
		pageCity.SelectedCityButtonNumber = m_Selected_CityButtonNumber;
		pageCity.Update_CityPage ( ); 
	}

	// 선택 표시 이미지 색 초기화
	void Initialize_CityIcon_SelectedImage ( )
	{			
		foreach(tk2dSprite m_SelectedImage in m_Image_Selected_CityBars) {
			m_SelectedImage.color = new Color( 0f, 0f, 0f, 0f );
		}
	}
	
	void ScaleDownEvent ( )
	{
		iTween.ScaleTo ( m_CityIcon_SelectedImage, iTween.Hash( "x", 1, "y", 1, "time", 0.15f, "easetype", "easeOutCirc" ) );
	}
	
	void LeftMoveButton ( )
	{	
		m_Current_CityPageNumber--;
		
		if( m_Current_CityPageNumber <= 1 )
			m_Current_CityPageNumber = 1;
			
		Initialize_CitySelectBar ( );
		
		TouchDownEvent ( m_Button_Citys[0] );
	}
	
	void RightMoveButton ( )
	{
		m_Current_CityPageNumber++;
		
		if( m_Current_CityPageNumber >= 4 )
			m_Current_CityPageNumber = 4;
		
		Initialize_CitySelectBar ( );
		
		TouchDownEvent ( m_Button_Citys[0] );
	}
}
