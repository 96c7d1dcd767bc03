/*
 * Drives the temple page. It shows the faith level, the bonuses from the "faith" table for that
 * level, the heal and revive-removal prices in gold and crystal, and the remaining quest resets.
 * Each button shows its own checks, then sets a ci tag before opening PopPayTemple or PopNormal.
 * PopUp_disappear and success_Recv_Data later branch on that tag to refresh, play a sound and
 * clear it. Post_Before_Appear requests data before appearing, and donation details are fetched
 * only when first needed.
 */
using UnityEngine;
using System.Text;

/// <summary>
/// ExecuteInEditMode makes Unity run this component's callbacks, Awake included, in the editor as
/// well.
/// </summary>
[AddComponentMenu("NGUI/UI/Label")]
[ExecuteInEditMode]
public class PageTemple : PageManager
{
	private UILabel Label_Level;
	private UILabel Label_Summary;
	
	private tk2dTextMesh	Text_Recovery_Gold;
	private tk2dTextMesh	Text_Recovery_Crystal;
	private tk2dTextMesh	Text_Reset_Num;
	private tk2dTextMesh	Text_Quest_Reset_Crystal;
	
	private tk2dTextMesh  Text_AfterEffect_Gold;
	private tk2dTextMesh  Text_AfterEffect_Crystal;
	
	private tk2dSprite	Sprite_DieMark;
	
	private PageDisplayHeroState	mSageHeroState;
		
	private void Awake()
	{
		Label_Level = FindComponent<UILabel>("01_Label_Level");
		Label_Summary = FindComponent<UILabel>("02_Label_Summary");
		
        Text_Recovery_Gold = FindComponent<tk2dTextMesh>("Text_Recovery_Gold");
        Text_Recovery_Crystal = FindComponent<tk2dTextMesh>("Text_Recovery_Crystal");
		Text_Reset_Num = FindComponent<tk2dTextMesh>("Text_Reset_Num");
		Text_Quest_Reset_Crystal = FindComponent<tk2dTextMesh>("Text_Quest_Reset_Crystal");
		
        Text_AfterEffect_Gold = FindComponent<tk2dTextMesh>("Text_AfterEffect_Gold");
        Text_AfterEffect_Crystal = FindComponent<tk2dTextMesh>("Text_AfterEffect_Crystal");
		
		Sprite_DieMark = FindComponent<tk2dSprite>("03_Sprite_DieMark");
    }
	
	public override void willAppear()
	{
		// Looked up once and kept, because CheckPopFullHP reads its IsFull.
		if ( mSageHeroState == null )
		{
			mSageHeroState = (PageDisplayHeroState) GMPage.Get("PageDisplayHeroState", true);	
		}
		
        //읽은시간 입력하기 1분
        if (HeroData.select_time("sound_play_time/temple", true, false) == 0f) { HeroData.update("sound_play_time/temple", "60", false);
            // Plays only while the "sound_play_time/temple" timer reads 0. Setting it to 60 stops
            // the sound from playing again until the timer runs down.
            SoundManager.Play("Temple_View", 0f);
        }
		ci = "none";
		updatePage();
	}
	
	public override void appear()
	{		
        updatePage();
    }
	
	public override void disappear()
	{
	}
		
	public override void updatePage()
	{
		string faith_Lv = HeroData.select("faith_lv");
		Label_Level.text = Util.SB(new string[] {"寺院等级 : \u0003", faith_Lv});
		
		StringBuilder sb = Util.CleanStrBuilder();

		sb.Append("信仰点数 : ");
		sb.Append(HeroData.select("faith_point"));
		sb.Append("\n");
		
		sb.Append("增加 恢复力 : ");
		sb.Append(TableData.select("faith", faith_Lv, "gen_hp"));
		sb.Append("\n");
		
		sb.Append("增加亡灵伤害 : ");
		sb.Append(TableData.select("faith", faith_Lv, "undead_attack"));
		sb.Append("\n");
		
		Label_Summary.text = sb.ToString();
		
    	Util.Text(Text_Recovery_Gold, new string[] {"x ", HeroData.select_int("heal_cost").ToString("#,##0")});
		Util.Text(Text_Recovery_Crystal, new string[] {	"x ", TableData.select_int("pr", "1001", "value").ToString("#,##0")});
    	Util.Text(Text_AfterEffect_Gold, new string[] {"x ", HeroData.select_int("revive_cost").ToString("#,##0")} );
    	Util.Text(Text_AfterEffect_Crystal, new string[] {"x ", HeroData.select_int("revive_cost_crystal").ToString("#,##0")} );
		
		// The death mark shows while a revive cooldown is running.
		if(	HeroData.select_time("revive_time") > 0.0f)
			Sprite_DieMark.gameObject.SetActiveRecursively(true);
		else
			Sprite_DieMark.gameObject.SetActiveRecursively(false);
		
		Text_Quest_Reset_Crystal.text = Util.SB( new string[] { "x ", TableData.select("pr", "3902", "value")} );
		Text_Quest_Reset_Crystal.Commit();
		
		string num = HeroData.select("quest_reset_num");
		Text_Reset_Num.text = Util.SB( new string[] { "限制次数 : ", num, " 次"} );
		
    	// quest_reset_num must be a numeric string, or int.Parse throws. Zero turns the text red.
    	if (int.Parse(num) == 0)
			Text_Reset_Num.color = Color.red;
		else
			Text_Reset_Num.color = Color.green;
    	
        Text_Reset_Num.Commit();
	}
	
