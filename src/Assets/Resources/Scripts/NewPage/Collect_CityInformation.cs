/*
 * Holds one city's number, name, and collected gold and mana, and shows them in child display
 * objects. Awake finds the touch-area button, the name label and three text meshes by child name.
 * Callers set the four properties, then call StartClass to write them to the display.
 */
using UnityEngine;

public class Collect_CityInformation : MonoBehaviour {
		
	tk2dButton m_Button_CityName_TouchArea;
	
	GameObject m_Text_CityName;
	UILabel m_Text_Name_Label;
	
	tk2dTextMesh m_Text_CityNumber;
	tk2dTextMesh m_Text_CollectGold;
	tk2dTextMesh m_Text_CollectMana;
	
	// 정보
	private int m_CityNumber;
	private string m_CityName;
	private ulong m_CityCollectGold;
	private ulong m_CityCollectMana;
	
	public int CityNumber
	{
		get
		{
			return m_CityNumber;
		}
		set
		{
			m_CityNumber = value;
		}
	}
	
	public string CityName
	{
		get
		{
			return m_CityName;
		}
		
		set
		{
			m_CityName = value;
		}
	}
	
	public ulong CityCollectGold
	{
		get
		{
			return m_CityCollectGold;
		}
		
		set
		{
			m_CityCollectGold = value;
		}
	}
	
	public ulong CityCollectMana
	{
		get
		{
			return m_CityCollectMana;
		}
		
		set
		{
			m_CityCollectMana = value;
		}
	}
	
	void Awake ( )
	{
		m_Button_CityName_TouchArea = Util.FindComponent<tk2dButton>( gameObject, "01_Button_CityName_TouchArea" );
		
		m_Text_CityName = Util.FindComponent<GameObject>( gameObject,"Text_CityName" );
		m_Text_Name_Label = m_Text_CityName.GetComponent<UILabel>( );
		
		m_Text_CityNumber = Util.FindComponent<tk2dTextMesh>( gameObject,"Text_CityNumber" );
		m_Text_CollectGold = Util.FindComponent<tk2dTextMesh>( gameObject,"02_Text_CollectGold" );
		m_Text_CollectMana = Util.FindComponent<tk2dTextMesh>( gameObject,"03_Text_CollectMana" );
	}
	
	public void StartClass ( )
	{
		// The number is followed by a fixed suffix, so city 3 shows as "3号城池".
		string cityNumber = m_CityNumber.ToString( ) + "号"+"城池";

		EventManager.Change_TextMesh( m_Text_CityNumber, cityNumber );
		m_Text_Name_Label.text = m_CityName;
		
		// Unity's Destroy takes effect at the end of the current frame, so these components are
		// still attached while the rest of this method runs.
		Destroy ( m_Text_CityName.GetComponent<UIPanel>( ) );
		Destroy ( m_Text_CityName.GetComponent<Rigidbody>( ) );

		// "###,###,###" has no 0 placeholder, so 1234567 shows as "1,234,567" but a value of 0
		// shows as an empty string.
		EventManager.Change_TextMesh( m_Text_CollectGold, m_CityCollectGold.ToString( "###,###,###" ) );
		EventManager.Change_TextMesh( m_Text_CollectMana, m_CityCollectMana.ToString( "###,###,###" ) );
	}
	
	void Start ( )
	{
	}
	
	void Update ( )
	{
	}
}
