/*
 * Lists the player's cities as scrollable rows and sends a tap on a row to whichever page
 * NextPageName names. Awake clones a template row into a pool of 24 rows. updatePage reads a flat
 * string list from HeroData five entries per city, fills one row per city and hides the rest.
 * Post_Before_Appear posts a request for that list when none is cached, and appear fills the rows,
 * sizes the scroller from the row count, then enables input. Selected_CityNumber and
 * ExceptCoorList are static so other pages can read the chosen city and set coordinates each row
 * checks; disappear clears the latter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.Linq;

public class PageMapCityList : PageManager
{
	public static string Selected_CityNumber = null;
	public CameraControl Camera_Control = null;
	/// <summary>
	/// Size of the row pool; rows 1 to 23 are clones of the scene's first row, made in Awake.
	/// </summary>
	static readonly int CITY_MAX = 24;
	CityRow[] maCityRow = new CityRow[CITY_MAX];
	/// <summary>
	/// Vertical gap in local units between rows, also used for scroll height: three cities give
	/// DimensionY 3 * 85 = 255.
	/// </summary>
	static readonly float ROW_INTERVAL = 85;
	/// <summary>
	/// Number of rows filled by the last updatePage; rows at this index and above are hidden.
	/// </summary>
	int mActiveRow = 0;
	tk2dTextMesh Text_HeroBuff_Situation_Top = null;
	Scroller mScroller = null;
	GameObject Dumy_TouchArea= null;
	
	/// <summary>
	/// Handed to every row's IsExcept; disappear nulls all four slots so values set for one visit
	/// do not carry into the next.
	/// </summary>
	public static string[] ExceptCoorList = new string[4];
	
	void Awake() {
		Text_HeroBuff_Situation_Top = FindComponent<tk2dTextMesh>("02_Text_HeroBuff_Situation_Top");
		
		// The scene's first row is the template for all clones; a CityRow is added if the object
		// lacks one.
		GameObject first_Row = FindComponent<GameObject>("00_CityRow");
		
		maCityRow[0] = first_Row.GetComponent<CityRow>();
		
		if ( maCityRow[0] == null )
			maCityRow[0] = first_Row.AddComponent<CityRow>();
		
		// Every row is created here, so later LoadCityRow calls only return existing rows.
		for (int i=1; i<CITY_MAX; i++)
		{
			LoadCityRow(i);
		}
		
		CityRow.Delegate_CityClick = Delegate_CityClick;
		
		mScroller = AddComponent<Scroller>("04_Scroll");
		Dumy_TouchArea = FindComponent<GameObject>("97_Dumy_Scroll_TouchArea");
		
		Camera_Control = AddComponent<CameraControl>("07_Camera_Scroll");
		// Camera control and scroller start off; appear turns them on after the rows are laid out.
		Camera_Control.gameObject.SetActiveRecursively(false);
		mScroller.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// For index above 0 with an empty slot, clones row 0 under the same parent and places it
	/// ROW_INTERVAL * index below it, e.g. index 2 sits 170 units lower; row 0 or an existing row
	/// is returned as is.
	/// </summary>
	CityRow LoadCityRow(int index )
	{
		if ( index>0 && maCityRow[index] == null)
		{
			Vector3 last_pos = maCityRow[0].transform.localPosition;
			last_pos.y -= ROW_INTERVAL*(index);
			
			GameObject row = (GameObject)GameObject.Instantiate(maCityRow[0].gameObject);
			
			row.transform.parent = maCityRow[0].transform.parent;
			row.transform.localPosition = last_pos;
			// Reparenting keeps the world transform, so the local scale is reset to 1 afterwards.
			row.transform.localScale = new Vector3(1,1,1);
			
			maCityRow[index] = row.GetComponent<CityRow>();
			maCityRow[index].Index = index;
		}
		
		return maCityRow[index];
	}
	
	/// <summary>
	/// Ignores taps while the scroller reports movement, and refuses a city with no soldiers unless
	/// the next page is reconnaissance or the level gate.
	/// </summary>
	void Delegate_CityClick( int index)
	{
		if ( mScroller.isMovedScroll() )
			return;
		
		if ( !NextPageName.Equals("PageMapReconnaissance") && !NextPageName.Equals("PageLevelGate") && maCityRow[index].ArmySum ==0 )
		{
			gm.ShowAlert("没有可以出征的士兵");
			return;
		}
		
		mScroller.gameObject.SetActive(false);
		Camera_Control.Enable(false);
		
		SoundManager.Play("button_Touch");
		
		// The city number shown on the row becomes the shared selection other pages read.
		Selected_CityNumber = maCityRow[index].Text_CityNum.text;

		// For the move popup the row's four coordinates and label are copied out; without an
		// is_warp entry for the city a warppay request is posted first, and success_Recv_Data
		// completes the move when it returns.
		if ( NextPageName.Equals("PopMapMove"))
		{
			PopMoveCity.CoorListMy[0] = maCityRow[index].CoorList[0];
			PopMoveCity.CoorListMy[1] = maCityRow[index].CoorList[1];
			PopMoveCity.CoorListMy[2] = maCityRow[index].CoorList[2];
			PopMoveCity.CoorListMy[3] = maCityRow[index].CoorList[3];  
			PopMoveCity.CoorListMy[4] = maCityRow[index].m_Text_Label.text;  
			
			if (HeroData.select("is_warp/" + Selected_CityNumber) == null)
			{
				if (gm.URL(Util.Post("request", "warppay-" + Selected_CityNumber)))
					ci = "request_warppay";
				
				return;
			}
			
			PageMap.IsPopMoveCity = true;
			
			gm.MoveToPage("PageMap", 0.25f);
		}
		else if ( NextPageName.Equals("PageMap"))
		{
			// CoorList holds continent, area, column (1 to 4) and row as decimal strings, set by
			// updatePage.
			PageMap.GoContinet = int.Parse(maCityRow[index].CoorList[0]);
			PageMap.GoArea = int.Parse(maCityRow[index].CoorList[1]);
			PageMap.GoCol = int.Parse(maCityRow[index].CoorList[2]);
			PageMap.GoRow = int.Parse(maCityRow[index].CoorList[3]);
			
			gm.MoveToPage("PageMap", 0.25f);
		}
		else
		{
			Camera_Control.Enable(false);
			// Other destinations get this page as their back target.
			GMPage.Get(NextPageName).PrePageName = "PageMapCityList";
			gm.MoveToPage( NextPageName, 0.25f);
		}
	}
	
	void ClosePage() {
		SoundManager.Play("button_Touch");

		mScroller.gameObject.SetActive(false);
		Camera_Control.Enable(false);
		
		// Returns to the level gate when that is the destination, otherwise to the map.
		if ( NextPageName.Equals("PageLevelGate"))
			gm.MoveToPage( "PageLevelGate", 0.25f );
		else
			gm.MoveToPage( "PageMap", 0.25f );
	}
	
	void MoveToBack() {
		SoundManager.Play("button_Touch");
		Camera_Control.Enable(false);
		
		// PrePageName is nulled in disappear, so the map is the fallback.
		if ( PrePageName == null )
			gm.MoveToPage( "PageMap", 0.25f );
		else
			gm.MoveToPage( PrePageName, 0.25f);
	}
	
	/// <summary>
	/// Handles only the warppay reply; ci is set to "none" so a later reply does not repeat the
	/// move.
	/// </summary>
	public override void success_Recv_Data() {
		if ( ci.Equals("request_warppay"))
		{
			ci = "none";
			
			PageMap.IsPopMoveCity = true;
			
			gm.MoveToPage("PageMap", 0.25f);
		}
	}

	public override void willAppear() {
		mScroller.gameObject.SetActive(false);
	}
	
	public override void appear()
	{
		mScroller.gameObject.SetActive(true);
		SoundManager.Play("My_City_View");
		
		// Takes effect only on the first appear, because it nulls Dumy_TouchArea.
		Init_Camera_Scroll();
		Camera_Control.Enable(false);
		
		// Must run before the scroll size below, since it sets mActiveRow.
		updatePage();
		
		mScroller.DimensionY = mActiveRow * ROW_INTERVAL;	// 이 'DimensionY'값이 반드시 먼저 설정되어야 한다.
		mScroller.init();
		mScroller.Comit();
		
		StatusData.IsTryPostTrue("PageMapCityList");
		
		Camera_Control.Enable(true);
		mScroller.enable = true;
	}
	
	public override void disappear() {
		
		PrePageName = null;
		
		ExceptCoorList[0] = null;
		ExceptCoorList[1] = null;
		ExceptCoorList[2] = null;
		ExceptCoorList[3] = null;
		
		mScroller.enable = false;
	}
	
	public override void PopUp_appear() {
		mScroller.enable = false;
	}
	
	public override void PopUp_disappear() {
		mScroller.enable = true;
	}
	
	/// <summary>
	/// Each city takes five list entries in order: number, name, type, "continent/area/cell"
	/// coordinate and six army counts joined by "/". A trailing group of fewer than five entries
	/// fills no row.
	/// </summary>
	public override void updatePage(){
	
		mActiveRow = 0;
		
		List<string> alist = Get_Army_List();
		
		if ( alist != null )
		{
			int ccount = 0;
			int row_count = 0;
			
			string city_numbr=null,city_name=null;
			int city_type=0;
			string city_coor=null;
			string city_army=null;
			
			foreach ( string s in alist)
			{
				switch ( ccount )
				{
					case 0:	city_numbr = s;			break;
					case 1:	city_name = s;			break;
					case 2:	city_type = int.Parse(s);		break;
					case 3:	city_coor = s;			break;
					case 4:	city_army = s;			break;
				}
				
				// The fifth entry completes a group, so the row is filled and the counter
				// restarts.
				if ( ++ccount > 4 )
				{
					CityRow row = LoadCityRow( row_count );
					row.gameObject.SetActiveRecursively(true);
					
					Util.Text( row.Text_CityNum, city_numbr );
					row.m_Text_Label.color = Color.blue;
					if ( city_name.Length == 0 )
					{
						row.m_Text_Label.text = "无名城池";
					}
					else
					{
						row.m_Text_Label.text = city_name;
					}
					
					List<string> coor = Util.Explude( city_coor, "/");
					
					int cell_number = int.Parse(coor[2]);	// 1 ~ 16.
					
					// Turns cell 1 to 16 into column and row of a 4 by 4 grid: cell 7 gives column
					// 3, row 2, shown as (c,a,3:2).
					int cell = ((cell_number-1) % 4) +1 ;
					int row_num = ((cell_number-1) / 4) +1;
					
					Util.Text( row.Text_Coor, "(" + coor[0] +"," + coor[1]+"," + cell +":" + row_num +")" );
					row.CoorList[0] = coor[0];
					row.CoorList[1] = coor[1];
					row.CoorList[2] = cell.ToString();
					row.CoorList[3] = row_num.ToString();
					
					row.IsExcept(ExceptCoorList);
					
					int sum = 0;
					
					List<string> arr = Util.Explude( city_army, "/" );
					
					StringBuilder army_text = Util.CleanStrBuilder();
					
					// Each of the six counts is wrapped in a green tag if above 0, else black, and
					// joined by "/"; their sum becomes ArmySum, which Delegate_CityClick checks.
					for ( int i=0 ; i<6 ; i++ )
					{
						int arr_i = int.Parse(arr[i]);
						
						if ( army_text.Length >0 )
							army_text.Append("/");
						
						if (arr_i > 0)
							army_text.Append("[00FF00]");
						else
							army_text.Append("[000000]");
						
						army_text.Append(arr[i]);
						army_text.Append("[-]");
						
						sum += arr_i;
					}
					
					row.ArmySum = sum;
					
					//군대 종류

					if ( city_type == 1 )	//광휘
					{
						// Type 1 gets a white label, every other type black.
						row.Text_Army.color = Color.white;
						Util.Text( row.Text_Army, "光辉");
					}
					else
					{
						row.Text_Army.color = Color.black;
						Util.Text( row.Text_Army, "暗夜" );
					}
					
					row.Label_Army_Detail.text =army_text.ToString();
					
					// A peace time of 0 marks the row as not at peace.
					if ( HeroData.select_time("city/peace_time/" + city_numbr, true) == 0 )
						row.IsPeace = false;
					else
						row.IsPeace = true;
					
					ccount = 0;
					++row_count;
					++mActiveRow;
				}
			}
		}
		
		if ( mActiveRow == 0 )
		{
			Util.Text(Text_HeroBuff_Situation_Top, "没有属于您的城池.");
		}
		else
		{
			Util.Text(Text_HeroBuff_Situation_Top, "共持有 " +mActiveRow.ToString() +"个城池.");
		}
				
		// Hides pool rows left from an earlier, longer list.
		for ( int i=mActiveRow ; i< CITY_MAX ; i++ )
		{
			if ( maCityRow[i] != null )
				maCityRow[i].gameObject.SetActiveRecursively (false);
		}
	}
	
	/// <summary>
	/// Returns the cached list only while its update time is positive; null makes
	/// Post_Before_Appear request it again.
	/// </summary>
	List<string> Get_Army_List() {
		if ( HeroData.select_time("city_number_for_army_list/update_time", true) > 0 )
			return HeroData.select_list("city_army_list");
		return null;
	}
	
	/// <summary>
	/// Writing "0" makes the next Get_Army_List return null, forcing a fresh request.
	/// </summary>
	static public void RestUpdateTime() {
		HeroData.update("city_number_for_army_list/update_time", "0" );
	}

	#region Override
	public override void Post_Before_Appear() {
		List<string> alist = Get_Army_List();
		if ( alist == null )
			gm.URL(Util.Post("request", "aL" ));
	}
	#endregion
	
	#region Demo
	/// <summary>
	/// Gives the placeholder touch area to the scroller and camera, then destroys it and nulls the
	/// field so later calls do nothing.
	/// </summary>
	void Init_Camera_Scroll() {
		if ( Dumy_TouchArea != null )
		{
			mScroller.touchArea = Dumy_TouchArea;
			mScroller.Delegate = this;
			
			Camera_Control.viewArea = Dumy_TouchArea;
			
			Destroy(Dumy_TouchArea);
			Dumy_TouchArea = null;
		}
	}
	#endregion
}
