/*
 * Lets the player choose with a slider how many scouts, 0 to 52, to send from the selected city,
 * showing cost and remaining gold, then posts the order. willAppear reads prices from TableData
 * and gold from HeroData, sets up the slider and draws the numbers; each slider move recomputes
 * the count and redraws. Url_Recon posts the order and stores its kind in ci, and
 * success_Recv_Data returns to the map when the reply arrives.
 */
using UnityEngine;

public class PageMapReconnaissance : PageManager
{
	public static readonly int MAX_SOL = 52;
	
	static readonly float	LIMIT_WIDTH = 257;
	static readonly Vector3	sButtonInitPos = new Vector3(-231.07393f, 208.7783f, -20);
	
	tk2dTextMesh Text_Gold;
	tk2dTextMesh Text_Remain_Gold;
	tk2dTextMesh Text_Arrival_Time;
	tk2dTextMesh Text_Select_Count;
	tk2dButton Button_Scroll_Area;
	tk2dTextMesh Text_Crystal_Count;
	
	int mMyGold;
	int mHireCount;
	
	Slider mSlider = null;
	
	int TD_Movement;								// 이동 시간
	int TD_HireCost;								// 고용 금액
	int TD_FastRunCost;							// 급행 금액

	void Awake() {
		Text_Gold				= FindComponent<tk2dTextMesh>("08_Text_Emplyment_Cost");
		Text_Remain_Gold		= FindComponent<tk2dTextMesh>("09_Text_Remain_Gold");
		Text_Arrival_Time		= FindComponent<tk2dTextMesh>("10_Text_Arrival_Time");
		Text_Select_Count		= FindComponent<tk2dTextMesh>("03_Text_Select_Count");
		Text_Crystal_Count		= FindComponent<tk2dTextMesh>("02_Text_Crystal_Count");
		
		Button_Scroll_Area		= FindComponent<tk2dButton>("06_Button_Scroll_Area");
	}
	
	/// <summary>
	/// Finds or adds the Slider and wires it only once; Init runs on every call to reset it.
	/// </summary>
	void InitSlider() {
		if ( mSlider == null )
		{
			mSlider = gameObject.GetComponent<Slider>();

			if ( mSlider == null )
				mSlider = gameObject.AddComponent<Slider>();
			
			mSlider.Button = Button_Scroll_Area;
			mSlider.ButtonInitLocalPos = sButtonInitPos;
			mSlider.Limit = WIDTH(LIMIT_WIDTH);
			
			mSlider.Delegate_TouchMoved = Delegate_TouchMoved;
		}
		
		mSlider.Init();
	}
	
	void CallKeyPad() {
	}
	
	void MoveToRun() {
		Url_Recon("recon");
	}
	
	void MoveToFastRun() {
		Url_Recon("reconN");
	}
	
	/// <summary>
	/// Refuses zero scouts. The command joins kind, city number, continent, area, cell and count
	/// with colons.
	/// </summary>
	void Url_Recon( string kind )
	{
		if ( mHireCount==0 )
		{
			GMPop.Get("PopAlert").content = "缺少侦察兵";
			gm.ShowAlert();
			return;
		}
		
		string param = kind +":" + PageMapCityList.Selected_CityNumber + ":" + PageMap.SelectContinent.ToString() + ":" + PageMap.SelectArea.ToString() + ":" + PageMapCityInfo.Cell.ToString() + ":" + mHireCount.ToString();

		// ci is set only when the request was sent, so success_Recv_Data knows which kind went
		// out.
		if ( gm.URL( Util.Post("do", "map", "cmd", param, "request", "bbI:r2:mailN")))
			ci = kind;
	}
	
	/// <summary>
	/// Any ci other than "none" counts as a scouting reply; only the express kind "reconN" also
	/// resets PagePostList.
	/// </summary>
	public override void success_Recv_Data() {
		if ( !ci.Equals("none") )
		{
			string kind = ci;
			ci = "none";
			
			PageMap.AlertString = "侦察兵已出发";
			gm.MoveToPage( "PageMap", 0.25f);
			
			if ( kind.Equals("reconN") )
				PagePostList.Reset();
		}
	}
	
	void ClosePage() {
		SoundManager.Play("button_Touch");
		
		gm.MoveToPage( "PageMap", 0.25f );
	}
	
	void MoveToBack() {
		SoundManager.Play("button_Touch");
		
		gm.MoveToPage( PrePageName, 0.25f );
	}

	public void Delegate_TouchMoved(float ratio ) {
		
		// Rounds to the nearest count: ratio 0.3 gives 15.6 + 0.5 = 16.1, so 16; ratio 1 gives 52.
		mHireCount = (int)(MAX_SOL * ratio + 0.5f);
		
		Commit();
	}
	/// <summary>
	/// Cost is count times hire price, e.g. 16 scouts at 10 cost 160; remaining gold is shown even
	/// when negative.
	/// </summary>
	void Commit() {
		int total_cost = mHireCount * TD_HireCost;
		
		Util.Text( Text_Select_Count, mHireCount.ToString() );
		Util.Text( Text_Gold, "费用 : " + total_cost.ToString() );
		Util.Text( Text_Remain_Gold, (mMyGold - total_cost).ToString() );
	}
	
	public override void willAppear() {
		// Prices are reread on every willAppear, before the slider and text are drawn.
		TD_Movement = TableData.select_int( "pr", "301", "value");
		TD_HireCost = TableData.select_int( "pr", "302", "value" );
		TD_FastRunCost = TableData.select_int( "pr", "303", "value" );
		
		mMyGold = HeroData.select_int("gold");
		
		InitSlider();
		Commit();
		
		SoundManager.Play("Recon_View");
	}
}
