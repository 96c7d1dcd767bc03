/*
 * Holds one ally hero's name and the gold and mana collected from that ally, and shows them in
 * child display objects. Awake finds the touch-area button, the name label and two text meshes by
 * child name. A caller sets HeroName, AllyCollectGold and AllyCollectMana, then calls StartClass
 * to write those values to the display. Move_TargetHeroInformation hands the stored name to the
 * PageCollectAlly page and plays the touch sound.
 */
using UnityEngine;

public class CollectAlly_Information : MonoBehaviour {

	string m_HeroName;
	ulong m_AllyCollectGold;
	ulong m_AllyCollectMana;
	
	public string HeroName
	{
		get
		{
			return m_HeroName;
		}
		set
		{
			m_HeroName = value;
		}
	}
	
	public ulong AllyCollectGold
	{
		get
		{
			return m_AllyCollectGold;
		}
		
		set
		{
			m_AllyCollectGold = value;
		}
	}

	public ulong AllyCollectMana
	{
		get
		{
			return m_AllyCollectMana;
		}
		
		set
		{
			m_AllyCollectMana = value;
		}
	}
	
	tk2dButton m_Button_HeroName_TouchArea;
	
	GameObject m_Text_AllyHeroName;
	UILabel m_Text_AllyHeroName_Label;
	
	tk2dTextMesh m_Text_AllyHeroCollectGold;
	tk2dTextMesh m_Text_AllyHeroCollectMana;

	void Awake ( )
	{
		m_Button_HeroName_TouchArea = Util.FindComponent<tk2dButton>( gameObject,"01_Button_HeroName_TouchArea" );
		
		m_Text_AllyHeroName = Util.FindComponent<GameObject>( gameObject,"Text_AllyHeroName" );
		m_Text_AllyHeroName_Label = m_Text_AllyHeroName.GetComponent<UILabel>( );
		
		m_Text_AllyHeroCollectGold = Util.FindComponent<tk2dTextMesh>( gameObject,"02_Text_AllyHeroCollectGold" );
		m_Text_AllyHeroCollectMana = Util.FindComponent<tk2dTextMesh>( gameObject,"03_Text_AllyHeroCollectMana" );
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// The properties must be set before this call, because it copies the current field values into
	/// the display; later changes are not shown until it runs again.
	/// </summary>
	public void StartClass ( )
	{
		Destroy ( m_Text_AllyHeroName.GetComponent<UIPanel>( ) );
		Destroy ( m_Text_AllyHeroName.GetComponent<Rigidbody>( ) );
		
		m_Text_AllyHeroName_Label.text = m_HeroName;
		// The "###,##0" format groups thousands and keeps one digit, so 1234567 shows as
		// "1,234,567" and 0 shows as "0".
		EventManager.Change_TextMesh( m_Text_AllyHeroCollectGold, m_AllyCollectGold.ToString( "###,##0" ) );
		EventManager.Change_TextMesh( m_Text_AllyHeroCollectMana, m_AllyCollectMana.ToString( "###,##0" ) );
	}
	
	void Move_TargetHeroInformation ( )
	{
		PageCollectAlly pageCollectAlly = GMPage.Get<PageCollectAlly>( "PageCollectAlly" );
		pageCollectAlly.Move_TargetHeroInformation ( m_HeroName );
		
		SoundManager.SoundPlay_ByName ("button_Touch");	
	}
}
