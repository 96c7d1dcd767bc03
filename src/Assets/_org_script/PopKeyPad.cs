/*
 * Numeric keypad popup that builds up to 13 digits in totalNumber. Each digit key appends, saves
 * the string through EventManager.Save_KeyPadNumber, then Display_Number reads "Key_Number" from
 * PlayerPrefs. It formats that value, shows it and passes it to mNowPage.NumberKeyPad_Editting.
 * Opening resets the entry to 0; Enter only closes.
 */
using UnityEngine;

public class PopKeyPad : PopManager
{	///<summary>
	///	숫자를 입력하는 키패드
	/// </summary>
	tk2dTextMesh m_Display_Text;
	string totalNumber;

	void Awake()
	{		
		m_Display_Text = FindComponent<tk2dTextMesh>("03_Text_Display");
	}
	

	override public void willAppear()
	{

		Init_DisplayNum ();
	}
	


	void Display_Number()
	{
		// The # pattern groups by thousands, so 1234567 shows as 1,234,567.
		string Num_Key = string.Format("{0:###,###,###,###,###,###}", ulong.Parse(PlayerPrefs.GetString("Key_Number")));
		Util.Text (m_Display_Text, Num_Key);
		mNowPage.NumberKeyPad_Editting(Num_Key);
	}

	void Save_Number()
	{
		EventManager.Save_KeyPadNumber(totalNumber);
	}

	void Init_DisplayNum()
	{
		totalNumber = string.Empty;
		EventManager.Save_KeyPadNumber("0");
		EventManager.Change_TextMesh(m_Display_Text, 0+"");
	}

	void TouchNum01()
	{	
		// The 13-digit cap keeps the entry at most 9,999,999,999,999, within the ulong parse.
		if (totalNumber.Length < 13) {
			totalNumber += "1";
		}
		Save_Number();
		Display_Number();
	}
	void TouchNum02()
	{	
		if (totalNumber.Length < 13) {
			totalNumber += "2";
		}
		Save_Number();
		Display_Number();
	}
	void TouchNum03()
	{
		if (totalNumber.Length < 13) {
			totalNumber += "3";
		} 
		Save_Number();
		Display_Number();
	}
	void TouchNum04()
	{
		if (totalNumber.Length < 13) {
			totalNumber += "4";
		}
		Save_Number();
		Display_Number();
	}
	void TouchNum05()
	{	
		if (totalNumber.Length < 13) {
			totalNumber += "5";
		} 
		Save_Number();
		Display_Number();
	}
	void TouchNum06()
	{	
		if (totalNumber.Length < 13) {
			totalNumber += "6";
		} 
		Save_Number();
		Display_Number();
	}
	void TouchNum07()
	{
		if (totalNumber.Length < 13) {
			totalNumber += "7";
		} 
		Save_Number();
		Display_Number();
	}
	void TouchNum08()
	{	
		if (totalNumber.Length < 13) {
			totalNumber += "8";
		} 
		Save_Number();
		Display_Number();
	}
	void TouchNum09()
	{	
		if (totalNumber.Length < 13) {
			totalNumber += "9";
		} 
		Save_Number();
		Display_Number();
	}
	/// <summary>
	/// Backspace: with one digit or none left it resets to 0 rather than leaving an empty entry.
	/// </summary>
	void TouchNum10()
	{	
		if ( (totalNumber.Length > 1) && (totalNumber != string.Empty) ) {
			totalNumber = totalNumber.Remove(totalNumber.Length - 1, 1);
			Save_Number();
			Display_Number();
		} else {
			Init_DisplayNum();
		}
	}
	/// <summary>
	/// The zero key appends only after another digit, so the entry never starts with a zero.
	/// </summary>
	void TouchNum11()
	{
		if ( (totalNumber.Length > 0) && (totalNumber != string.Empty) ) {
			if (totalNumber.Length < 13) {
				totalNumber += 0;
				Save_Number();
				Display_Number();
			}
		} else {
			Init_DisplayNum();
		}
	}

	void Enter()
	{
		close ();
	}

	public override void appear ()
	{

	}

	public override void disappear ()
	{

	}

	public override void updatePage ()
	{

	}

	public override string title
	{
		get
		{
			return string.Empty;
		}
		set
		{
			
		}
	}
	public override string content
	{
		get
		{
			return string.Empty;
		}
		set
		{
			
		}
	}
	public override string confirm
	{
		get
		{
			return string.Empty;
		}
		set
		{
			
		}
	}
}
