/*
 * Shows one stored combat report. willAppear reads the cached record for the static ID, splits it
 * into up to six rounds, fills and stacks the ReaderRound children, and sizes the vertical
 * scroller to their total height. Post_Before_Appear requests the record from the server only when
 * it is not cached yet. Scrolling and camera input stay off until appear, and disappear clears the
 * static hero names. The name buttons open the hero info page, whose back target is set to the
 * mail list page.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Label")]
public class PagePostReadDetail : PageManager {
	#region tk2d Objects
	private tk2dTextMesh Text_Date;
	
	private tk2dButton Button_Ally_Name;
	private tk2dButton Button_Enemy_Info;
	#endregion
	private UILabel Text_Ally_Name;
	private UILabel Text_Enemy_Name;
	
	private Scroller mScroller;
	
	private GameObject Dumy_TouchArea;
	private CameraControl Camera_Control;
	
	/// <summary>
	/// Caps the rounds shown; maRound has one slot per round child in the scene.
	/// </summary>
	public static readonly int MAX_ROUND = 6;
	private float  mScrollheight = 0;
	private ReaderRound[] maRound = new ReaderRound[MAX_ROUND];
	
	private bool mIsTestLoad = false;
	public static string ID;
	public static string Date;
	public static string AllyName;
	public static string EnemyName;

	#region init
	void Awake() {
		this.Text_Date = this.FindComponent<tk2dTextMesh>("02_Text_Date");
		
		this.Button_Ally_Name = this.FindComponent<tk2dButton>("04_Button_Ally_Name");
		this.Button_Enemy_Info = this.FindComponent<tk2dButton>("05_Button_Enemy_Info");
		
		this.Text_Ally_Name = Util.FindComponent<UILabel>(gameObject,"Text_Ally_Name",false);
		this.Text_Enemy_Name =  Util.FindComponent<UILabel>(gameObject,"Text_Enemy_Name",false);
		
		this.mScroller = this.AddComponent<Scroller>("04_Scroll");
		
		this.Dumy_TouchArea = this.FindComponent<GameObject>("97_Dumy_Scroll_TouchArea");
		
		this.Camera_Control = this.AddComponent<CameraControl>("07_Camera_Scroll");		
		// The scroll camera starts inactive and is switched on through CameraControl.Enable once
		// the page appears.
		this.Camera_Control.gameObject.SetActiveRecursively(false);
		
		for (int i = 0; i < MAX_ROUND; i++) {
			// Builds child names such as "03_Round" for i = 3; a child without a ReaderRound gets
			// one added, so each slot holds a component after Awake.
			string Round =  Util.SB(i.ToString("d2"), "_Round");
			
			this.maRound[i] = this.FindComponent<ReaderRound>(Round);
			if (this.maRound[i] == null)
				this.maRound[i] = (ReaderRound)this.FindComponent<GameObject>(Round).AddComponent("ReaderRound");
		}
	}
	#endregion
	
	#region touch_handler
	private void MoveToPostRead() {
		Camera_Control.Enable(false);	
		SoundManager.Play("button_Touch", 0);
		gm.MoveToPage("PagePostRead", 0.25f);
	}
	private void MoveTo_Ally_Summary() {
		MoveToHeroInfo(AllyName);
	}
	
	private void MoveTo_Enemy_Summary() {
		MoveToHeroInfo(EnemyName);
	}
	
	private void MoveToHeroInfo(string heroname) {
		if (string.IsNullOrEmpty(heroname))
			return;
		
		Camera_Control.Enable(false);	
		SoundManager.Play("button_Touch", 0);
		
		(GMPage.Get("PageHeroInfo",true) as PageHeroInfo).HeroName = heroname;
		// Going back from hero info returns to the mail list page, not to this detail page.
		gm.BackPageName = "PagePostRead";
		gm.MoveToPage("PageHeroInfo", 0.25f);
	}
	#endregion
	
	
	public override void willAppear() {
		// Without an ID there is no record to read, so the page keeps whatever it showed before.
		if (string.IsNullOrEmpty(ID)) {
			return;
		}
		
		Parse();
		Init_Camera_Scroll();

		this.Camera_Control.Enable(false);
		this.mScroller.enable = false;
		// DimensionY takes the stacked round height that Parse just computed.
		this.mScroller.DimensionY = this.mScrollheight;
 		this.mScroller.Comit();
		this.mScroller.init();
	}
	

	void Parse() {
		string mail_combat = HeroData.select(Util.SB("mail_combat/",ID), true);
		int count = 0;
		if (!string.IsNullOrEmpty(mail_combat)) {
			// Field 0 holds the round total, fields 1 and 4 hold the colours for the two sides,
			// and round entries start at field 7.
			List<string> tempList = Util.Explude(mail_combat,"$");
			string totalRound =  tempList[0];
			count = int.Parse(tempList[0]);
			// The count is limited by MAX_ROUND and by the round fields actually present: with a
			// header of 6 but only 10 fields, available is min(6, 3) = 3, so three rounds are
			// shown. int.Parse throws on a non-numeric header.
			int available = Mathf.Min(MAX_ROUND, tempList.Count - 7);
			count = Mathf.Clamp(count, 0, Mathf.Max(available, 0));
			string str_color_ally =  tempList[1];
			string str_color_enemy =  tempList[4];
			
			this.mScrollheight = 0;
			for (int i = 0 ; i < count; i++) {
				// Each round entry splits on & into the attacker part and the defender part.
				List<string> temp = Util.Explude(tempList[7+i],"&");
				this.maRound[i].gameObject.SetActiveRecursively(true);
				string roundTitle = Util.SB("战斗 ",(i+1).ToString()," / ",totalRound);
				Util.Text(this.maRound[i].Text_Round,roundTitle);
				
				this.maRound[i].ReportAttacker.Parse(temp[0],str_color_ally,"攻击者");
				this.maRound[i].ReportDefender.Parse(temp[1],str_color_enemy,"防御者");
				
				// The first round keeps its scene position; each later one sits below the running
				// height, which adds 5% spacing per round, so two rounds of height 100 put the
				// second at y = -105.
				if (i != 0)
					this.maRound[i].transform.localPosition = new Vector3(0,-this.mScrollheight,0);
				this.mScrollheight +=this.maRound[i].Height*1.05f;
			}
		}

		// Unused slots are hidden, including all six when the record is missing or empty.
		for (int i = count; i < MAX_ROUND; i++) 
			this.maRound[i].gameObject.SetActiveRecursively(false);
		
		SetHeroName(AllyName, "ally");
		SetHeroName(EnemyName,"enemy");
		this.Text_Date.text = Date;
		this.Text_Date.Commit();
	}
	
	private void SetHeroName(string name, string enemy_or_ally) {
		tk2dButton btn;
		UILabel label;
		
		// Any value other than "ally" selects the enemy widgets.
		if (enemy_or_ally.Equals("ally")){
			btn = this.Button_Ally_Name;
			label = this.Text_Ally_Name;
		}
		else {
			btn = this.Button_Enemy_Info;
			label = this.Text_Enemy_Name;
		}
		
		// An empty name hides both the button and the label, so that side's hero info link cannot
		// be touched.
		if (string.IsNullOrEmpty(name) || name.Length == 0) {
			btn.gameObject.SetActiveRecursively(false);
			label.gameObject.SetActiveRecursively(false);
		}
		else {
			btn.gameObject.SetActiveRecursively(true);
			label.gameObject.SetActiveRecursively(true);	
			label.text = name;
		}
	}
	

	public override void appear() {
		StatusData.IsTryPostTrue("PagePostReadDetail");
		
		this.Camera_Control.Enable(true);
		this.mScroller.enable = true;
	}
	
	public override void disappear() {
		// With the names cleared, a later visit hides the name widgets unless the caller sets them
		// again.
		AllyName = null;
		EnemyName = null;
	}
	
	public override void Post_Before_Appear() {
		if (ID != null) {
			string mail_combat = HeroData.select(Util.SB("mail_combat/",ID), true);
			// Only a missing cache entry triggers a request for the record.
			if (string.IsNullOrEmpty(mail_combat))
				gm.URL(Util.Post("request",Util.SB("mailD-",ID)));
		}
	}
	
	
	private void Init_Camera_Scroll() {
		// The dummy touch area is handed to the scroller and camera and then destroyed; clearing
		// the field makes later calls skip this block.
		if (Dumy_TouchArea != null) {
			this.mScroller.touchArea = Dumy_TouchArea;
			this.mScroller.Delegate = this;
			
			this.Camera_Control.viewArea = Dumy_TouchArea;
			Destroy(Dumy_TouchArea);
			Dumy_TouchArea = null;
		}
	}
	
	/// <summary>
	/// Stores sample content and summary records under ID 2, then calls willAppear and appear
	/// directly.
	/// </summary>
	void test() {
		HeroData.update("mail_content/1","PlayerOne/110001/110002/110003",false);
		HeroData.update("mail_content/2","6$카이아$7$1$이온결합$26$7$6#6#블랙나이트/5/0/5/1/110/30.4#다크엘프 장궁병/1/0/1/2/78/21.5#뱀파이어 듀크/1/1/0/3/174/48.1&6#6#블랙 성벽/4/4/0/1/62/31.6#블랙나이트/22/16/6/5/134/68.4$0#4#뱀파이어 듀크/1/1/0/4/470/100&4#0#블랙 성벽/4/4/0/0/78/24.1#블랙나이트/16/12/4/0/246/75.9$0#0#뱀파이어 듀크/1/1/0/0/534/100&0#0#블랙 성벽/4/4/0/0/94/22.2#블랙나이트/12/12/0/0/330/77.8$0#2#뱀파이어 듀크/1/1/0/2/714/100&2#0#블랙 성벽/4/4/0/0/110/21#블랙나이트/12/10/2/0/414/79$0#6#뱀파이어 듀크/1/1/0/6/1004/100&6#0#블랙 성벽/4/3/1/0/126/20.7#블랙나이트/10/5/5/0/484/79.3$0#1#뱀파이어 듀크/1/1/0/1/1126/100&1#0#블랙 성벽/3/3/0/0/138/21#블랙나이트/5/4/1/0/519/79$",false);
		// title/pass/attackername/defendername/date/round/allylevel/enemylevel/iswin
		List<string> temp = new List<string>();
		temp.Add("title : 战斗详细信息");
		temp.Add("1");
		temp.Add("mivania");
		temp.Add("mivania");
		temp.Add("test date");
		temp.Add("1");
		temp.Add("0");
		temp.Add("0");
		temp.Add("1");
		
		HeroData.update_list("mail_summary/2",temp,false);
		ID = "2";
		willAppear();
		
		appear();
	}
}
