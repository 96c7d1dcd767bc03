/*
 * Drives an on-screen numeric keypad. The digit, backspace and zero handlers edit a digit string,
 * copy it into m_SaveKeylNumber, and redraw two tk2d text meshes through
 * EventManager.Change_TextMesh. The keypad display shows the typed value with thousands
 * separators. The target text mesh shows the value clamped to m_MaxAmount, and that clamped value
 * goes to Delegate_UpdatePad on every change. CallKeyPad activates the object and seeds the string
 * with "0", or with the target's current text when IsInit is false; close moves the object to
 * m_EndPosition and deactivates it.
 */
using UnityEngine;
using System.Collections.Generic;

public class EpicKeyPad : MonoBehaviour {
	
	/// <summary>
	/// Digit string being edited. After a reset it is "0", so the first digit yields "01", which
	/// parses to 1.
	/// </summary>
	private string m_totalNumber = string.Empty;
	public tk2dTextMesh m_TargetTextMesh;
	public GameObject m_Display_Text;
	public string m_SaveKeylNumber;
	// 최대 입력가능한 양.
	public ulong m_MaxAmount;
	private Vector3 m_StartPosition;
	private Vector3 m_EndPosition;
	public bool IsInit = true;
	
	/// <summary>
	/// Receives the clamped value after each digit change; EpicKeyPadController sets it to null on
	/// every open.
	/// </summary>
	public EndPad Delegate_UpdatePad;
	
	public delegate void EndPad(ulong _value);
	
