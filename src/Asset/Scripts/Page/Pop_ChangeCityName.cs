using UnityEngine;

// 도시 이름 바꾸기 창.
// PageCity 가 이름 변경 비용(request cityN-도시번호 → HeroData "city/renameCost/도시번호")을 받은 뒤 띄운다.
// 새 이름을 키보드로 입력받아 확인하면 수정을 쓰고 이름을 바꾸는 명령을 보낸다 :
//   do town cmd rename:도시번호:새이름 request r1:r2:cityN-도시번호
// 성공하면 창을 닫고 PageCity 를 새로 고친다.
public class Pop_ChangeCityName : PopManager
{
	const string PLACEHOLDER = "输入城池名称";
	const int NAME_MAXLENGTH = 8;

	int m_Current_CityNumber = 0;
	int m_RenameCost = 0;
	string m_NewCityName = null;

	tk2dTextMesh m_Text_Title;
	tk2dTextMesh m_Text_Contents;
	tk2dTextMesh m_Text_RenameCost;
	UILabel m_Text_InputCityName;

	KeyboardControl mKeyboardControl;

	public int Current_CityNumber
	{
		get{ return m_Current_CityNumber;}
		set{ m_Current_CityNumber = value;}
	}

	void Awake()
	{
		m_Text_Title			= FindComponent<tk2dTextMesh>("01_Text_Title");
		m_Text_Contents			= FindComponent<tk2dTextMesh>("02_Text_Explanation");
		m_Text_RenameCost		= FindComponent<tk2dTextMesh>("03_Text_RenameCost");
		m_Text_InputCityName	= FindComponent<UILabel>("04_Text_InputCityName");

		mKeyboardControl = gameObject.AddComponent("KeyboardControl") as KeyboardControl;
		mKeyboardControl.SetReceiver(m_Text_InputCityName, FindComponent<tk2dButton>("04_Button_InputCityName"), Color.black, PLACEHOLDER);
	}

	public override void willAppear()
	{
		ci = "none";
		m_NewCityName = null;
		mKeyboardControl.Init(m_Text_InputCityName, null);

		m_RenameCost = HeroData.select_int(Util.SB("city/renameCost/", m_Current_CityNumber.ToString()));

		string cityName = HeroData.select(Util.SB("city/name/", m_Current_CityNumber.ToString()));

		EventManager.Change_TextMesh(m_Text_Title, "更改城池名称");
		EventManager.Change_TextMesh(m_Text_Contents, Util.SB("请输入 [", cityName, "] 的新名称.\n(2~", NAME_MAXLENGTH.ToString(), "个字)"));
		EventManager.Change_TextMesh_Grade(m_Text_RenameCost, Util.SB("水晶 ", m_RenameCost.ToString("#,##0"), " 个"), isEnoughCrystal(m_RenameCost) ? 1 : 7);
	}

	// 입력한 이름 : 비었거나 안내 문구 그대로면 null.
	string InputCityName
	{
		get
		{
			if(m_Text_InputCityName == null || string.IsNullOrEmpty(m_Text_InputCityName.text))
			{
				return null;
			}//if

			string name = m_Text_InputCityName.text.Trim();
			if(name.Length == 0 || name.Equals(PLACEHOLDER))
			{
				return null;
			}//if

			return name;
		}
	}

	public override void ok()
	{
		SoundManager.SoundPlay_ByName("button_Touch");

		string name = InputCityName;
		if(string.IsNullOrEmpty(name))
		{
			gm.ShowAlert("请输入城池名称");
			return;
		}//if

		var regex = new System.Text.RegularExpressions.Regex("^[一-龥a-zA-Z0-9_]{2," + NAME_MAXLENGTH + "}$");
		if(!regex.IsMatch(name))
		{
			gm.ShowAlert("请正确输入城池名称");
			return;
		}//if

		if(name.Equals(HeroData.select(Util.SB("city/name/", m_Current_CityNumber.ToString()))))
		{
			gm.ShowAlert("与当前城池名称相同");
			return;
		}//if

		if(!isEnoughCrystal(m_RenameCost))
		{
			// 수정이 모자라면 비용 부족 창으로 바꾼다.
			gm.ShowPopUp("Pop_Lake_Payment");
			return;
		}//if

		WWWForm form = Util.Post("do", "town", "cmd", Util.SB("rename:", m_Current_CityNumber.ToString(), ":", name),
		                              "request", Util.SB("r1:r2:cityN-", m_Current_CityNumber.ToString()));
		if(gm.URL(form))
		{
			m_NewCityName = name;
			ci = "Command_ChangeCityName";
		}//if
	}

	public override void success_Recv_Data()
	{
		if(!ci.Equals("Command_ChangeCityName"))
		{
			return;
		}//if
		ci = "none";

		// r1 로 목록이 다시 오지만, 바로 보이도록 먼저 바꿔 둔다.
		HeroData.update(Util.SB("city/name/", m_Current_CityNumber.ToString()), m_NewCityName);

		if(m_RenameCost > 0)
		{
			iOS_InAppPurchase.GetInstance().td_Coin_Change("更改城池名称", m_RenameCost);
		}//if

		gm.HidePopUp(true);

		PageCity pageCity = NowPage as PageCity;
		if(pageCity != null)
		{
			pageCity.Update_CityPage();
		}//if
	}

	public override void err_Recv_Data()
	{
		ci = "none";
	}

	public override void cancel()
	{
		close();
	}

	public override void close()
	{
		SoundManager.SoundPlay_ByName("button_Touch");
		ci = "none";
		gm.HidePopUp(true);
	}
}//class Pop_ChangeCityName
