/*
 * Static helpers for tk2d sprites, buttons and text meshes, for loading textures into a cache that
 * UnloadUnuserdResource later empties, for saving and restoring a page's child positions by object
 * name, and for writing selected ids and scroll values to PlayerPrefs. Other helpers format
 * durations and large numbers as short strings, wrap and cut text, and map grades to colours. Item
 * numbers are split into a base id and a count by looking them up in TableData. Page_Position_Load
 * needs an earlier Page_Position_Save under the same name, and the Arrangement_ helpers pair list
 * entries with array slots by index.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public class EventManager : MonoBehaviour {
	// 텍스쳐 변경한 오브젝트 저장소
	private static Dictionary<string, GameObject> mChangeTexObjectsCache = new Dictionary<string, GameObject>();
	
	// Skill / Army / Item 이동네 필요한 위치값.
	public static Dictionary<string , PageLocationData> dicPageObject_LocationInfo;
	
	/// <summary>
	/// Snapshot of one page: every Transform under the saved object, with the world position each
	/// had at save time, kept at matching indices.
	/// </summary>
	public class PageLocationData
	{
		public Transform[] childObject_List;
		public Vector3[]   initialization_Obj_Position;
	}
	//=========================================================

	// 이미지
	public static void Change_2DTKIMG_ByName( GameObject targetObjectName, string img_Name_InCollection )
	{
		MeshRenderer tempMeshRender = targetObjectName.GetComponent<MeshRenderer>();
		
		// The renderer is enabled before the check, so an object hidden by an earlier null or "0"
		// name shows again once it is given a real name.
		tempMeshRender.enabled = true;
		
		if(img_Name_InCollection == null || img_Name_InCollection == "0" )
		{
			tempMeshRender.enabled = false;
			return ;
		}
		
		// Sprite 이미지 변환.
		tk2dSprite temp2DTK = targetObjectName.GetComponent<tk2dSprite>();
		temp2DTK.spriteId = temp2DTK.GetSpriteIdByName(img_Name_InCollection);
	}
	
	public static void Change_2DTKButton_Img_ByName( GameObject targetObjectName, string img_Name_InCollection)
	{
		// 오브젝트 활성화.
		targetObjectName.active = true;
		
		// 비어있을경우 off
		if( img_Name_InCollection == null )
		{
			targetObjectName.active = false;
			return ;
		}
		
		// Sprite 이미지 변환.
		tk2dSprite temp2DTK = targetObjectName.GetComponent<tk2dSprite>();
		temp2DTK.spriteId = temp2DTK.GetSpriteIdByName(img_Name_InCollection);

		// 버튼에 Sprite 이미지 변환.
		tk2dButton tempButtonsprite = targetObjectName.GetComponent<tk2dButton>();
		// All three button states get the same sprite, and UpdateSpriteIds applies those names to
		// the button.
		tempButtonsprite.buttonDownSprite = img_Name_InCollection;
		tempButtonsprite.buttonUpSprite = img_Name_InCollection;
		tempButtonsprite.buttonPressedSprite = img_Name_InCollection;
		tempButtonsprite.UpdateSpriteIds();	
	}
	
	// Texture 변경
	public static void Change_Texture( GameObject targetObject, string fileLocate)
	{
		Texture2D _Texture = null;
		_Texture = Resources.Load(fileLocate, typeof(Texture2D)) as Texture2D;

		
		// Nothing changes when the object is null or the texture fails to load. Otherwise the
		// object is recorded so UnloadUnuserdResource can strip the texture later.
		if(targetObject != null && _Texture)
		{
			// Keyed by the object's ToString, so objects with matching ToString values share one
			// entry.
			Util.DicAdd(mChangeTexObjectsCache, targetObject.ToString(), targetObject);
			targetObject.renderer.material.mainTexture = null;
			targetObject.renderer.material.mainTexture = _Texture;
			targetObject.renderer.material.shader = Shader.Find("tk2d/BlendVertexColor");
		}
		
		if( StatusData.IS_LOGING )
		{
			Debug.Log("UsedMemory " + GC.GetTotalMemory(false));
		}
	}
	
	// 텍스쳐 언로드
	public static void UnloadUnuserdResource()
	{		
		foreach (GameObject obj in mChangeTexObjectsCache.Values) 
		{
			if (obj.renderer.material.mainTexture != null)
			{
				obj.renderer.material.mainTexture = null;
			}
			
			if( StatusData.IS_LOGING )
			{
				Debug.Log(obj + " -- Unload");
			}
		}
		
		mChangeTexObjectsCache.Clear();
		// Textures are detached and the cache cleared first, so these objects no longer hold the
		// textures when UnloadUnusedAssets runs.
		Resources.UnloadUnusedAssets();
	}
	
	public static void Change_TextMesh( GameObject targetObject , string changeString )
	{
		tk2dTextMesh textMesh = targetObject.GetComponent<tk2dTextMesh>();
		textMesh.text = changeString;
		textMesh.Commit();
	}
	
	public static void Change_TextMesh(tk2dTextMesh targetObject, string changeString)
	{
		// Null or empty input becomes an empty text instead of being assigned as is.
		if( string.IsNullOrEmpty(changeString) )
		{	
			targetObject.text = string.Empty;
			targetObject.Commit();
			return ;
		}
		
		
		targetObject.text = changeString;
		targetObject.Commit();
	}
	// Cut_TextCount 만큼 줄바꿈.
	public static void Change_TextMesh( GameObject targetObject, string changeString , int cut_TextCount )
	{
		tk2dTextMesh tempFont = targetObject.GetComponent<tk2dTextMesh>();
		tempFont.text = Insert_EnterLine(changeString , cut_TextCount);
		tempFont.Commit();
	}
	
	public static void Change_TextMesh(tk2dTextMesh targetObject , string changeString, int cut_TextCount)
	{
		tk2dTextMesh tempFont = targetObject.GetComponent<tk2dTextMesh>();
		tempFont.text = Insert_EnterLine(changeString , cut_TextCount);
		tempFont.Commit();
	}
	
	
	// 텍스트의 색상을 변경한다.
	public static void Change_TextMesh( GameObject targetObject , string changeString , Color color )
	{
		tk2dTextMesh textMesh = targetObject.GetComponent<tk2dTextMesh>();
		textMesh.text = changeString;
		textMesh.color = color;
		textMesh.Commit();
	}
	
	public static void Change_TextMesh(tk2dTextMesh targetObject , string changeString , Color color)
	{
		targetObject.text = changeString;
		targetObject.color = color;
		targetObject.Commit();
	}
	
	// 텍스트 크기변경
	public static void Change_TextMesh( GameObject targetObject , string changeString , Color color , Vector3 scale)
	{
		tk2dTextMesh textMesh = targetObject.GetComponent<tk2dTextMesh>();
		textMesh.text  = changeString;
		textMesh.color = color;
		textMesh.scale = scale;
		textMesh.Commit();
	}
	
	// Dimension 계산.
	public static Vector2 TextMesh_Dimension( GameObject targetObject , string changeString)
	{
		tk2dTextMesh textMesh = targetObject.GetComponent<tk2dTextMesh>();
		return textMesh.GetMeshDimensionsForString(changeString);
	}
	
	// Grade에 따른 폰트 색상변경.
	public static void Change_TextMesh_Grade( GameObject targetObject , string changeString , int grade  )
	{
		tk2dTextMesh textMesh = targetObject.GetComponent<tk2dTextMesh>();
		
		textMesh.text = changeString;
		textMesh.color = (Color) Color_Grade(grade);
		textMesh.Commit();
	}
	
	public static void Change_TextMesh_Grade(tk2dTextMesh targetObject , string changeString , int grade)
	{

		targetObject.text = changeString;
		targetObject.color = (Color) Color_Grade(grade);
		targetObject.Commit();
	}
	
	public static void Change_TextMesh_Percent( tk2dTextMesh targetObject , string changeString )
	{
		// Input is a fraction text: "0.25" becomes 25, which is passed with "%" to
		// Util.StringBuild.
		changeString = Util.StringBuild(( float.Parse(changeString) * 100 ).ToString() , "%");
		Change_TextMesh(targetObject, changeString);
	}
	
	// 텍스트를 자르고 마지막을 ... 추가하기.
	public static string CutTextAndAddDot(string inputText , int textLength)
	{
		string temp = inputText;
		// Overlong text keeps textLength-2 characters plus "...". For example, ("abcdefghij", 5)
		// gives "abc...", which is six characters. A textLength below 2 makes Remove throw.
		temp = temp.Length > textLength ? (temp.Remove(textLength-2) + "...") : temp;
		return temp;
	}
	
	// 페이지 이동시 원래 위치로 되돌려받기 Save.
	public static void Page_Position_Save( GameObject targetObject )
	{
		// 한페이지에 하나의 Object.
		if( dicPageObject_LocationInfo == null ) { dicPageObject_LocationInfo = new Dictionary<string, PageLocationData>(); }
		
		PageLocationData tempData = new PageLocationData();
		
		// GetComponentsInChildren includes the object's own Transform and, by default, only active
		// children.
		tempData.childObject_List = targetObject.GetComponentsInChildren<Transform>();
		tempData.initialization_Obj_Position = new Vector3[tempData.childObject_List.Length];
		
		int index = 0;
		
		foreach( Transform child in tempData.childObject_List )
		{
			tempData.initialization_Obj_Position[index] = child.position;
			index ++;
		}
		
		// A later save under the same object name replaces the earlier snapshot.
		dicPageObject_LocationInfo[targetObject.name] = tempData;
	}
	
	// 페이지 이동시 원래 위치로 되돌려받기 Load.
	public static void Page_Position_Load( GameObject targetObject )
	{
		int index = 0;
		// Throws when no snapshot exists for this name, including when Page_Position_Save has
		// never run and the dictionary is still null.
		PageLocationData tempData = dicPageObject_LocationInfo[targetObject.name];
		
		foreach( Transform child in tempData.childObject_List )
		{
			child.position = tempData.initialization_Obj_Position[index];
			index ++;
		}
		
		// The root Transform is in the snapshot list, so its restored position is then replaced by
		// GM.mPosPage.
		targetObject.transform.position = GM.mPosPage;
	}
	
	// 스킬 버프(상징성)를 클릭해서 넘어갔을때. 스킬 번호 저장.
	public static void Save_SkillNum( int skill_Numver )
	{
		PlayerPrefs.SetInt("Call_SkillBuff_ByNum" , skill_Numver);
	}
	
	// 부대를 클릭했을때. 부대 번호 저장.
	public static void Save_ArmyNum( int army_Number )
	{
		PlayerPrefs.SetInt("Call_Army_ByNum", army_Number);
	}
	
	// 용병을 클릭했을때. 용병 번호 저장.
	public static void Save_SubHero_ByNum( int subHero_ByNum )
	{
		PlayerPrefs.SetInt("Call_SubHero_ByNum", subHero_ByNum);
	}
	
	// 몬스터 클릭했을때. 몬스터 번호 저장.
	public static void Save_Monster_ByNum( int monster_ByNum )
	{
		PlayerPrefs.SetInt("Call_Monster_ByNum", monster_ByNum);
	}
	
	// 아이템 클릭했을때. 아이템 번호 저장.
	public static void Save_Item_ByNum( int item_ByNum )
	{
		PlayerPrefs.SetInt("Call_Item_ByNum" , item_ByNum);
		
		// 수치가 제거된 아이템 번호를 저장한다.
		int item_INIT = Item_NumberCountDelete(item_ByNum);
		// Both the full item number and its count-stripped form are stored. For example, 100305 is
		// also stored as 100300 when TableData has no kind for it.
		PlayerPrefs.SetInt("Call_Item_ByNum_INIT" , item_INIT);
	}
	
	// 키패드에 입력된 숫자 저장.
	public static void Save_KeyPadNumber( string keyNumber )
	{
		PlayerPrefs.SetString("Key_Number", keyNumber);
	}
	
	// Scroll 컨텐츠 길이 저장.
	public static void Save_ScrollContents_Dimension( Vector2 scrollContents_Dimension )
	{
		// Each component goes under its own PlayerPrefs key, overwriting any earlier value.
		PlayerPrefs.SetFloat("scrollContents_Dimension_X" , scrollContents_Dimension.x);
		PlayerPrefs.SetFloat("scrollContents_Dimension_Y" , scrollContents_Dimension.y);
	}
	
	// Scroll 컨텐츠의 원래 위치 저장.
	public static void Save_ScrollContents_Position( Vector3 scrollContents_Position )
	{
		PlayerPrefs.SetFloat("scrollContents_Position_X", scrollContents_Position.x);
		PlayerPrefs.SetFloat("scrollContents_Position_Y", scrollContents_Position.y);
		PlayerPrefs.SetFloat("scrollContents_Position_Z", scrollContents_Position.z);
	}
	
	// 2D 콜라이더의 전체 영역 구하기.
	public static Vector3 Area_Length( GameObject max, GameObject min)
	{
		// World-space offset from min to max, i.e. the extent spanned by the two marker objects.
		Vector3 temp = max.transform.position - min.transform.position;
			
		return temp;
	}
	
	// 유지시간 초단위를 시분초로 표현.
	public static string Time_Display_All( int time_Total )
	{
		int day, hour, minute, second;
		
		// Example: 90061 seconds gives 1 day, 1 hour, 1 minute and 1 second, shown as "1天 1小时 1分
		// 1秒".
		day = time_Total/86400;
		time_Total = (time_Total%86400);
		
		hour = time_Total/3600;
		time_Total = (time_Total%3600);
		
		minute = time_Total/60;
		time_Total = (time_Total%60);
		
		second = time_Total;
		
		string time_day = day.ToString() + "天";
		string time_hour = hour.ToString() + "小时";
		string time_minute = minute.ToString() + "分";
		string time_second = second.ToString() + "秒";
		
		if( time_day == "0天" )		{ time_day = string.Empty; }
		if( time_hour == "0小时" ) 	{ time_hour = string.Empty; }
		if( time_minute == "0分" )	{ time_minute = string.Empty; }
		if( time_second == "0秒" )	{ time_second = string.Empty; }
		// Zero parts become empty, but their separating spaces stay, so 3600 gives " 1小时  " and 0
		// gives three spaces.
		string result = time_day + " " + time_hour + " " + time_minute + " " + time_second;
		
		return result;
	}
	
	// 스킬의 남은시간을 표시하기 위한 함수.
	public static string Time_Display_Skill( int time_Total )
	{
		const int DAY  = 24*60*60;
		const int HOUR = 60*60;
		
		string result;
		
		// A day or more shows whole days only, e.g. 90000 gives "1天". An hour or more shows hours
		// and minutes with their units and no spaces, e.g. 3725 gives 1 hour 2 minutes. Shorter
		// times use Time_Display_All, e.g. 125 gives "  2分 5秒".
		if( time_Total >= DAY ) 
		{
			int day;
			day = time_Total/DAY;

			result = day.ToString() + "天";
		}
		else if( time_Total >= HOUR)
		{
			int hour, minute;
			
			hour = time_Total/3600;
			time_Total = (time_Total%3600);
			
			minute = time_Total/60;
			time_Total = (time_Total%60);
			
			string time_hour = hour.ToString() + "小时";
			string time_minute = minute.ToString() + "分";
			
			result = Util.StringBuild(hour.ToString(), "小时", minute.ToString(), "分");
		}
		else
		{
			result = Time_Display_All(time_Total);
		}
		
		return result;
	}
	
	// 문자열을 일정 텍스트가 지나면 개행처리를 삽입.
	public static string Insert_EnterLine(string tempText , int cut_TextCount)
	{
		// Null passes through unchanged. cut_TextCount must be non-zero, or the modulo throws.
		if( tempText == null )
		{
			return null;
		}
		
		StringBuilder temp = Util.CleanStrBuilder();
		
		int step = 0;
		
		foreach( char temp_char  in tempText)
		{
			temp.Append(temp_char);
			// A newline follows every cut_TextCount-th character, e.g. ("abcdefg", 3) gives
			// "abc\ndef\ng". When the length is an exact multiple, the result ends with a newline.
			if((step+1) % cut_TextCount == 0)
			{
				temp.Append("\n");
			}
			step++;
		}
		
		
		// A single space that would start a new line is dropped.
		return temp.ToString().Replace("\n ", "\n");
	}
	
	// 등급(색상) 계산.
	public static Color32 Color_Grade( int index )
	{
		// Grades 1 to 8 map to fixed opaque colours. Any other value gives white with alpha 1 out
		// of 255, which is almost invisible.
		Color32 result;
		
		switch( index )
		{
		case 1:// 흰색 일반
			result = new Color32(255,255,255,255);
			break;
			
		case 2: // 녹색  유니크
			result = new Color32(0,255,0,255);
			break;
			
		case 3: // 하늘색  레어
			result = new Color32(70,172,244,255);
			break;
			
		case 4: // 보라색  에픽.
			result = new Color32(128,0,128,255);
			break;
			
		case 5:
			result = new Color32(255,255,0,255);
			break;
			
		case 6: // 노랑  전설
			result = new Color32(255,215,0,255);
			break;
			
		case 7: // 주황  신화
			result = new Color32(255,165,0,255);
			break;
			
		case 8: // 빨강  무적의
			result = new Color32(255,0,0,255);
			break;
			
		default :
			result = new Color32(255,255,255,1);
			break;
		}
		
		return result;
	}
	
	// 숫자를 자릿수로 변환해주는 함수.
	public static string Text_Edit_Digits( ulong total_Number , int Max_digits )
	{		
		string result = total_Number.ToString();   	// 원본.
		
		int check = total_Number.ToString().Length;	// 원본의 자릿수 체크.

		// Numbers that fit in Max_digits are returned as plain digits without separators.
		if( Max_digits < check  )					// 최대 자릿수를 넘는다면 (Max_digits)표기		- '1'.
		{		
			// 최대 자릿수에서 위치만큼 문자열을 잘라낸다.										- '1000000' -> '000000'
			string  remain_count = result.Substring(Max_digits);
			
			// 최종 결과문.
			string  finalResult = string.Empty;
			
			// 단위.
			int units = (check-1)/3;

			// k M B T Q
			if(remain_count.Length % 3 == 1)	// Kill 이나 Cost 주화같은 시릿수를 표기할때.
			{
				// The count of characters past Max_digits, taken mod 3, decides the fraction.
				// (1234567, 3) has four extra, so Max_digits becomes 1 and the fraction is ".23".
				// (12345, 3) has two extra, giving ".3". A multiple of three adds no fraction.
				Max_digits-=2;
				// 1의 자리를 제끼고 나머지 문자열 뿌리고 뒤에 값 남기기.
				
				finalResult = "." + result.Substring(Max_digits, 2);								// - '.99'
			}
			else if(remain_count.Length % 3 == 2)	// Gem 같은 시릿수를 표기할때.
			{
				Max_digits--;
				// 10의 자리를 제끼고 나머지 문자열 뿌리고 뒤에 값 남기기.
				finalResult = "." + result.Substring(Max_digits, 1);								// - '.9'
			}

			// 단위(unit) 뒤에 문자 붙이기.
			string unit;
			// units counts three-digit groups above the first, so up to 6 digits give K, 7 to 9
			// give M, 10 to 12 give B, and so on.
			switch(units)
			{
			case 0:
				unit = "K";
				break;
					
			case 1:
				unit = "K";
				break;
				
			case 2:
				unit = "M";
				break;
				
			case 3:
				unit = "B";
				break;
				
			case 4:
				unit = "T";
				break;
				
			case 5:
				unit = "Q";
				break;
				
			case 6:
				unit = "U";
				break;
				
			default:
				unit = "X";
				break;
			}

			// 쉼표 단위로 자리표기.
			string tempText = string.Format("{0:###,###,###,###,###}" , (ulong.Parse(result.Remove(Max_digits)) ));
			
			// Example results: (1234567, 3) gives "1.23M" and (12345, 3) gives "12.3K". The
			// leading part gets thousands separators, so (1234567, 4) gives "1,234M".
			result = tempText  + finalResult + unit;												//- '1.05M' , '999B' 문자열.
		}
		
		return result;
	}
	
	// 아이템의 수치
	public static int Item_Amount(int itemNumber)
	{
		if ( itemNumber == 0 )
		{
			return 0;
		}
		
		int result = 0;
				
		// Numbers found in TableData count as 1. Others return their last two digits plus one,
		// e.g. 100305 gives 6.
		string kindOnly = TableData.select("item" , itemNumber.ToString() , "kind");
		
		// 수치를 빼준 itemNumber의 kind만 체크
		if(kindOnly == null)
		{
			string countRemove = itemNumber.ToString();
			// 단순히 2자리 슬라이싱.
			int length = countRemove.Length;
			
			// 마지막 2자리.
			result = int.Parse(countRemove.Substring(length - 2));
		}
		
		return result+1;
	}
	
	// 아이템의 수치 (00 제거된 수치)
	public static int Item_NumberCountDelete( int itemNumber )
	{
		if( itemNumber == 0 )
		{
			return 0;
		}
		
		int result = itemNumber;
				
		string kindOnly = TableData.select("item" , itemNumber.ToString() , "kind");
		// 수치를 빼준 itemNumber의 kind만 체크
		if(kindOnly == null)
		{
			// For numbers TableData does not know, the last two digits are replaced with 00, e.g.
			// 100305 becomes 100300. Known numbers and 0 are returned unchanged.
			string countRemove = itemNumber.ToString();
			// 단순히 2자리 슬라이싱.
			int length = countRemove.Length;
			
			// 마지막 2자리 제거.
			result = int.Parse(countRemove.Remove(length-2));
			
			result = int.Parse( result + "00");
			
		}
		
		return result;
	}
	
	// 오브젝트의 Mesh 렌더링 비활성화
	public static void Inactive_Mesh_Render( GameObject gameobject )
	{
		MeshRenderer temp_Mesh = gameobject.GetComponent<MeshRenderer>();
		temp_Mesh.enabled = false;
	}
	
	
	// Dictionary Debug.
	public static void Display_DicKeyValue( Dictionary<string, string> dic )
	{
		int i = 0;
		foreach(KeyValuePair<string, string> current in dic)
		{
			i++;
		}	
	}
	
	// List<string>을 받아서 아이템 이미지 뿌려주는 함수.
	public static void Arrangement_ItemImage(GameObject[] gameObjectList , List<string> list)
	{
		if( list.Count == 0 ) { return ;}
		
		int step = 0;
		// Entries are paired with slots by index, so the list must not be longer than
		// gameObjectList.
		foreach( string wearingIndex in list)
		{
			string imageName;
			// Filenames are looked up with the count-stripped number. A null filename hides that
			// slot's renderer via Change_2DTKIMG_ByName.
			string cut_SaveItemNum = EventManager.Item_NumberCountDelete( int.Parse(wearingIndex) ).ToString();
			
			imageName = TableData.select("item" , cut_SaveItemNum , "filename");
			EventManager.Change_2DTKIMG_ByName(gameObjectList[step] , imageName);
			step++;
		}
	}
	
	// list를 받아 오브젝트의 Count 갯수 표시.
	public static void Arrangement_ItemCount( GameObject[] gameObjectList , List<string> list )
	{	
		if( list.Count == 0 ) { return ;}
		
		int step = 0;

		foreach( string wearingIndex in list)
		{
			int itemCount = EventManager.Item_Amount( int.Parse(wearingIndex) );
			
			// Each slot needs a child named ItemCount. Counts of 0 and 1, which include every item
			// found in TableData, leave it blank.
			GameObject temp_ItemCount = gameObjectList[step].transform.FindChild("ItemCount").gameObject;
			
			// 카운트 0
			if(itemCount == 0)
			{
				EventManager.Change_TextMesh(temp_ItemCount , string.Empty);
			}
			// 카운트 미표시
			else if( itemCount == 1 )
			{				
				EventManager.Change_TextMesh(temp_ItemCount , string.Empty);
			}
			// 카운트 표시
			else
			{
				EventManager.Change_TextMesh(temp_ItemCount , itemCount.ToString());
			}
			
			
			
			step++;
		}
	}
	
	// list를 받아 오브젝트의 ItemLevel표시
	public static void Arrangement_ItemLevel( GameObject[] gameObjectList , List<string> list  , tk2dSprite[] ItemLevel)
	{
		if( list.Count == 0 ) { return ;}
		
		int step = 0;
		foreach( string wearingIndex in list)
		{
			string imageName;
			string itemGrade;
			
			string cut_SaveItemNum = EventManager.Item_NumberCountDelete( int.Parse(wearingIndex) ).ToString();
			
			imageName = TableData.select("item" , cut_SaveItemNum , "filename");
			itemGrade = TableData.select("item" , cut_SaveItemNum , "grade");
			
			// Whether the level sprite is hidden or tinted follows Change_Item_Level, using the
			// table's grade and filename.
			EventManager.Change_Item_Level(ItemLevel[step] , itemGrade , imageName);
			
			step++;
		}
	}
	
	// dic 수정.
	public static void Edit_Dictionary( Dictionary<string,string> dic , GameObject[] gameObjectList, List<string> list_Item )
	{
		if(list_Item.Count == 0) { return ;}
		int i = 0;
		foreach(GameObject temp in gameObjectList)
		{
			// Remove before Add lets existing keys be overwritten and new ones inserted. list_Item
			// needs at least as many entries as there are objects.
			dic.Remove(temp.name);
			dic.Add(temp.name, list_Item[i]);
			i++;
		}
	}
	
	// dic 수정.
	public static void Edit_Dictionary( Dictionary<string,string> dic , List<string> gameObjectNameList, List<string> list_Item  )
	{
		if(list_Item.Count == 0) { return ;}
		int i = 0;
		
		foreach(string gameObjectName in gameObjectNameList)
		{
			// Same replace-by-index as the GameObject overload, keyed by the given names.
			dic.Remove(gameObjectName);
			dic.Add(gameObjectName, list_Item[i]);
			i++;
		}
	}
	
	
	
	// 오브젝트에 번호 부여.
	public static void Add_NumberToObject<T>( T targetObject , int number ) where T : UnityEngine.Object
	{
		string objectName = targetObject.name;
		// Example: number 7 on "Slot" gives the prefix "007" and "_", so the name starts
		// "007_Slot".
		objectName = objectName.Insert(0 , Util.StringBuild(string.Format("{0:000}" , number),"_"));
		targetObject.name = objectName;
	}
	
	// 오브젝트로 부터 번호 추출.
	public static int Extraction_ObjectNumber<T>( T targetObject ) where T : UnityEngine.Object
	{
		// Reads the first three characters, matching the prefix from Add_NumberToObject for
		// numbers 0 to 999, e.g. "007_Slot" gives 7. Names without a numeric prefix make int.Parse
		// throw.
		int result = int.Parse(targetObject.name.Remove(3));
		return result;
	}
	
	// 오브젝트로 부터 번호 추출.
	public static int Extraction_ObjectNumber<T>( T targetObject , int NumberLength ) where T : UnityEngine.Object
	{
		int result = int.Parse(targetObject.name.Remove(NumberLength));
		return result;
	}
	
	// 텍스트 메쉬 끼리 어레이(Dimension꺼 가져옴)
	public static void TextMesh_Array( tk2dTextMesh left_TextObj , string contentsText , tk2dTextMesh right_TextObj , Vector2 MovePosition)
	{
		Vector2 temp = new Vector2(0.0f , 0.0f);
		
		// Y 축은 좌측 이름표의 축과 맞추어준다.
		right_TextObj.transform.localPosition = new Vector3( left_TextObj.transform.localPosition.x , left_TextObj.transform.localPosition.y , right_TextObj.transform.localPosition.z);
		
		// Width of contentsText as laid out with the left mesh's settings. Only the x part of the
		// sum moves the right mesh, placing it after that text plus MovePosition.x.
		temp = left_TextObj.GetMeshDimensionsForString(contentsText);
		
		temp = temp + MovePosition;
		
		right_TextObj.transform.localPosition = new Vector3( right_TextObj.transform.localPosition.x + temp.x , right_TextObj.transform.localPosition.y , right_TextObj.transform.localPosition.z);
	}
	
	// 인벤토리 종류 구별하기.
	public static string Item_InventoryKind(string itemKind)
	{
		string resultKind;
		// Null and unlisted kinds both fall back to "종류없음". The first list of kinds gives "일반아이템"
		// and the second gives "무기및방어구아이템".
		if( itemKind == null )
		{
			return resultKind = "종류없음";
		}
		
		
		if(itemKind.Equals("药水") ||
		   itemKind.Equals("武器强化咒书") || itemKind.Equals("防具强化咒书") ||
		   itemKind.Equals("진의 주문서") ||
		   itemKind.Equals("진의 무기 강화주문서") || itemKind.Equals("진의 강력한 무기 강화주문서") || itemKind.Equals("진의 강력한 무기 주문서") ||
		   itemKind.Equals("곤의 주문서") ||
		   itemKind.Equals("곤의 무기 강화주문서") || itemKind.Equals("곤의 방어구 강화주문서") || itemKind.Equals("곤의 강력한 방어구 강화주문서") || itemKind.Equals("곤의 강력한 방어구 주문서") ||
		   itemKind.Equals("杂货"))
		{
			resultKind = "일반아이템";
		}
		else if(itemKind.Equals("项链") ||
		   itemKind.Equals("戒指") || 
		   itemKind.Equals("匕首") || itemKind.Equals("长剑") || itemKind.Equals("双手剑") ||
		   itemKind.Equals("头盔") || itemKind.Equals("手套") || itemKind.Equals("铠甲") || itemKind.Equals("靴子") ||
		   itemKind.Equals("披风") || itemKind.Equals("盾牌") )
		{
			resultKind = "무기및방어구아이템";
		}
		else
		{
			resultKind = "종류없음";
		}
		return resultKind;
	}
	
	public static void Change_Item_Level(tk2dSprite itemLevel, string Level , string itemFileName)
	{	
		// The sprite starts hidden and stays hidden for items with no filename or with level "1".
		itemLevel.gameObject.SetActiveRecursively(false);
		
		if(string.IsNullOrEmpty(itemFileName) || Level == "1") {
			return ; // '_' 값 없는 아이템.
		}
		
		float alpha = 0.39215687f;
		// Level "3" gets a stronger alpha of 0.9, while other levels keep the default. Level must
		// parse as an int.
		if(Level == "3") {
			alpha = 0.9f;
		}
		Color32 temp_Grade = EventManager.Color_Grade(int.Parse(Level));
		itemLevel.gameObject.SetActiveRecursively(true);
		// Color32 channels are scaled from 0–255 to 0–1 for Color, e.g. 128 becomes about 0.502.
		itemLevel.color = new Color(temp_Grade.r/255.0f , temp_Grade.g/255.0f , temp_Grade.b/255.0f , alpha);
	}
}
