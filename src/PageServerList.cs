using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Server selection page. Fills up to SERVER_COUNT rows from the "server_list" status data, shows
/// the top-ranked hero across all servers, and moves to PageHeroList when a row is tapped.
/// </summary>
public class PageServerList : PageManager
{
	/* Static Variables */
	// 최대 출력 서버 인스턴스 만든 것 
	private
	static readonly int SERVER_COUNT = 16;
	/// <summary>
	/// Vertical gap between rows and the scroll height per row. With 16 rows the list spans 16 * 90
	/// = 1440 units.
	/// </summary>
	private static readonly int  ROW_INTERVAL = 90;
	
	
	/* Fields */
	// 서버 배열을 만들어준다.
	private ServerRow[] SeverRow = new ServerRow[SERVER_COUNT];
	// 서버 유저 수 표시하는 텍스트
	private UILabel TotalServerUserNumsText;
	private UILabel Text_Total_LordSeverName;
	private UILabel Text_Total_LordVersion;		// 버젼정보가 텍스트에 표시되도록
	// 전체 하나. 전체 서비스가 같은 데이터를 공유한다.
	public string m_LordOfSeverHeroName;
	
	// 이 페이지를 들어갈 때 보낼 것.
	// 이미 데이터를 불러왔지만 중복으로 불러왔을 때를 대비한다.
	// 시간이 오래 걸리면 데이터가 또 불러와지는 문제를 해결한다.
	public static bool IsLoadServerList;

	private bool mIsAblePost;
	
	// Background.
	GameObject ImageObject_01_BackGround_Top = null;
	GameObject ImageObject_02_BackGround_Mid = null;
	GameObject ImageObject_03_BackGround_Bottom = null;
	
	private Scroller mScroller;
	private GameObject Dumy_TouchArea;

	public CameraControl Camera_Control;
	
	/* Initialize */
	void Awake()
	{
		// Despite its field name, this label is bound to the hero-name object; appear writes the
		// top-ranked hero name into it.
		this.TotalServerUserNumsText = this.FindComponent<UILabel>("04_Text_Total_LordSeverHeroName");
		this.Text_Total_LordSeverName = this.FindComponent<UILabel>("03_Text_Total_LordSeverName");
		this.Text_Total_LordVersion = this.FindComponent<UILabel>("05_Text_Total_LordVersion");
		// The click delegate is static, so every ServerRow reports to whichever page instance ran
		// Awake last.
		ServerRow.Delegate_ServerClick = new ServerRow.ServerClickDelegate(this.Delegate_ServerClick);
		// 서버 로우 인스펙터의 이름을 찾는다.
		GameObject serverRowObject = this.FindComponent<GameObject>("01_Sever");
		// 서버 로우 게임 오브젝트가 정상적으로 잡혀 있다면
		if(serverRowObject != null) 
		{
			// 서버로우가 첫 첫번째 스탭으로 서버 로우의 이름을 가진 게임 오브젝트를 서버로우에 추가해준다.
			this.SeverRow[0] = serverRowObject.AddComponent("ServerRow") as ServerRow;
		}
		this.ImageObject_01_BackGround_Top = this.FindComponent<GameObject>("01_BackGround_Top");
		this.ImageObject_02_BackGround_Mid = this.FindComponent<GameObject>("02_BackGround_Mid");
		this.ImageObject_03_BackGround_Bottom = this.FindComponent<GameObject>("03_BackGround_Bottom");

		// 스크롤 하는 곳을 예쁘게 보이도록
		this.mScroller = this.AddComponent<Scroller>("02_SeverList");
		this.Dumy_TouchArea = this.FindComponent<GameObject>("97_Dumy_Scroll_TouchArea");
		// The scroller stays hidden until appear has filled the rows.
		mScroller.gameObject.SetActive(false);

		this.Camera_Control = this.AddComponent<CameraControl>("07_Camera_Scroll");
		this.Camera_Control.gameObject.SetActiveRecursively(false);
	}
	
