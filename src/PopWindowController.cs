/*
 * Stretches a pop-up window vertically and styles its option text lines. The first call to
 * ReSize_BackGround records the starting local positions of the controller, top and bottom content
 * objects and the two sliced-sprite sizes. Every call restores that snapshot before applying the
 * new offset, so repeated calls do not pile up. The height change m_edit_LengthY is capped at
 * MAX_POPWINDWOLENGTH, added in full to both window heights and split in half between raising the
 * top content and lowering the bottom content. Set_OptionText places a right-hand text just after
 * a left text and colors both by an option grade string.
 */
using UnityEngine;

public class PopWindowController : MonoBehaviour {
	public tk2dSlicedSprite m_LeftWindow;
	public tk2dSlicedSprite m_RightWindow;
	public GameObject m_Positon_ControllObject;
	public GameObject m_Top_Contents;
	public GameObject m_Bottom_Contents;
	public GameObject[] m_Text_Item_OptionInfo;
	public tk2dTextMesh[] m_Left_OPtionTextMesh;
	public tk2dTextMesh[] m_Right_OPtionTextMesh;
	Vector3 init_Positon_ControllObject;
	Vector3 init_Top_Contents;
	Vector3 init_Bottom_Contents;
	Vector2 init__LeftWindow;
	Vector2 init__RightWindow;
	/// <summary>
	/// <popUpWindow에 Length0이 변경될 경우>
	/// 그림의 경계부분이 외부에서 들여다보이지 않게 적절한 비율로 수치를 조정해 줍니다.
	/// -Bottom 
	/// m_Top_Contents
	/// m_Position_ControllObject
	/// :m_Top_Contents
	/// m_Hi_Grade
	/// m_Low_Grade.
	/// </summary>
	public float m_PopPositionY;
	public float m_edit_LengthY;//문단에서 object간의 간격을 쓰는 것보다는
	public int maxObj = 28;
	
	                            //틀의 줄을 이용해 조절하는 것이 좋겠다.
	public float m_Line_Length = 29;
	
	Vector2 textLocation;
	/// <summary>
	/// Upper bound for m_edit_LengthY, in the same units as the sliced sprites' dimensions.
	/// ReSize_BackGround writes the clamped value back into the public field.
	/// </summary>
	public static int MAX_POPWINDWOLENGTH = 225;
	void Start () {
	}
	int test;
	
	void Update () {
	}
	
	private bool isInit;
	/// <summary>
	/// For example, with m_edit_LengthY = 300 the field becomes 225 and gg is 112.5. The top
	/// content moves up 112.5, the bottom content moves down 112.5, and each window's height grows
	/// by 225 over its recorded start size. The serialized references must be assigned before the
	/// first call, because Init_Object reads them then.
	/// </summary>
	public void ReSize_BackGround()
	{
		Init_Object();
		Init_ObjectPosition();
		//사이즈가 파라미터보다 큰 경우 파라미터로 고정시키고 파라미터 기준으로 연산.
		m_edit_LengthY = (m_edit_LengthY > MAX_POPWINDWOLENGTH) ? MAX_POPWINDWOLENGTH : m_edit_LengthY;
		// Half of the clamped length, so the top and bottom contents together spread by the same
		// amount that the window heights grow.
		float gg = (m_edit_LengthY * 0.5f > MAX_POPWINDWOLENGTH * 0.5f) ? (MAX_POPWINDWOLENGTH * 0.5f) : (m_edit_LengthY * 0.5f);
		// Applied after Init_ObjectPosition has reset the controller, so the offset is measured
		// from the recorded start each time rather than stacking on the previous call.
		m_Positon_ControllObject.transform.Translate(0,m_PopPositionY,0);
		m_Top_Contents.transform.localPosition = new Vector3(0,m_Top_Contents.transform.localPosition.y+gg,0);
		m_Bottom_Contents.transform.localPosition = new Vector3(0,m_Bottom_Contents.transform.localPosition.y-gg,0);
		m_LeftWindow.dimensions = new Vector2(m_LeftWindow.dimensions.x,m_LeftWindow.dimensions.y +m_edit_LengthY);
		m_RightWindow.dimensions = new Vector2(m_RightWindow.dimensions.x,m_RightWindow.dimensions.y +m_edit_LengthY);
	}
	
