using UnityEngine;

/// <summary>
/// Class representing row for item.
/// </summary>
public class ServerRow : MonoBehaviour
{
	
	//***************************delegate****************************
	public delegate void ServerClickDelegate( int index );
	
	public static ServerClickDelegate Delegate_ServerClick;
	//***************************delegate****************************

	//UI
	UILabel Text_SeverName;

	UILabel Text_HeroName;

	tk2dButton Button_Enter;

	tk2dTextMesh Text_SeverSituation;


	public string ServerName;
	public string ServerIp;
	public string ServerNum;
	public int Index;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		Text_SeverName		= Util.FindComponent<UILabel>( gameObject, "01_Text_SeverName_01" );
		Text_HeroName		= Util.FindComponent<UILabel>( gameObject, "02_Text_HeroName_01" );
		Button_Enter		= Util.FindComponent<tk2dButton>( gameObject, "03_Button_Enter_01" );
		Text_SeverSituation	= Util.FindComponent<tk2dTextMesh>( gameObject, "04_Text_SeverSituation_01" );

		Button_Enter.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate( ButtonUp );
	}

	/// <summary>
	/// 서버 이름 대입(ServerName)
	/// </summary>
	public void Commit()
	{
		Text_SeverName.text = ServerName;
		Text_SeverName.Commit();
	}

	/// <summary>
	/// 이름 대입
	/// </summary>
	public string ChampName
	{
		set
		{
			Text_HeroName.text = value;
			Text_HeroName.Commit();
		}
	}

	/// <summary>
	/// 서버 상태 글자 대입
	/// </summary>
	public string Stats
	{
		set
		{
			Text_SeverSituation.text = value;
			Text_SeverSituation.Commit();
		}
	}


	//============= 버튼 이벤트 ==============
	/// <summary>
	/// 버튼 클릭하기
	/// </summary>
	private void ButtonUp( tk2dButton sender )
	{
		if( Delegate_ServerClick != null )
			Delegate_ServerClick( Index );
	}
}