    public override void Post_Before_Appear()
    {
		gm.URL(Util.Post(new string[] { "request", "tI:rvP" }));
    }
	
	public override void success_Recv_Data ()
	{
		if (ci.Equals("request_donate_gold")) {
            PopDonate();
            ci = "none";
        }
		else
		if( ci.Equals("Reset_Confirm") ) 
		{
			// After a reset, PageQuest.SyncZoneQuests is emptied before the page refreshes.
			PageQuest.SyncZoneQuests.Clear();
			
			updatePage();
			
		    PopAlert popAlert = (PopAlert) GMPop.Get("PopAlert");
	        popAlert.content = "任务初始化成功";
	        gm.ShowPopUp("PopAlert");
			// Reports the crystal spent, using the same table cost that the confirm dialog shows.
			iOS_InAppPurchase.GetInstance().td_Coin_Change("寺院_重置任务", int.Parse(TableData.select("pr", "3902", "value")));
       		ci = "none";
		}
			
		// Runs for every reply, tagged or not, so the reset path calls updatePage twice.
		StatusData.IsTryPostTrue("PageTemple");		
		updatePage();		
	}
	
	public override void PopUp_disappear()
	{
		// Each tag that matches refreshes the page, plays the heal or revival sound, and clears
		// the tag.
		if (ci.Equals("Pop_Recovery_Gold")) {
            updatePage();
			SoundManager.Play("temple_heal");
			ci = "none";
		}
		else
		if (ci.Equals("Pop_Recovery_Mana")) {
            updatePage();
			SoundManager.Play("temple_heal");
            ci = "none";
		}
		else
		if (ci.Equals("Pop_AfterEffect_Gold")) {
            updatePage();
			SoundManager.Play("temple_revival");
            ci = "none";
		}
		else
		if (ci.Equals("Pop_Recovery_Crystal")) {
            updatePage();
			SoundManager.Play("temple_heal");
            ci = "none";
		}
		else
		if (ci.Equals("Pop_AfterEffect_Crystal")) {
            updatePage();
			SoundManager.Play("temple_revival");
            ci = "none";
		}
		
		//신의 축복		
		if (HeroData.select_int("isR") == 1) {
			// Deleted first so the blessing popup shows only once per flag.
			HeroData.delete("isR");			
            SoundManager.Play("popUp_bless");
			
            PopManager popNormal = GMPop.Get("PopNormal");
            // PopNormal is shared through GMPop, so the static layout flags and both delegates are
            // reset here. Otherwise the buttons could run a callback left over from an earlier
            // popup.
            PopNormal.IsRemoveCancelButton = true;
            PopNormal.IsAlignementLeft = true;
            popNormal.confirm_delegate = null;
            popNormal.cancel_delegate = null;

            popNormal.title = "神的光荣";
    		popNormal.content = "神给予你祝福." + "祝福 : [00ff00]初始化寺院恢复或复活的费用[-]";
			
    		updatePage();
            gm.ShowPopUp("PopNormal");
		}
	}
	
	private void MoveToChat()
	{
		gm.MoveToPage("PageChat");
		ci = "none";
	}
	
	private bool CheckPopFullHP()
	{
		if (mSageHeroState.IsFull)
		{
	        PopAlert popAlert = (PopAlert) GMPop.Get("PopAlert");
	        popAlert.content = "体力已满.";
	        gm.ShowPopUp("PopAlert");
	        // Returns true when an alert was shown, which tells the caller to stop.
	        return true;
		}
		return false;
	}
	
	private bool CheckPopNoneAfterEffecct()
	{
		// A revive_time of 0 means there is no cooldown to remove, so the caller stops.
		if (HeroData.select_time ("revive_time") == 0.0f)
		{
	        PopAlert popAlert = (PopAlert) GMPop.Get("PopAlert");
	        popAlert.content = "不在复活冷却时间.";
	        gm.ShowPopUp("PopAlert");
	        return true;
		}
		return false;
	}