	void Awake()
	{
		this.m_StartPosition = new Vector3(320.0f,480.0f,150.0f);
		this.m_EndPosition   = new Vector3(5000.0f,480.0f,150.0f);
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	// '<KEY>' 버튼을 누르면 호출 된곳.
	public void CallKeyPad()
	{		
		gameObject.SetActiveRecursively(true);
		gameObject.transform.position = m_StartPosition;
		
		// 숫자 이미지로 화면에 표시.
		Init_DisplayNum();
	}
	
	// 이미지로 숫자를 화면에 그려주기.
	void Display_Number()
	{
		ulong saveKeylNumber = ulong.Parse(this.m_SaveKeylNumber);
		
		// 키패드의 Display 수치.
		EventManager.Change_TextMesh(m_Display_Text , string.Format("{0:###,###,###,###,###,##0}" , saveKeylNumber));
		
		// 개별입력창.
		Display_BaseInputViewer(saveKeylNumber);
	}
	
	// 기본 입력창에 입력되는 수치.
	void Display_BaseInputViewer( ulong saveKeylNumber )
	{
		ulong controlRareNumber;
		
		// Example: with m_MaxAmount 500 and input 750, the keypad display shows 750 while the
		// target shows 500 and the delegate receives 500.
		if( this.m_MaxAmount < saveKeylNumber )
		{
			// 강제로 밀어넣기.
			controlRareNumber = this.m_MaxAmount;
			EventManager.Change_TextMesh(m_TargetTextMesh , string.Format("{0:###,###,###,###,###,##0}" , controlRareNumber));
		}
		else
		{
			// 원하는 수치 밀어넣기.
			controlRareNumber = saveKeylNumber;
			EventManager.Change_TextMesh(m_TargetTextMesh , string.Format("{0:###,###,###,###,###,##0}" , controlRareNumber));
		}
		
		// 입력이 완료가 되었을 때의 처리.
		if( this.Delegate_UpdatePad != null )
		{
			Delegate_UpdatePad(controlRareNumber);
		}
	}
	
	// 입력된 수치를 저장해주는 함수.
	void Save_Number()
	{
		m_SaveKeylNumber = m_totalNumber;
	}
	
	void Init_DisplayNum()
	{
		if(this.IsInit)
		{
			this.m_totalNumber = "0";
			this.m_SaveKeylNumber = "0";
		}
		else
		{
			// Strips the current culture's group separators, so a target showing "1,234" continues
			// editing from "1234".
			this.m_totalNumber = this.m_TargetTextMesh.text.Replace(System.Globalization.NumberFormatInfo.CurrentInfo.NumberGroupSeparator, string.Empty);
			this.m_SaveKeylNumber = this.m_totalNumber;
		}
	
		// Both meshes show "0" after opening, even when editing resumes from the target's earlier
		// value.
		EventManager.Change_TextMesh(m_Display_Text , string.Format("{0:D}" , 0));
		EventManager.Change_TextMesh(m_TargetTextMesh , string.Format("{0:D}" , 0));
	}
	
	void TouchNum01()
	{
		// The 13-character cap keeps the string within ulong range, so ulong.Parse in
		// Display_Number cannot overflow.
		if( m_totalNumber.Length < 13 )
		{
			m_totalNumber = m_totalNumber + "1";
		}
		
		// 숫자를 저장
		Save_Number();
		
		// 숫자를 화면에 이미지로 뿌려줌.
		Display_Number();
	}
	
	void TouchNum02()
	{
		if( m_totalNumber.Length < 13 )
		{
			m_totalNumber = m_totalNumber + "2";
		}
		
		Save_Number();
		Display_Number();
	}
	
	void TouchNum03()
	{
		if( m_totalNumber.Length < 13 )
		{
			m_totalNumber = m_totalNumber + "3";
		}
		
		Save_Number();
		Display_Number();
	}
	
	void TouchNum04()
	{
		if( m_totalNumber.Length < 13 )
		{
			m_totalNumber = m_totalNumber + "4";
		}
		
		Save_Number();
		Display_Number();
	}
	
	void TouchNum05()
	{
		if( m_totalNumber.Length < 13 )
		{
			m_totalNumber = m_totalNumber + "5";
		}
		
		Save_Number();
		Display_Number();
	}
	
	void TouchNum06()
	{
		if( m_totalNumber.Length < 13 )
		{
			m_totalNumber = m_totalNumber + "6";
		}
		
		Save_Number();
		Display_Number();
	}
	
	void TouchNum07()
	{
		if( m_totalNumber.Length < 13 )
		{
			m_totalNumber = m_totalNumber + "7";
		}
		
		Save_Number();
		Display_Number();
	}
	
	void TouchNum08()
	{
		if( m_totalNumber.Length < 13 )
		{
			m_totalNumber = m_totalNumber + "8";
		}
		Save_Number();
		Display_Number();
	}
	
	void TouchNum09()
	{
		if( m_totalNumber.Length < 13 )
		{
			m_totalNumber = m_totalNumber + "9";
		}
		Save_Number();
		Display_Number();
	}
	
	void TouchNum10()
	{
		// Backspace. A one-character string goes back through Init_DisplayNum, which yields "0"
		// when IsInit is true and otherwise re-reads the target text. Longer strings lose their
		// last character, e.g. "0123" becomes "012".
		if( this.m_totalNumber.Length <= 1 || m_totalNumber == string.Empty )
		{
			m_totalNumber = "0";
			Save_Number();
			Init_DisplayNum();
		}
		else
		{
			m_totalNumber = m_totalNumber.Remove(m_totalNumber.Length-1 , 1);
			Save_Number();
			Display_Number();
		}
	}
	
	void TouchNum11()
	{		
		// A zero is only appended to strings of two or more characters, so "0" cannot grow into
		// "00". From "01" it gives "010", which parses to 10.
		if( this.m_totalNumber.Length <= 1 || m_totalNumber == string.Empty )
		{
			Init_DisplayNum();
		}
		else if( m_totalNumber.Length < 13  )
		{
			m_totalNumber = m_totalNumber + "0";
			Save_Number();
			Display_Number();
		}
	}
	
	void close()
	{
		m_totalNumber = "0";
		m_SaveKeylNumber = "0";
		
		gameObject.transform.position = m_EndPosition;
		gameObject.SetActiveRecursively(false);
	}
}
