/*
 * Shows five monster rows for the selected city and lets the player attack one whose suppress time
 * is zero. Awake clones the template row, Post_Before_Appear requests the city's data, and
 * willAppear sets IDs once and reads each row's remaining time from HeroData. A tap on a ready row
 * stores its ID and name in static fields and opens PageMapAttack.
 */
using UnityEngine;

public class PageMapSuppress : PageManager
{
	static readonly int			MONSTER_MAX = 5;
	
	static readonly float	ROW_INTERVAL = 123;
	
	int mActiveRow = 0;

	MonsterRow[] maMonsterRow= new MonsterRow[MONSTER_MAX];
		
	bool mIsInit = false;

	public static string Selected_Monster_ID = null;
	public static string Selected_Monster_Name = null;

	void Awake() {
		

		GameObject first_Row = FindComponent<GameObject>("00_MonsterRow");
		
		maMonsterRow[0] = first_Row.GetComponent<MonsterRow>();
		
		if ( maMonsterRow[0] == null )
			maMonsterRow[0] = first_Row.AddComponent<MonsterRow>();
		
		
		// Clones row 0 into rows 1 to 4, 123 units apart under the same parent.
		for (int i=1; i<MONSTER_MAX; i++)
		{
			Vector3 last_pos = maMonsterRow[0].transform.localPosition;
			last_pos.y -= ROW_INTERVAL*(i);
			
			GameObject row = (GameObject)GameObject.Instantiate(maMonsterRow[0].gameObject);
			
			row.transform.parent = maMonsterRow[0].transform.parent;
			row.transform.localPosition = last_pos;
			row.transform.localScale = new Vector3(1,1,1);
			
			maMonsterRow[i] = row.GetComponent<MonsterRow>();
			maMonsterRow[i].Index = i;
		}
		
		MonsterRow.Delegate_MonsterClick = Delegate_MonsterClick;
	}

	void ClosePage() {
		SoundManager.Play("button_Touch");
		
		gm.MoveToPage( "PageMap", 0.25f );
	}
	
	void MoveToBack() {
		SoundManager.Play("button_Touch");
		
		gm.MoveToPage( PrePageName, 0.25f );
	}
	
	void Delegate_MonsterClick( int index)
	{
		// Rows with time left ignore taps silently.
		if ( maMonsterRow[index].Duration == 0 )
		{
			SoundManager.Play("button_Touch");
			
			Selected_Monster_ID = maMonsterRow[index].ID;
			Selected_Monster_Name = maMonsterRow[index].Text_SupressName.text;
			
			// PageMapAttack gets this page as its back target.
			GMPage.Get("PageMapAttack").PrePageName = "PageMapSuppress";
		
			gm.MoveToPage("PageMapAttack", 0.25f);
		}
	}
	
	/// <summary>
	/// IDs are 1-based, matching the suppress time keys in updatePage.
	/// </summary>
	void Init() {

		for (int i=0 ; i<MONSTER_MAX ; i++ )
		{
			maMonsterRow[i].ID = (i+1).ToString();
		}
	}

	public override void willAppear() {
		if ( !mIsInit )
		{
			mIsInit = true;
			
			Init();
		}
		
		updatePage();
	}

	public override void appear() {
	}

	public override void updatePage(){
		string chosen_city_number = PageMapCityList.Selected_CityNumber;
		
		for (int i=0 ; i<MONSTER_MAX ; i++ )
		{
			// Reads suppress_remain_time/<city>/<1..5> for each row.
			maMonsterRow[i].Duration = HeroData.select_time( "suppress_remain_time/" + chosen_city_number +"/" + (i+1), true);
		}
	}
	
    public override void Post_Before_Appear()
    {
        string chosen_city_number = PageMapCityList.Selected_CityNumber;
        
        gm.URL(Util.Post("request", "msI-" + chosen_city_number) );
    }
}