    private void Button_RecoveryGold()
    {
        SoundManager.Play("button_Touch");
      	// A running revive cooldown blocks healing until it is removed.
      	if (HeroData.select_time ("revive_time") != 0.0f)
		{
			gm.ShowAlert("请先治疗免除死亡冷却!");
			return ;
		}
        if (CheckPopFullHP() == false)
        {
            ci = "Pop_Recovery_Gold";
			PopPayTemple popPayTemple = (PopPayTemple) GMPop.Get("PopPayTemple");
            popPayTemple.title = "确认支付";            
			popPayTemple.State = "Recovery_Gold";
            popPayTemple.content = Util.SB( new string[] {"[FFFF00]" , HeroData.select_int("heal_cost").ToString("#,##0") , "[-] 消耗金币\n\n恢复所有体力."});
            gm.ShowPopUp("PopPayTemple");
        }
    }
	
    private void Button_RecoveryCrystal()
    {
        SoundManager.Play("button_Touch");
      	if (HeroData.select_time ("revive_time") != 0.0f)
		{
			gm.ShowAlert("请先治疗免除死亡冷却!");
			return ;
		}
        if (CheckPopFullHP()==false)
        {
            ci = "Pop_Recovery_Crystal";
			PopPayTemple popPayTemple = (PopPayTemple) GMPop.Get("PopPayTemple");
            popPayTemple.title = "确认支付";         
			popPayTemple.State = "Recovery_Crystal";
            popPayTemple.content = Util.SB( new string[] {"[FF33FF]" , TableData.select_int("pr", "1001", "value").ToString("#,##0")  , "[-] 消耗水晶\n\n恢复所有体力."});
			// Only the crystal variants pass a price to cost(). The gold ones only show it in the
			// text.
			popPayTemple.cost(TableData.select_int("pr", "1001", "value"));
            gm.ShowPopUp("PopPayTemple");
        }
    }
	
	private void Button_Reset_Quest()
	{
		SoundManager.Play("button_Touch");
		
		int 	 remainNum = TableData.select_int("pr", "3901", "value");		//남은 초기화 횟수
		string need_Resource_Num = TableData.select("pr", "3902", "value");	//초기화 비용
		
		string color = null;
		int remain = HeroData.select_int("quest_reset_num");
		
		// When quest_reset_time is 0, the stored count is treated as refreshed, so the table
		// maximum is shown.
		if( HeroData.select_time("quest_reset_time") == 0 )
			remain = remainNum;
		
		if( remain > 0 )
			color = "[00ff00]";
		else
			color = "[ff0000]";
			
        PopNormal.IsAlignementLeft = true;
		PopNormal popNormal = (PopNormal)GMPop.Get("PopNormal");
        popNormal.title = "初始化所有";
		popNormal.content = Util.SB(new string[]{	"初始化除了执行中的任务以外的任务." ,  "\n\n", 
													"初始化剩余次数 : ", color, remain.ToString(), "[-] 次", "\n" ,
													"初始化 费用 : 水晶 [FF33FF]" , need_Resource_Num , "[-] 个 ", "\n\n" ,
													"确定初始化任务?" ,
													"\n\n" ,
													"[aaaaaa]【初始化剩余次数】每日0点定时刷新[-]"
		});			
		
		// The confirm label, the delegates and the green button are set on the same instance after
		// ShowPopUp.
		gm.ShowPopUp("PopNormal");
		popNormal.confirm = "初始化";
		popNormal.confirm_delegate = new Confirm_Delegate(reset_confirm_delegate);
		popNormal.cancel_delegate = new Cancel_Delegate(reset_cancel_delegate);
		popNormal.SetGreenButton ();
	}
	
	private void	reset_cancel_delegate()
	{
		ci = "none";	
		gm.HidePopUp();
	}
	
	private void	reset_confirm_delegate()
	{
		// Blocks with the same rule the dialog uses: a stored count of 0 counts as empty only
		// while the reset timer is still running.
		if( HeroData.select_int("quest_reset_num")==0 && HeroData.select_time("quest_reset_time") > 0 )
		{
			gm.ShowAlert("初始化剩余次数 : [ff0000]0[-] 회\n\n【初始化剩余次数】每日0点定时刷新");			
			return;
		}
		
		int 	need 		= TableData.select_int("pr", "3902", "value");
		
		// When isEnoughCrystal returns false, this returns and leaves the confirm popup open.
		if( isEnoughCrystal(need) == false )
			return;
		
		gm.HidePopUp(false);
		// ci is tagged only when gm.URL returns true, so success_Recv_Data runs the reset handling
		// only for an accepted request.
		if(gm.URL( Util.Post(new string[] { "do", "quests", "cmd", "reset", "request", "tI:crystal" }) ))
			ci = "Reset_Confirm";
	}
		
