/*
 * Keeps the top bar in step with HeroData. It shows gold, mana, crystal and the two collect sums,
 * plus ally and enemy report counts with "new" guide sprites. updatePage rewrites only values that
 * changed, and while IsAction is true it floats the difference over the icon and plays one sound.
 * UpdateReport reads battle_info as flat 14-field records and refills a reused Alarm list. Update
 * polls that list every frame and sends a request when an alarm reaches zero. PopAndAction and the
 * Complete_ callbacks tween queued values one after another.
 */
using System;

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PageTopHeroProperityInfo : PageManager 
{
	private tk2dTextMesh Text_Gold;
	private tk2dTextMesh Text_Mana;
	private tk2dTextMesh Text_Crystal;
	
	private tk2dTextMesh Text_Collect_Gold ;
	private tk2dTextMesh Text_Collect_Mana ;
  
  /// <summary>
  /// These hold the icon positions for the floating numbers. updatePage records them only while
  /// IsAction is false; otherwise the last recorded values, or zero vectors, are used.
  /// </summary>
  Vector3 Pos_Sprite_Gold;
  Vector3 Pos_Sprite_Mana;
  Vector3 Pos_Sprite_Crystal;

	/// <summary>
	/// -1 makes the first comparison differ, so the first updatePage always writes each text.
	/// </summary>
	private long mGold = -1;
	private long mMana = -1 ;
	private int mCrystal = -1 ;
  private int mCollectGold = -1;
  private int mCollectMana = -1;
	
	public static bool IsAction = true;
	
	private bool mIsRunningGold = false;
	private bool mIsRunningMana = false;
	
	private tk2dSprite Sprite_Gold;
	private tk2dSprite Sprite_Mana;
	private tk2dSprite Sprite_Crystal;
  
  private tk2dSprite Sprite_Ally_Guide;
  private tk2dSprite Sprite_Enemy_Guide;
	
  private tk2dTextMesh Text_Ally;
	private tk2dTextMesh Text_Enemy;
	
  /// <summary>
  /// Number of live entries at the front of mAlarmList. Entries past it are stale, kept only for
  /// reuse.
  /// </summary>
  public int mAlarmListCount = 0;
	public List<Alarm> mAlarmList = new List<Alarm>();
	
	private Queue mInputGold = new Queue();
	private Queue mInputMana = new Queue();


	private TutorialManager mTManager;
	
	private void Awake()
	{
		Text_Gold = FindComponent<tk2dTextMesh>("HeroTotal_Gold");
		Text_Mana = FindComponent<tk2dTextMesh>("HeroTotal_Mana");
		Text_Crystal = FindComponent<tk2dTextMesh>("Text_Cristal");  
		
    	Text_Collect_Gold = FindComponent<tk2dTextMesh>("Text_Collect_Gold");
     	Text_Collect_Mana = FindComponent<tk2dTextMesh>("Text_Collect_Mana");

		Sprite_Gold = FindComponent<tk2dSprite>("03_MenuIcon_Gold");
		Sprite_Mana = FindComponent<tk2dSprite>("04_MenuIcon_Manastone");
		Sprite_Crystal = FindComponent<tk2dSprite>("Menuicon_Crystal");
    
    Sprite_Ally_Guide = FindComponent<tk2dSprite>("01_Sprite_Ally_Guide");
    Sprite_Enemy_Guide = FindComponent<tk2dSprite>("02_Sprite_Enemy_Guide");
    Text_Ally =  FindComponent<tk2dTextMesh>("03_Text_Ally");
    Text_Enemy =  FindComponent<tk2dTextMesh>("04_Text_Enemy");
		
		mTManager = GameObject.Find("TutorialManager").GetComponent<TutorialManager>();
		
    	Init();
	}	

	public void Init()
	{		
        // "-1" marks that no count has been shown yet, so UpdateReport shows no guide sprite on
        // its first pass.
        Util.Text(Text_Ally, "-1");
        Util.Text(Text_Enemy, "-1");
	}
	
	private void MoveToBattleInfo ()
	{
		gm.MoveToPage("PageBattleInfo");
	}
 
  	private void MoveToLevelGate ()
	{
				// The level gate applies only before the tutorial ends. After that, any level may
				// enter.
				if (mTManager.mIsTutorialEnd  == false)
				{			        
						if (HeroData.select_int("level") < 2)
					   {
					    	GMPop.Get("PopAlert").content ="2级开放。";
					    	gm.ShowAlert();
							return ;
					    }
				    }
					
		gm.MoveToPage("PageLevelGate");
	}
 
 	private void MoveToCombatReport ()
	{
				if (mTManager.mIsTutorialEnd == false)
				{			        
						if (HeroData.select_int("level") < 2)
					   {
					    	GMPop.Get("PopAlert").content ="尚未达到进入等级。";
					    	gm.ShowAlert();
							return ;
					    }
				    }
		
        // Opening the report counts as seeing the new entries, so both guide sprites are hidden.
        Sprite_Ally_Guide.gameObject.SetActiveRecursively(false);
        Sprite_Enemy_Guide.gameObject.SetActiveRecursively(false); 
	
		gm.MoveToPage("PageCombatReport");
	}
	
	public override void updatePage()
	{
		int new_collect_gold_sum = HeroData.select_int("collect_gold_sum");
		int new_collect_mana_sum = HeroData.select_int("collect_mana_sum");
		
		if (IsAction == false)
		{
			Pos_Sprite_Gold = Sprite_Gold.transform.position;
			Pos_Sprite_Mana = Sprite_Mana.transform.position;
			Pos_Sprite_Crystal = Sprite_Crystal.transform.position;
		}		

		CalculateMyProperity();
		
		//status값에 따라서 텍스트 UI변경
        if (mCollectGold != new_collect_gold_sum)
        {
            mCollectGold = new_collect_gold_sum;
            Util.Text(Text_Collect_Gold, Util.SB(new string[] { "征收 : ", new_collect_gold_sum.ToString("#,##0") }));
        }

        if (mCollectMana != new_collect_mana_sum)
        {
            mCollectMana = new_collect_mana_sum;
            Util.Text(Text_Collect_Mana, Util.SB(new string[] { "征收 : ", new_collect_mana_sum.ToString("#,##0") }));
        }
		
		//통보 데이터
		UpdateReport ();		
	}
	
   public void CalculateMyProperity() {
        
        long new_gold 		= HeroData.select_long("gold");
        long new_mana 		= HeroData.select_long("mana");
        int new_crystal 	= HeroData.select_int("crystal");
        
		bool	isPlus = false;

        if (mGold != new_gold) {

            Util.Text(Text_Gold, new_gold.ToString("#,##0"));
			if (IsAction)
			{
				// The long difference is cast to int for display, so a gap beyond the int range
				// wraps.
				ActionManager.playPlusNumber ((int)(new_gold - mGold) , Pos_Sprite_Gold, Color.green, 0);
				isPlus = true;
			}
			
            mGold = new_gold;
        }

        if (mMana != new_mana) {

            Util.Text(Text_Mana, new_mana.ToString("#,##0"));
			if (IsAction)
			{
				ActionManager.playPlusNumber ((int)(new_mana - mMana) , Pos_Sprite_Mana, Color.green, 0);
				isPlus = true;
			}
            mMana = new_mana;
        }
        if (mCrystal != new_crystal) {

            Util.Text(Text_Crystal, new_crystal.ToString("#,##0"));
			if (IsAction)
			{
				ActionManager.playPlusNumber ( (new_crystal - mCrystal)  , Pos_Sprite_Crystal, Color.green, 0);
				isPlus = true;
			}
            mCrystal = new_crystal;
        }

		// One sound per call, however many of the three values changed.
		if (isPlus)
			SoundManager.Play("sell_Item");
		
    }

	private bool PopAndAction(string kind)
	{
		Queue inputQueue = null;
		float current;
		
		// Any kind other than "gold" is treated as mana.
		if (kind.Equals("gold"))
		{
			inputQueue = mInputGold;
			current = float.Parse(Text_Gold.text);
		}
		else
		{
			inputQueue = mInputMana;
			current = float.Parse(Text_Mana.text);
		}
		
		if (inputQueue.Count > 0)
		{
			string next = (string)inputQueue.Dequeue();
			float target = float.Parse(next);
			// 0.05 s per unit of change, capped at 2 s. For example, 10→30 takes 1 s and 100→200
			// would take 5 s, so it runs for 2 s.
			float time = Mathf.Abs(target - current) * 0.05f;
			if (time > 2f)
				time = 2f;
			
			// The callback names are built from kind ("Update_gold", "Complete_mana"), so those
			// methods must keep exactly these names.
			iTween.ValueTo(gameObject, iTween.Hash("from", current, "to", target, "time", time, "easetype", "easeOutSine",
				"onupdate", Util.SB(new string[] { "Update_", kind }),
				"oncomplete", Util.SB(new string[] { "Complete_", kind })));
			// Returns true while a tween was started. The Complete_ callbacks store this in
			// mIsRunning*, so tweens run back to back until the queue is empty.
			return true;
		}
		return false;
	}
	
	private void Update()
	{
		UpdateReportTime();
	}
	
	private void Update_gold(float newGold)
	{
		// Rounds up, so 12.3 shows as 13.
		int gold = (int)Mathf.Ceil(newGold);
		Util.Text(Text_Gold, gold.ToString());
	}
	
	private void Update_mana(float newMana)
	{
		int mana = (int)Mathf.Ceil(newMana);
		Util.Text(Text_Mana, mana.ToString());
	}
	
	private void Complete_gold()
	{
		mIsRunningGold = PopAndAction("gold");
	}
	
	private void Complete_mana()
	{
		mIsRunningMana = PopAndAction("mana");
	}
	
	public void UpdateReport()
	{
		List<string> battleInfo = HeroData.select_list("battle_info");
		// Reset even when battleInfo is null, which stops the alarm polling. In that case the
		// counts and texts stay as they were.
		mAlarmListCount = 0;
		
		int allyCount = 0;
		int enemyCount = 0;
		bool isNewAlly = false;
		bool isNewEnemy = false;
		
		if (battleInfo != null)
		{
			// Integer division drops a trailing partial record. For example, 30 entries give 2
			// records.
			int count = battleInfo.Count / 14;
			int type = 0;
			
			for (int i = 0; i < count; i++)
			{
				if (battleInfo[i * 14].Equals("1"))
				{
					allyCount++;
				}
				else
				{
					type = int.Parse(battleInfo[i * 14 + 1]);
					// A record whose field 0 is not "1" still counts as ally when field 1 is type
					// 3 or 11.
					if (type == 3 || type == 11)
						allyCount++;
					else
						enemyCount++;
				}
				
				if (mAlarmList.Count <= mAlarmListCount)
					mAlarmList.Add(new Alarm());
				
				mAlarmList[mAlarmListCount].time = HeroData.select_time("arrive_time/" + i.ToString(), true, false);
				mAlarmList[mAlarmListCount].tag = battleInfo[i * 14 + 1];
				mAlarmListCount++;
			}
			
			int prevAlly = int.Parse(Text_Ally.text);
			int prevEnemy = int.Parse(Text_Enemy.text);
			
			// A guide shows only when a count rose since the last display. A count that is the
			// same or lower hides it.
			if (prevAlly != -1 && allyCount > prevAlly)
				isNewAlly = true;
			if (prevEnemy != -1 && enemyCount > prevEnemy)
				isNewEnemy = true;
			
			Sprite_Ally_Guide.gameObject.SetActiveRecursively(isNewAlly);
			Sprite_Enemy_Guide.gameObject.SetActiveRecursively(isNewEnemy);
			
			Util.Text(Text_Ally, allyCount.ToString());
			Util.Text(Text_Enemy, enemyCount.ToString());
		}
	}
	
	public bool UpdateReportTime()
	{
		if (mAlarmListCount > 0)
		{
			for (int i = 0; i < mAlarmListCount; i++)
			{
				Alarm alarm = mAlarmList[i];
				// An entry fires when its update() returns true and its time is exactly 0.
				if (alarm.update() && alarm.time == 0f)
				{
					WWWForm form = null;
					form = Util.Post(new string[] { "request", "bbI:mailN::r2" });
					HeroData.update("army_update_time", "0", false);
					
					// If gm.URL refuses the form, the loop goes on and a later frame can try
					// again. Once it is accepted, clearing mAlarmListCount stops repeats until
					// UpdateReport refills the list.
					if (gm.URL(form))
					{
						mAlarmListCount = 0;
						PagePostList.Reset();
						PageMapCityList.RestUpdateTime();
						return true;
					}
				}
			}
		}
		return false;
	}
}
