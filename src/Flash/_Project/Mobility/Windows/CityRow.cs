/*
 * Displays one city entry and forwards taps on its select button, as the row Index, through a
 * static delegate shared by all rows. IsExcept hides that button when the row's four coordinate
 * strings match a given list, and IsPeace shows or hides a peace marker.
 */
using UnityEngine;

public class CityRow : MonoBehaviour {
	
	public delegate	void CityClickDelegate( int index );
	
	public static CityClickDelegate  Delegate_CityClick;
	
	public	tk2dTextMesh	Text_CityNum;
	public 	GameObject 		Text_CityName;
	public  UILabel			m_Text_Label;
	public	tk2dTextMesh 	Text_Coor;
	public	tk2dTextMesh 	Text_Army;
	public  UILabel			Label_Army_Detail;
	
	private GameObject		Object_PeaceMark;
	
	private tk2dButton Button_SelectCity;
	
	public int Index;		
	public int ArmySum = 0;
	public string[] CoorList = new string[4];
	
	void Awake() {
		Text_CityNum    = Util.FindComponent<tk2dTextMesh>(gameObject, "00_Text_CityNum");
		Text_CityName   = Util.FindComponent<GameObject>(gameObject, "01_Text_CityName");
		m_Text_Label    = Text_CityName.GetComponent<UILabel>();
		Text_Coor       = Util.FindComponent<tk2dTextMesh>(gameObject, "02_Text_Coor");
		Text_Army       = Util.FindComponent<tk2dTextMesh>(gameObject, "03_Text_Army");
		Button_SelectCity = Util.FindComponent<tk2dButton>(gameObject , "05_Button_SelectCity");
		Button_SelectCity.enabled =true;
		Label_Army_Detail = Util.FindComponent<UILabel>(gameObject, "04_Label_Army_Detail");
		
		Object_PeaceMark = Util.FindComponent<GameObject>(gameObject, "08_PeaceMark");
		
		Button_SelectCity.ButtonUpEvent+=ButtonUp;
	}
	
	void ButtonUp(tk2dButton sender){
				
		if( Delegate_CityClick != null ) {
			Delegate_CityClick((int)Index);	
		}	
	}
	
	public bool IsPeace
	{
		set
		{
			// The marker child is optional; rows without it ignore this setter.
			if(Object_PeaceMark != null)
				Object_PeaceMark.SetActiveRecursively(value);			
		}
	}
	
	public void IsExcept( string[] list )
	{		
		// The button is shown first, so a row hidden by an earlier call becomes selectable again
		// unless it still matches.
		Button_SelectCity.gameObject.SetActiveRecursively(true);
		// list needs at least four entries; if any of them is null or empty, nothing is hidden. A
		// null CoorList entry never matches, because Equals(null) is false.
		if( !string.IsNullOrEmpty(list[0])&&
			!string.IsNullOrEmpty(list[1])&&
			!string.IsNullOrEmpty(list[2])&&
			!string.IsNullOrEmpty(list[3])){
				if( list[0].Equals(CoorList[0])&&
					list[1].Equals(CoorList[1])&&
					list[2].Equals(CoorList[2])&&
					list[3].Equals(CoorList[3]))
				{
					Button_SelectCity.gameObject.SetActiveRecursively(false);							
				}			
			}
	}
}