	private void Button_RecoveryMana()
    {
        SoundManager.Play("button_Touch");
        if (CheckPopFullHP()==false)
        {
			int max 	 = 	TableData.select_int("pr", "3601", "value");
			// Integer math, and the 3602 value must not be zero. For example, 3601=1000 and
			// 3602=10 give avr 100; 3603=20 gives random 20; the range shown is "80 ~ 120".
			int avr 	 = 	max / TableData.select_int("pr", "3602", "value");
			int random 	 = 	(int)(avr * (TableData.select_float ("pr", "3603", "value") / 100) );
			
            ci = "Pop_Recovery_Mana";
			PopPayTemple popPayTemple = (PopPayTemple) GMPop.Get("PopPayTemple");
			popPayTemple.State = "Recovery_Mana";
            popPayTemple.title = "确认支付";
			popPayTemple.content = Util.SB( new string[] {"[33FFFF]" , TableData.select_int("pr", "3601", "value").ToString("#,##0")  , "[-] 消耗魔能\n\n",
															(avr-random).ToString(),
															" ~ ",
															(avr+random).ToString(),
															" 恢复所有体力."
			});
            gm.ShowPopUp("PopPayTemple");
        }
    }
	
    private void Button_AfterEffectGold()
    {
        SoundManager.Play("button_Touch");
        if (!CheckPopNoneAfterEffecct())
        {
            ci = "Pop_AfterEffect_Gold";
			PopPayTemple popPayTemple = (PopPayTemple) GMPop.Get("PopPayTemple");
			popPayTemple.State = "AfterEffect_Gold";
            popPayTemple.title = "确认支付";
            popPayTemple.content =  Util.SB( new string[] {"[FFFF00]" , HeroData.select_int("revive_cost").ToString("#,##0") , "[-] 消耗金币\n\n复活冷却时间."});
            gm.ShowPopUp("PopPayTemple");
        }
    }
    private void Button_AfterEffectCrystal()
    {
        SoundManager.Play("button_Touch");
        if (CheckPopNoneAfterEffecct() == false)
        {
            ci = "Pop_AfterEffect_Crystal";
			PopPayTemple popPayTemple = (PopPayTemple) GMPop.Get("PopPayTemple");
			popPayTemple.State = "AfterEffect_Crystal";
            popPayTemple.title = "确认支付";
            popPayTemple.content =  Util.SB( new string[] {"[FF33FF]" , HeroData.select_int("revive_cost_crystal").ToString("#,##0")  , "[-] 消耗水晶\n\n复活冷却时间"});
			popPayTemple.cost(HeroData.select_int("revive_cost_crystal"));
            gm.ShowPopUp("PopPayTemple");
        }
    }

    private void Button_Donation()
    {
        SoundManager.Play("button_Touch");
		
        // No expected donation is cached yet, so it is requested first. success_Recv_Data then
        // opens PopDonate when the reply tagged "request_donate_gold" arrives.
        if (null==HeroData.select("expect_donate_gold")) {
            ci = "request_donate_gold";
            gm.URL( Util.Post(new string[] { "request", "tDr" }) );			
        }
        else
            PopDonate();
    }
    
	private void PopDonate() {
		
        int donate_gold = HeroData.select_int("expect_donate_gold");
        // An expected donation of 0 shows an alert and opens no popup.
        if (donate_gold == 0) {
            GMPop.Get("PopAlert").content = "金币不足.";
			gm.ShowAlert();
            return;
        }

        ci = "Pop_Donate";
        PopPayTemple popPayTemple = (PopPayTemple) GMPop.Get("PopPayTemple");
		popPayTemple.State = "Donate";
        popPayTemple.title = "捐赠确认";
        popPayTemple.content = Util.SB( new string[] {   "是否捐献 " ,
		"[FFFF00]", HeroData.select_int("expect_donate_gold").ToString("#,##0") , "[-] 金币?", "\n\n",
			"[-]捐献后寺院等级提升为 : [FFFF00]" , HeroData.select("expect_faith_lv") , "\n",
			"[-]捐献后 恢复力增加至 : [00FF00]", HeroData.select("expect_gen_hp") , "\n",
			"[-]捐献后亡灵伤害增加至 : ", HeroData.select("expect_undead_attack"), "\n"
		});
        gm.ShowPopUp("PopPayTemple");
    }
}