	// ServerRow를 불러오는 곳
	private ServerRow LoadServerRow(int index)
	{
		// 만약 인덱수가 첫 번째 행이 아닐 때 그리고 서버행이 비어 있으면
		if(index > 0 && this.SeverRow[index] == null)
		{
			// Rows after 0 are placed relative to row 0, so "01_Sever" must have been found in
			// Awake. Row 3, for example, sits 270 units below row 0.
			Vector3 pos = this.SeverRow[0].transform.localPosition;
			// 서버 로우 인터벌은 90. 0 번 행을 제외하고 나머지는 90만큼 상하로 늘여준다.
			pos.y -= ROW_INTERVAL * index;
			// 리소스들을 prefab을 통해 가져온다.
			Object original = Resources.Load("04_PagePrefab/00_PmcWork/02_Etc/ServerRow");
			// 원본 데이터가 비어 있지 않을 때
			if (original != null)
			{
				// 오리지널 객체로 게임 오브젝트를 만들어준다.
				GameObject gameObject = (GameObject)Instantiate (original);
				// Sharing row 0's parent keeps the local-position offset relative to the same
				// space.
				gameObject.transform.parent = this.SeverRow[0].transform.parent;
				gameObject.transform.localScale = new Vector3 (1, 1, 1);
				gameObject.transform.localPosition = pos;
				this.SeverRow[index] = gameObject.AddComponent ("ServerRow") as ServerRow;
				this.SeverRow[index].Index = index;
			}
		}
		// Returns null when the prefab cannot be loaded; appear skips such rows without advancing
		// the slot.
		return this.SeverRow [index];
	}
	
	// 헬퍼 이벤트 헨들러
	private void Delegate_ServerClick (int index)
	{
		// index is the row slot, so the name and number come from what appear committed into that
		// row.
		SoundManager.Play("button_Touch", 0f);
		// 스테이터스 서버의 이름을 선택된 곳으로 업데이트 해준다.
		StatusData.update ("select_server_name", this.SeverRow[index].ServerName);
		StatusData.update ("select_server_number", this.SeverRow[index].ServerNum);
		// 포스트 하기 전에 서버 주소를 읽어온다.
		 URLRequest.SharedRequest.SelectGameServerIp = StatusData.GAME_URL;
		// 게임 서버를 선택한다.
		URLRequest.SharedRequest.SelectServer("game");
		
		// 서버 선택 페이지 0.25초 만에 넘어간다.
		gm.MoveToPage ("PageHeroList", 0.25f);
	}
	
	/// <summary>
	/// Runs before appear. It hides the list and camera so the old contents are not drawn while the
	/// background textures load.
	/// </summary>
	public override void willAppear ()
	{
		//pvp 장비 치료리스트 팝업예외
		gm.HidePopUp(true);
		// 월드 챗을 보이지 않도록 해준다.
		MiniChat.Instance.ShowEnd();
		mScroller.gameObject.SetActive(false);
		// 카메라를 끈다.
		Camera_Control.camera.enabled = false;
		// 지정된 경로로부터 이미지를 로드하여, 대상 객체에 표시.
		EventManager.Change_Texture(this.ImageObject_01_BackGround_Top, "13_ServerList/00_Intro_selectserver_upper");
		EventManager.Change_Texture(this.ImageObject_02_BackGround_Mid, "13_ServerList/00_Intro_selectserver_middle");
		EventManager.Change_Texture(this.ImageObject_03_BackGround_Bottom, "13_ServerList/00_Intro_selectserver_lower");
	}
	
