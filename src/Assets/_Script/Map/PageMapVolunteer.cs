/*
 * Lets the player choose how much gold, mana and six troop types from the selected city to commit
 * to an attack. Rows 0 and 1 hold gold and mana; rows 2 to 7 come from the army list entry whose
 * number matches Selected_CityNumber. Choices live across visits in static SelectSum: MoveToBack
 * and MoveToMapAttack copy row choices into it and updatePage puts them back.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class PageMapVolunteer : PageManager
{
	tk2dTextMesh	Text_Target;
	tk2dTextMesh	Text_Start_City;
	
	public static readonly int ROW_MAX = 8;
	
	ArmyRow[]		maArmyRow		= new ArmyRow[ROW_MAX];
	static readonly float	ROW_INTERVAL	= 91.5f;
	
	/// <summary>
	/// One slot per row, same index as maArmyRow.
	/// </summary>
	public static long[] SelectSum= new long[ROW_MAX];
	public static string TargetDesc	= string.Empty;

	void Awake() {
		Text_Target				= FindComponent<tk2dTextMesh>("02_Text_Target");
		Text_Start_City			= FindComponent<tk2dTextMesh>("03_Text_Start_City");
		
		GameObject first_Row	= FindComponent<GameObject>("00_ArmyRow");
		
		maArmyRow[0]			= first_Row.GetComponent<ArmyRow>();

		if ( maArmyRow[0] == null )
			maArmyRow[0]		= first_Row.AddComponent<ArmyRow>();
		
		for (int i = 1; i < ROW_MAX; i++)
		{
			Vector3 last_pos = maArmyRow[0].transform.localPosition;
			last_pos.y -= ROW_INTERVAL * (i);
			
			GameObject row = (GameObject)GameObject.Instantiate(maArmyRow[0].gameObject);
			
			row.transform.parent			= maArmyRow[0].transform.parent;
			row.transform.localPosition		= last_pos;
			row.transform.localScale		= new Vector3(1, 1, 1);
			
			maArmyRow[i]					= row.GetComponent<ArmyRow>();
			maArmyRow[i].Index				= i;
		}
	}
	
	void MoveToBack() {
		for ( int i=0 ; i<ROW_MAX; i++)
		{
			SelectSum[i] = maArmyRow[i].SelectCount;
		}
		
		SoundManager.Play("button_Touch");
		gm.MoveToPage(PrePageName, 0.25f);
	}
	
	void ClosePage() {
		SoundManager.Play("button_Touch");
		gm.MoveToPage("PageMap", 0.25f);
	}
	
	/// <summary>
	/// Saves the choices before opening the buff page, which gets this page as its back target.
	/// </summary>
	void MoveToMapAttack() {
		for ( int i=0 ; i<ROW_MAX; i++)
		{
			SelectSum[i] = maArmyRow[i].SelectCount;
		}
		
		SoundManager.Play("button_Touch");
		GMPage.Get("PageMapAttackBuff").PrePageName = "PageMapVolunteer";
		gm.MoveToPage("PageMapAttackBuff", 0.25f);
	}
	
	public override void willAppear() {
		updatePage();
	}
	
	public override void updatePage() {
		Util.Text( Text_Target, TargetDesc );

		maArmyRow[0].Resource = "gold";
		// The stored long is cast to int for the row.
		maArmyRow[0].Count = (int)HeroData.select_long("gold");
		
		maArmyRow[1].Resource = "mana";
		maArmyRow[1].Count = (int)HeroData.select_long("mana");

		List<string> alist	= Get_Army_List();
		
		if ( alist != null )
		{
			int				ccount	= 0;
			string			selected_numbr = PageMapCityList.Selected_CityNumber;
			
			string			city_numbr=null;
			string			city_name=null;
			int				city_type=0;
			string			city_coor=null;
			string			city_army=null;
			
			// Same five-entry grouping as the city list; the loop stops at the first city matching
			// the selection.
			foreach ( string s in alist)
			{
				switch ( ccount )
				{
					case 0:	city_numbr = s;					break;
					case 1:	city_name = s;					break;
					case 2:	city_type = int.Parse(s);		break;
					case 3:	city_coor = s;					break;
					case 4:	city_army = s;					break;
				}
				
				if ( ++ccount > 4 )
				{
					ccount = 0;
					
					if ( selected_numbr.Equals(city_numbr) )
					{
						StringBuilder sb = Util.CleanStrBuilder();
						
						sb.Append("出征城池 : ");
						
						if ( city_name.Length == 0 )
							sb.Append("[默默无闻城池]");
						else 
							sb.Append( city_name);
						
						List<string> coor = Util.Explude( city_coor, "/" );
						
						int cell_number = int.Parse(coor[2]);	// 1 ~ 16.
						// Cell 1 to 16 to grid position: cell 6 gives row 2, column 2.
						int row			= (cell_number -1) / 4 + 1;
						int cell		= (cell_number -1) % 4 + 1;
						
						sb.Append( " (" + coor[0] +"," + coor[1]+"," + cell +":" + row +")\n" );
						
						Util.Text( Text_Start_City, sb.ToString() );
						
						List<string> arr = Util.Explude( city_army, "/" );
						
						int j=0;
						// Row i takes count j = i - 2; IDs run 2 to 7 for type 1 and 9 to 14
						// otherwise.
						for ( int i=2 ; i<ROW_MAX ; i++ )
						{
							if ( city_type == 1 )	// 광휘
								maArmyRow[i].ID = 2 + j;
							else
								maArmyRow[i].ID = 3 + j + 6;
							
							
							maArmyRow[i].Count = int.Parse(arr[j]);
							++j;
						}
						
						break;
					}
				}
			}
		}
		
		// Restores the choices after the counts are set; with no matching city, rows 2 to 7 keep
		// their earlier counts.
		for (int i=0 ; i<ROW_MAX; i++)
		{
			maArmyRow[i].SelectCount = SelectSum[i];
		}
	}
	
	List<string> Get_Army_List() {
		if ( HeroData.select_time("city_number_for_army_list/update_time", true) > 0 )
			return HeroData.select_list("city_army_list");
		return null;
	}
	
	#region Override
	/// <summary>
	/// Requests the army list when none is cached, as the city list does.
	/// </summary>
	public override void Post_Before_Appear() {
		List<string> alist = Get_Army_List();
		if ( alist == null )
			gm.URL(Util.Post("request", "aL" ));
	}
	#endregion
}
