/*
 * Confirms a city warp: willAppear writes the current and target locations, loads the costs and
 * starts the cooldown display, and Update counts the cooldown down until moving is allowed.
 * Url_Warp sends the warp request with the kind chosen by its caller. success_Recv_Data then
 * records the destination column and row on the map and closes the popup.
 */
using UnityEngine;
using System.Text;

public class PopMoveCity :  PopManager
{
	UILabel		Text_Move_Name;	
	UILabel		Text_Target_Name;
	
	tk2dTextMesh Text_Cost_Gold;
	tk2dTextMesh Text_Cost_Mana;
	tk2dTextMesh Text_Crystal_Cost;
	
	public static int CostGold = 0;
	public static int CostMana = 0;
	
	GameObject Obj_Move_Able;
	GameObject Obj_Move_CoolTime;
	
	tk2dTextMesh Text_Cool_Time;
	
	bool	mIsCool		= false;
	Alarm	mAlarm		= new Alarm();

	string mCostGold	= null;
	string mCostMana	= null;
	string mCostCrystal = null;
	
	/// <summary>
	/// Filled elsewhere before showing; index 4 is printed first, then 0 and 1 with labels and 2
	/// and 3 as a pair, matching the target line built from PageMapCityInfo.
	/// </summary>
	public static string[] CoorListMy = new string[5];
	
	void Awake()
	{
		GameObject objTemp = FindComponent<GameObject>("01_Text_Move_Name");
		GameObject objTempTarget = FindComponent<GameObject>("04_Text_Move_Name");
		
		Text_Move_Name		= objTemp.GetComponent<UILabel>();
		Text_Target_Name	= objTempTarget.GetComponent<UILabel>();
		Text_Cost_Gold		= FindComponent<tk2dTextMesh>(	"01_Text_Cost_Gold"		);
		Text_Cost_Mana		= FindComponent<tk2dTextMesh>(	"02_Text_Cost_Mana"		);
		Text_Crystal_Cost	= FindComponent<tk2dTextMesh>(	"01_Text_Crystal_Cost"	);
		Obj_Move_Able		= FindComponent<GameObject>(	"04_Move_Able"			);
		Obj_Move_CoolTime	= FindComponent<GameObject>(	"05_Move_CoolTime"		);
		Text_Cool_Time		= FindComponent<tk2dTextMesh>(	"01_Text_Cool_Time"		);
	}
	
	void Update()
	{
		// Alarm.update returning true triggers a refresh; once time reaches 0 the move controls
		// return and ticking stops.
		if (mIsCool && mAlarm.update())
		{
			if (mAlarm.time == 0)
			{
				Obj_Move_Able.SetActiveRecursively(true);
				Obj_Move_CoolTime.SetActiveRecursively(false);
				
				mIsCool = false;
				return;
			}
			
			Update_CoolTime();
		}
	}

	
	public override void willAppear()
	{
		StringBuilder sb = Util.CleanStrBuilder();
		sb.Append(CoorListMy[4]);
		sb.Append("\n");
		sb.Append(CoorListMy[0]);
		sb.Append("大陆 ");
		sb.Append(CoorListMy[1]);
		sb.Append("地区 ");
		sb.Append(CoorListMy[2]);
		sb.Append(",");
		sb.Append(CoorListMy[3]);
		
		Text_Move_Name.text = sb.ToString();
		
		
		sb = Util.CleanStrBuilder();
		sb.Append(PageMapCityInfo.CityName);
		sb.Append("\n");
		sb.Append(PageMapCityInfo.Continent);
		sb.Append("大陆 ");
		sb.Append(PageMapCityInfo.Area);
		sb.Append("地区 ");
		sb.Append(PageMapCityInfo.Col);
		sb.Append(",");
		sb.Append(PageMapCityInfo.Row);
		
		Text_Target_Name.text = sb.ToString();
		
		// A zero is_warp entry for the selected city shows every cost as 0; otherwise the three
		// costs come from the table.
		if ( HeroData.select_int(Util.StringBuild("is_warp/", PageMapCityList.Selected_CityNumber)) == 0)
		{
			mCostCrystal	= "0";
			mCostGold		= "0";
			mCostMana		= "0";
		}
		else
		{
			mCostCrystal	= TableData.select( "pr" , "2801", "value" );
			mCostGold		= TableData.select( "pr" , "2802", "value" );
			mCostMana		= TableData.select( "pr" , "2803", "value" );
		}
		
		Util.Text(Text_Crystal_Cost,mCostCrystal);
		Util.Text(Text_Cost_Gold,mCostGold);
		Util.Text(Text_Cost_Mana,mCostMana);
		
		updatePage();
	}
	
