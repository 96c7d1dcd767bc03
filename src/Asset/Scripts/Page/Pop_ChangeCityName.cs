using UnityEngine;

// 도시 이름 바꾸기 창.
// PageCity 가 이름 변경 비용(request cityN-도시번호 → HeroData "city/renameCost/도시번호")을 받은 뒤 띄운다.
// 새 이름을 키보드로 입력받아 확인하면 이름을 바꾸는 명령을 보낸다 :
//   do town cmd rename:도시번호:새이름 request r1:r2:cityN-도시번호
// 성공하면 창을 닫고 PageCity 를 새로 고친다.
public class Pop_ChangeCityName : PopManager
{
	const string PLACEHOLDER = "输入城池名称";

	int m_Current_CityNumber = 0;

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
		m_Text_RenameCost		= FindComponent<tk2dTextMesh>("03_Text_RenameCost");
		m_Text_InputCityName	= FindComponent<UILabel>("04_Text_InputCityName");

		mKeyboardControl = gameObject.AddComponent("KeyboardControl") as KeyboardControl;
		mKeyboardControl.SetReceiver(m_Text_InputCityName, FindComponent<tk2dButton>("04_Button_InputCityName"), Color.black, PLACEHOLDER);
	}

	public override void willAppear()
	{
		ci = "none";
		mKeyboardControl.Init(m_Text_InputCityName, null);
		EventManager.Change_TextMesh(m_Text_RenameCost, HeroData.select(Util.SB("city/renameCost/", m_Current_CityNumber.ToString())));
	}

	public override void ok()
	{
		string name = m_Text_InputCityName.text.Trim();
		if(name.Length == 0 || name.Equals(PLACEHOLDER))
		{
			gm.ShowAlert("请输入名称");
			return;
		}//if

		WWWForm form = Util.Post("do", "town", "cmd", Util.SB("rename:", m_Current_CityNumber.ToString(), ":", name),
		                              "request", Util.SB("r1:r2:cityN-", m_Current_CityNumber.ToString()));
		if(gm.URL(form))
		{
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

		gm.HidePopUp(true);
		((PageCity)NowPage).Update_CityPage();
	}
}//class Pop_ChangeCityName