	/// <summary>
	/// Restores the snapshot taken by Init_Object. Running it before every resize means the same
	/// inputs always give the same layout.
	/// </summary>
	void Init_ObjectPosition()
	{
		 m_Positon_ControllObject.transform.localPosition 	= init_Positon_ControllObject;
	     m_Top_Contents.transform.localPosition				= init_Top_Contents;
		 m_Bottom_Contents.transform.localPosition			= init_Bottom_Contents;
		 m_LeftWindow.dimensions							= init__LeftWindow;
		 m_RightWindow.dimensions							= init__RightWindow;
	}
	
	/// <summary>
	/// Copies left_TextObj's local position to right_TextObj, then shifts it right by the measured
	/// width of default_OptionText so the added text starts where the left text ends. The two line
	/// up only when both meshes share one parent space. An optionGrade matching none of the five
	/// cases still moves the right text but leaves both texts' contents and colors unchanged.
	/// </summary>
	public void Set_OptionText(tk2dTextMesh left_TextObj, tk2dTextMesh right_TextObj, string default_OptionText,string add_OptionText, string optionGrade)
	{
		right_TextObj.transform.localPosition = new Vector3(left_TextObj.transform.localPosition.x, left_TextObj.transform.localPosition.y, left_TextObj.transform.localPosition.z);
		textLocation = left_TextObj.GetMeshDimensionsForString(default_OptionText);
		right_TextObj.transform.localPosition = new Vector3(right_TextObj.transform.localPosition.x + textLocation.x, right_TextObj.transform.localPosition.y, right_TextObj.transform.localPosition.z);
		
		switch(optionGrade)
		{
		case "附加能力":
			EventManager.Change_TextMesh_Grade(left_TextObj, default_OptionText,4);
			EventManager.Change_TextMesh_Grade(right_TextObj,"(附加能力)",4);
			break;
		case "提升能力":
			left_TextObj.color = Color.white;
			EventManager.Change_TextMesh(left_TextObj,default_OptionText);
			EventManager.Change_TextMesh_Grade(right_TextObj,add_OptionText,2);
			break;
		case "相同能力":
			left_TextObj.color = Color.white;
			EventManager.Change_TextMesh(left_TextObj,default_OptionText);
			EventManager.Change_TextMesh(right_TextObj,string.Empty);
			break;
		case "减少能力":
			left_TextObj.color = Color.white;
			EventManager.Change_TextMesh(left_TextObj,default_OptionText);
			EventManager.Change_TextMesh(right_TextObj,add_OptionText,Color.red);
			break;
		case "丢失能力":
			EventManager.Change_TextMesh(left_TextObj,default_OptionText,Color.gray);
			EventManager.Change_TextMesh(right_TextObj,"(丢失能力)",Color.gray);
			break;
		}
	}
	
	public void ttt()
	{
	}
	
	/// <summary>
	/// Takes the layout snapshot only once per component instance. isInit stays true afterwards, so
	/// later calls return early and the first-ever state remains the reset target.
	/// </summary>
	private void Init_Object()
	{
		if(!isInit)
		{
			isInit 								= true;
		}
		else if(isInit)
		{
			return;
		}
		
		init_Positon_ControllObject	 		= m_Positon_ControllObject.transform.localPosition;
	    init_Top_Contents					= m_Top_Contents.transform.localPosition;
		init_Bottom_Contents				= m_Bottom_Contents.transform.localPosition;
		init__LeftWindow					= m_LeftWindow.dimensions;
		init__RightWindow					= m_RightWindow.dimensions;
	}
	
	
}