	/// <summary>
	/// server_list is flat, five strings per server: number, name, ip, an unread field, and
	/// statistics. Ten strings give two servers; a trailing incomplete group is ignored.
	/// </summary>
	public override void appear()
	{
		mScroller.gameObject.SetActive(true);
		// 서버 목록을 가져온다.
		List<string> serverList = StatusData.select_list("server_list");
		// 필드 순서
		int i = 0,
		// 서버 인덱스
			si = 0;
		string num = null, name = null, ip = null, chamname = null, statistics = null;
		// Highest second statistics value seen so far; 0 means no server reported one.
		int cham_number = 0;
		string cham_name = string.Empty;
		foreach (string ss in serverList)
		{
			// 필드 순서에 따라 값을 할당한다.
			switch (i)
			{
			case 0:				// 서버 넘버
				num = ss;
				break;
			case 1:				// 서버 이름
				name = ss;
				break;
			case 2:				// 서버 아이피
				ip = ss;
				break;
			case 3:				// 서버 통계 (별 쓸모없음)
				chamname = ss;
				break;
			case 4:				// 힘 수치별 통계
				statistics = ss;
				break;
			}
			// 다섯 개 이상 되면 서버 로우를 생성한다.
			if (++i > 4)
			{
				// Only groups with a free slot, a non-empty name and an ip other than "0" consume
				// a row. Rejected groups leave si unchanged, so rows stay packed from the top.
				if (si < SERVER_COUNT &&
					!string.IsNullOrEmpty(ip) && 
					!string.IsNullOrEmpty(name)  &&  		
					!ip.Equals("0") && name.Length > 0)
				{
					// 서버 로우를 불러온다.
					ServerRow serverRow = LoadServerRow(si);
					if(serverRow == null)
						continue;
					
					serverRow.ServerNum = num;
					serverRow.ServerIp = ip;
					serverRow.ServerName = name;
					// Commit pushes the three fields just assigned to the row.
					serverRow.Commit();
					
					// 이벤트 방송을 하기 위한 부분
					string mstatistics = string.Empty;
					// statistics is split on "/": the first part is the displayed hero name, and
					// the second must be an integer. "Abc/1200" sets cham_number to 1200 if that
					// exceeds the current best. A non-numeric second part makes int.Parse throw
					// out of appear.
					if (!string.IsNullOrEmpty(statistics) && statistics.Length > 0)
					{
						// Util에 있는 Explode를 일부 사용해서 리스트에 통계치를 출력한다.
						List<string> statisticsList = Util.Explude(statistics, "/");
						// 통계치가 있으면
						if (statisticsList.Count > 0)
						{
							mstatistics = Util.SB(new string[]{"[本周排名第一 : ",statisticsList[0],"]"});
						}
						// 통계 수치가 2개 이상일 때 
						if (statisticsList.Count > 1)
						{
							// Strict comparison, so on a tie the earlier server in the list keeps
							// the title.
							if(int.Parse(statisticsList[1]) > cham_number)
							{
								cham_number = int.Parse(statisticsList[1]);
								m_LordOfSeverHeroName = statisticsList[0];
								cham_name = name;
							}
						}
					}
					
					// 서버 로우의 명예의 전당은 통계에 있는 내용을 넣는다.
					serverRow.ChampName = mstatistics;
					// si counts rows actually filled and drives both the hiding loop and the
					// scroll height.
					si++;
				}
				// 0으로 초기화한다.
				i = 0;
			}
		}
		// 제대로된 서버를 불러오지 않은 행들은 전부 비활성화 시킨다.
		for (i = si; i < SERVER_COUNT; i++)
		{
			// Rows created on an earlier visit that get no server this time are hidden, not
			// destroyed.
			if (SeverRow[i] != null)
			{			
				SeverRow[i].gameObject.SetActiveRecursively(false);
			}
		}
		
		// 최상단 랭킹 1위 표시 문구 세팅
		if (cham_number > 0)
		{
			// The header is filled only when some server reported a positive count; otherwise all
			// three labels are cleared.
			TotalServerUserNumsText.text = "全服本周排名第一 : " + m_LordOfSeverHeroName;
			Text_Total_LordSeverName.text = "服务器 : " + cham_name;
			Text_Total_LordVersion.text = iOS_InAppPurchase.GetInstance().get_App_Version();
		}
		else 
		{
			TotalServerUserNumsText.text = string.Empty;
			Text_Total_LordSeverName.text = string.Empty;
			Text_Total_LordVersion.text = string.Empty;
		}

		TotalServerUserNumsText.Commit();
		Text_Total_LordSeverName.Commit();
		Text_Total_LordVersion.Commit();

		// 서버리스트의 스크롤 axis는 y 방향으로 움직인다. 
		if(this.Dumy_TouchArea != null)
		{
			// Bound only on the first appear. The dummy area is handed to the scroller and camera,
			// destroyed, and nulled, so later visits skip this block.
			this.mScroller.touchArea = this.Dumy_TouchArea;
			// 픽스된 이벤트 핸들러로 바꾼다.
			this.mScroller.Delegate = (PageManager)this;
			// 카메라야 이 시점에 터치 에어리어로 설정한다.
			this.Camera_Control.viewArea = this.Dumy_TouchArea;
			Destroy(this.Dumy_TouchArea);
			// 더미 터치 에어리어에 대한 오브젝트 배열 초기화
			this.Dumy_TouchArea = null;
		}
		// 스크롤 디멘션 Y는 불러온 서버 수만큼
		this.mScroller.DimensionY = ROW_INTERVAL * si;
		// DimensionY must be set before init. Five servers give 450.
		this.mScroller.init();
		this.mScroller.Comit ();
		this.mScroller.enable = true;
		// Camera controller on.
		// 카메라가 첨화면에서 게임하면 카메라의 컨트롤주가 꺼져있으므로 인식을 안함. 그래서 여기서 카메라 컨트롤 켬.
		Camera_Control.camera.enabled = true;
		Camera_Control.camera.farClipPlane = 2000;
		Camera_Control.Enable(true);
		
		// 혹시나 응답이 늦어줘서 다시 페이지를 불러올 수 있다고 가정하고 만든 변수
		StatusData.IsTryPostTrue("PageServerList");
		// Set once the list is built so that a repeated load can be detected.
		IsLoadServerList = true;
	}
	