	void MoveCity()
	{
		Url_Warp("warp");
	}
	void MoveCityCrystal()
	{
		Url_Warp("cwarp");
	}
	void Url_Warp(string kind)
	{
		// The sub request joins kind, city, continent, area and cell with colons, e.g.
		// "warp:12:1:3:40" for city 12, continent 1, area 3, cell 40.
		string lRequestSub = Util.StringBuild(kind, ":", PageMapCityList.Selected_CityNumber, ":", PageMap.SelectContinent.ToString(), ":", PageMap.SelectArea.ToString(), ":", PageMapCityInfo.Cell.ToString());
		
		string lRequestMain = Util.StringBuild("mI-", PageMap.SelectContinent.ToString(), "-", PageMap.SelectArea.ToString(), ":aL:r2:warppay-", PageMapCityList.Selected_CityNumber);
		
		// The cached warp flag and cooldown for the city are dropped before sending, so they are
		// read fresh from the reply.
		HeroData.delete("is_warp/" + PageMapCityList.Selected_CityNumber);
		HeroData.delete("warp_time/" + PageMapCityList.Selected_CityNumber);
		

		// Only when the request goes out are ci set, the tile list for the current continent and
		// area dropped and map_tile_time zeroed; int.Parse throws if those coordinates are not
		// numeric.
		if( gm.URL(Util.Post("do","map","cmd",lRequestSub, "request" , lRequestMain)) )
		{
			ci = "request_aL";
			PageMap.Delete_Tile_List(int.Parse(CoorListMy[0]),int.Parse(CoorListMy[1]));
			HeroData.update("map_tile_time","0");
		}

	}
	
	void Update_CoolTime()
	{
		string time = Util.Time_hms(mAlarm.setp, true, true, false);
		
		Util.Text(Text_Cool_Time, Util.StringBuild("剩余时间 : ", time));
	}
	
	
	
	public override void updatePage()
	{
		// Re-reads the city cooldown; zero shows the move controls, otherwise the cooldown panel
		// appears and Update takes over counting.
		mAlarm.time = HeroData.select_time(Util.StringBuild("warp_time/", PageMapCityList.Selected_CityNumber),true);

		
		if(  mAlarm.time == 0 )
		{	// 쿨타임 푼다.
			Obj_Move_Able.SetActiveRecursively(true);
			Obj_Move_CoolTime.SetActiveRecursively(false);
			mIsCool = false;
		} else {
			// 쿨타임 켠다.
			Obj_Move_Able.SetActiveRecursively(false);
			Obj_Move_CoolTime.SetActiveRecursively(true);
			mIsCool = true;
			
			Update_CoolTime();
		}
	}
	
	public override void success_Recv_Data()
	{
		if(ci.Equals("request_aL"))
		{
			ci = "none";
			// Reports the table crystal cost before storing the destination column and row.
			iOS_InAppPurchase.GetInstance().td_Coin_Change("城池移动",int.Parse(TableData.select( "pr" , "2801", "value" )));
			PageMap.GoCol = PageMapCityInfo.Col;
			PageMap.GoRow = PageMapCityInfo.Row;
			gm.HidePopUp();
		}
	}
}