	/// <summary>
	/// The list is requested only when the stored timer reads 0. Storing "30" first means
	/// re-entering within that window reuses the loaded data.
	/// </summary>
	public override void Post_Before_Appear ()
	{
		if(HeroData.select_time("PageServerList_time", true) == 0)
		{
			HeroData.update ("PageServerList_time", "30");
			
			// The login server is selected before the list request is posted.
			URLRequest.SharedRequest.SelectServer("login");
			// 서버에엑 게임 데이터를 가져온다.
			gm.URL(Util.Post("do", "sL"));
		}
		
	}
		
	/// <summary>
	/// Check_Sever_Situation
	/// [서버리스트] 각 서버의 상태를 표현.
	/// </summary>
	private void Check_Sever_Situation(string severSituation)
	{
		// 타입 에러 방지.
		tk2dSprite i = null;
		switch(severSituation)
		{
		case "SeverFull" :
			i.spriteId = i.GetSpriteIdByName("01_QuestMission_perfrom02");
			i.GetComponentInChildren<tk2dTextMesh>().text = "满员";
			break;
		case "SeverComFortable" :
			i.spriteId = i.GetSpriteIdByName("01_QuestMission_perfrom03");
			i.GetComponentInChildren<tk2dTextMesh>().text = "流畅";
			break;
		case "SverConfusion" :
			i.spriteId = i.GetSpriteIdByName("01_QuestMission_perfrom01");
			i.GetComponentInChildren<tk2dTextMesh>().text = "拥挤";
			break;
		case "SeverCheckTime" :
			Util.Log("CheckTime");
			i.spriteId = i.GetSpriteIdByName("01_QuestMission_perfrom02");
			i.GetComponentInChildren<tk2dTextMesh>().text = "维护";
			break;
		case "SeverDown" :
			Util.Log("Sorry");
			i.spriteId = i.GetSpriteIdByName("01_QuestMission_perfrom02");
			i.GetComponentInChildren<tk2dTextMesh>().text = "维护";
			break;
		}
	}
}
