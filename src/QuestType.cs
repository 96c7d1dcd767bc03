/*
 * Shows up to three monster slots of a quest, each with a sprite, a count text and an HP gauge,
 * and plays a quest result step by step. ActionHit reads the next step from QuestResult.Shared,
 * starts effects and tweens, and counts them in mRunningAniCount. Each tween completion, plus the
 * ActionManager end callback, calls AllActionEnd, which plays the next step once the count reaches
 * zero. When no steps remain, or a cleared quest finishes, OnComplete_GageAction restores colors,
 * syncs HP and signals Delegate_ActionEnd. InitMember must allocate the slot arrays before
 * InitWithQuestID fills them.
 */
using UnityEngine;

public class QuestType : MonoBehaviour
{
	/// <summary>
	/// Sets the length of every per-slot array; ActionHit also indexes slots 0, 1 and 2 directly.
	/// </summary>
	protected int MAX_MONSTER = 3;
	/// <summary>
	/// Passed with each fill ratio to Util.GageX.
	/// </summary>
	protected int MAX_GAGE_SIZE = 355;
	public tk2dButton[] Buttons_Mob;
	public tk2dSprite[] Sprites_Mob;
	public tk2dTextMesh[] Textes_MobNum;
	public tk2dSlicedSprite[] Sliceds_Gage;
	public string[] maMobID;
	/// <summary>
	/// The gauge animates from HpPre toward HpNow, and HpMax is the monster count times the
	/// per-monster HP.
	/// </summary>
	public int[] maMobHpPre;
	public int[] maMobHpNow;
	public int[] maMobHpMax;
	public int[] maMobMaxNum;
	/// <summary>
	/// Holds the new HP of each slot for the current step and is reset at the start of each
	/// ActionHit.
	/// </summary>
	public int[] maMobHpBuffer;
	/// <summary>
	/// The hit delay of each slot, reused as the gauge tween delay so that each gauge drops as its
	/// hit lands.
	/// </summary>
	public float[] maMobHpActionDelay;
	public float[] maAni_MobHp_Ratio;
	/// <summary>
	/// The last count shown during a gauge tween, so Update_Gage rewrites the text only when the
	/// count changes.
	/// </summary>
	public int[] maAni_MobNum;
	
	/// <summary>
	/// Animations still pending. AllActionEnd advances to the next step when this reaches zero.
	/// </summary>
	public int mRunningAniCount;
	public int mQuestID;
	public string mQuestKind;
	public bool mIsNPC_Quest;
	/// <summary>
	/// Set by SetMobHp_Clear so the next zero count finishes the chain instead of playing another
	/// step.
	/// </summary>
	public bool mIsClear;
	/// <summary>
	/// True while gauges animate a refill. A refill lifts the 0.5 second cap, brightens sprites
	/// with the gauge and routes tween completion to OnComplete_GageAction.
	/// </summary>
	public bool mIsRefillHp;
	public bool mIsCooltime;
	
	public int mNowStep;
	
	// 0:left, 1: right
	public int mAttackDirectionX;
	// 0:down, 1: up
	public int[] maAttackDirectionY;
	
	public QuestRow mParentQuestRow;
	
	public IntValue_Delegate Delegate_MobInfo;
	public IntValue_Delegate Delegate_SubHeroInfo;
	public IntValue_Delegate Delegate_ActionEnd;
	
	#region Property
	public int QuestID{
		get { return mQuestID; }
		set { mQuestID = value; }
	}
	
	public string QuestKind{
		get { return mQuestKind; }
		set { mQuestKind = value; }
	}
	
	public int NowStep {
		set { mNowStep = value; }
	}
	
	public bool IsCooltime {
		get { return mIsCooltime; }
		set { mIsCooltime = value; }
	}
	
	public QuestRow ParentRow {
		set { mParentQuestRow = value; }
	}
	#endregion Property
	
	
	/// <summary>
	/// k runs from 1 to 5; for example, a random value of 0.4567891 gives 456789 % 5 = 4, so k is 5
	/// and the sound is "Minswdc_Hit_05".
	/// </summary>
	private void PlayAttack(float delay)
	{
		int k = (int)(Random.value * 1000000) % 5 + 1;
		SoundManager.Play(Util.SB("Minswdc_Hit_0", k.ToString()), delay);
	}
	
	#region Action
	public void ActionHit()
	{
		QuestResult questResult = QuestResult.Shared;
		
		for(int i=0; i<MAX_MONSTER; i++)
		{
			// Clearing here means slots the step does not reach keep a zero gauge delay.
			maMobHpBuffer[i] = 0;
			maMobHpActionDelay[i] = 0;
		}
		
		if(questResult.Next())
		{
			// ActionManager calls AllActionEnd once every sprite effect of this step finishes,
			// which accounts for the count of one set below.
			ActionManager.ActionEndDelegate = AllActionEnd;
			bool isSkillAttack = questResult.isSplash();
			
			// The count starts at one for that callback. Each damaged slot then adds two tweens
			// and each gauge adds one more.
			mRunningAniCount = 1;
			
			// Set Colum Direction
			if(questResult.Order > 0)
				mAttackDirectionX = (mAttackDirectionX==0) ? 1 : 0;
			else
				mAttackDirectionX = Util.RandPolar();
			bool isRight = mAttackDirectionX == 1;
			
			// Colum
			int colum = 0, colum_max = 2;
			
			// common term default
			int fearIndex = -1;
			// With a global delay of 0.12, the column step is -0.04, so columns 0, 1 and 2 start
			// at 0.12, 0.08 and 0.04.
			float globalDelay = 0.1f+Random.value*0.04f;
			float columDelay = -1*(globalDelay/3);
			
			string action_hit = null;
			
			if(!isSkillAttack)
			{
				// A single-target hit has no stagger, and the loop bounds collapse to the target
				// slot.
				globalDelay = 0f;
				columDelay = 0f;
				int defaultTargetIndex = questResult.UnderAttack_MobIndex();
				fearIndex = colum_max = colum = defaultTargetIndex;
			}
			else
			{
				// The values 1 to 5 come out, with 4 replaced by 0, so 1, 2, 3 and 5 pick numbered
				// sounds and 0 picks the plain one.
				int sound_index = (int)(Random.value * 1000000) % 5 + 1;
				if(sound_index==4) sound_index = 0;
				
				if(sound_index==0)
					action_hit = "minswdc_hit";
				else
					action_hit = Util.SB("Minswdc_Hit_0", sound_index.ToString());
				
				if(isRight)
				{
					// Hitting from the right reverses the order: starting at 0 with a step of
					// +0.04 gives 0, 0.04 and 0.08.
					columDelay *= -1;
					globalDelay = 0f;
				}
			}
			
			// All three slots are read even when only one is hit.
			maMobHpBuffer[0] = questResult.NewHp(0);
			maMobHpBuffer[1] = questResult.NewHp(1);
			maMobHpBuffer[2] = questResult.NewHp(2);
			
			
			for(int i=colum; i<=colum_max; i++)
			{
				if(Sprites_Mob[i] == null)
					continue;
				
				// Set Row Direction for Action Sprite
				if(questResult.Order > 0)
					maAttackDirectionY[i] = (maAttackDirectionY[i]==0) ? 1: 0;
				else
					maAttackDirectionY[i] = Util.RandPolar();
				
				bool isUp = maAttackDirectionY[i] == 1;
				
				Vector3 mob_pos = Sprites_Mob[i].transform.position;
				
				// common delay
				if(questResult.IsFreeze(i))
				{
					// The large ice effect is used when the middle slot is empty; Pop scales it to
					// 1.15 rather than 1.3.
					if(Sprites_Mob[1] != null)
						ActionManager.play("Ice_1", mob_pos, globalDelay + 0.15f);
					else
						ActionManager.play("Large_Ice_1", mob_pos, globalDelay + 0.15f);
					
					SoundManager.Play("icepiece_lump", globalDelay + 0.15f + 0.025f);
					SoundManager.Play("icewave_rise", globalDelay + 0.15f + 0.65f);
				}
				else
				{
					string action_ap = questResult.PanicActionName(i);
					if(action_ap != null)
					{
						if(action_ap.Equals("01_Status_Fear"))
						{
							SoundManager.Play("sleep", globalDelay + 0.4f);
						}
						ActionManager.play(action_ap, mob_pos, globalDelay + 0.4f);
					}
				}
				
				if(questResult.IsCurse(i))
				{
					ActionManager.play("01_Status_Curse", mob_pos, globalDelay + 0.4f);
					SoundManager.Play("panic", globalDelay + 0.4f);
					PlayAttack(globalDelay);
				}
				
				int damage = questResult.Damage(i);
				if(damage > 0)
				{
					float criticalDelay = 0f;
					if(questResult.IsCritical(i))
					{
						ActionManager.playCryticalDamage(damage, mob_pos, globalDelay, mAttackDirectionX);
						criticalDelay = 0.1f;
						if(Util.RandBool()) SoundManager.Play("beamswdc_hit_01", globalDelay*0.5f);
						else SoundManager.Play("beamswdc_hit_02", globalDelay*0.5f);
					}
					else
					{
						ActionManager.playDamage(damage, mob_pos, globalDelay, mAttackDirectionX);
						if(isSkillAttack)
							SoundManager.Play(action_hit, globalDelay);
						else
							PlayAttack(globalDelay);
					}
					
					ActionManager.playPlusNumber(questResult.Exp(i), mob_pos, Color.green, globalDelay);
					
					string action_at = questResult.AttackActionName(i);
					if(action_at != null)
						ActionManager.play(action_at, mob_pos, globalDelay, isRight, isUp, 30);
					
					// The callback name is built from the slot index and must match
					// OnUpdate_Color_0 to OnUpdate_Color_2. Both this tween and the shake end in
					// AllActionEnd.
					iTween.ValueTo(this.gameObject, iTween.Hash(
						"from", Color.red, "to", Color.white,
						"time", 0.29+criticalDelay, "delay", globalDelay, "easetype", "easeOutSine",
						"onupdate", Util.SB("OnUpdate_Color_"+i),
						"oncomplete", "AllActionEnd"
					));
					
					iTween.ShakePosition(Sprites_Mob[i].gameObject, iTween.Hash(
						"amount", new Vector3(8f, 8f, 0f), "time", 0.5+criticalDelay, "delay", globalDelay,
						"oncomplete", "AllActionEnd",
						"oncompletetarget", this.gameObject
					));
					
					mRunningAniCount += 2;
					
					if(isSkillAttack)
					{
						if((int)(Random.value * 1000)%2 == 1)
							SoundManager.Play("beamswdc_hit_01", globalDelay*0.5f);
						else SoundManager.Play("beamswdc_hit_02", globalDelay*0.5f);
					}
					else
						PlayAttack(globalDelay);
				}
				
				// Stored so that ComitMobHp delays this slot's gauge by the same amount as its
				// hit.
				maMobHpActionDelay[i] = globalDelay;
				globalDelay += columDelay;
			}
			
			if(isSkillAttack)
			{
				// The splash effect is centered on the middle slot, or on slot 2 if the middle
				// slot is empty.
				if(Sprites_Mob[1] != null)
					ActionManager.play("00_Attack_Splash", Sprites_Mob[1].transform.position, 0, isRight, false, 2);
				else
					ActionManager.play("00_Attack_Splash", Sprites_Mob[2].transform.position, 0, isRight, false, 2);
				
				if(Util.RandBool()) SoundManager.Play("beamswdc_hit_01");
				else SoundManager.Play("beamswdc_hit_02");
			}
			else if(questResult.IsFear(fearIndex))
			{
				for(int i=0; i<MAX_MONSTER; i++)
				{
					if(i == fearIndex)
						continue;
					
					int damage = questResult.Damage(i);
					if (damage > 0)
					{
						Vector3 mob_pos = Sprites_Mob[i].transform.position;
						ActionManager.playFearDamage(damage, mob_pos, 0.2f, 1);
					}
				}
			}
			
			// SetMobHp moves the current values into the previous ones, and ActionMobHp then
			// animates the gauges between them.
			SetMobHp(maMobHpBuffer[0].ToString(), maMobHpBuffer[1].ToString(), maMobHpBuffer[2].ToString());
			ActionMobHp();
		}
		else
		{
			// With no step left, the chain ends here.
			OnComplete_GageAction();
		}
	}
	
	#region Action-間¶»
	/// <summary>
	/// Called by name from the color tween that ActionHit starts.
	/// </summary>
	private void OnUpdate_Color_0(Color color)
	{
		Sprites_Mob[0].color = color;
	}
	
	private void OnUpdate_Color_1(Color color)
	{
		Sprites_Mob[1].color = color;
	}
	
	private void OnUpdate_Color_2(Color color)
	{
		Sprites_Mob[2].color = color;
	}
	#endregion Action
	#endregion
	
	
	#region Init
	/// <summary>
	/// Replaces every slot array, including public ones already assigned, so sprites, buttons and
	/// texts must be filled in after this call.
	/// </summary>
	protected void InitMember()
	{
		Buttons_Mob				= new tk2dButton[MAX_MONSTER];
		Sprites_Mob				= new tk2dSprite[MAX_MONSTER];
		Textes_MobNum			= new tk2dTextMesh[MAX_MONSTER];
		Sliceds_Gage			= new tk2dSlicedSprite[MAX_MONSTER];
		
		maMobID					= new string[MAX_MONSTER];
		maMobHpPre 				= new int[MAX_MONSTER];
		maMobHpNow 				= new int[MAX_MONSTER];
		maMobHpMax 				= new int[MAX_MONSTER];
		maMobMaxNum				= new int[MAX_MONSTER];
		maMobHpBuffer			= new int[MAX_MONSTER];
		maMobHpActionDelay		= new float[MAX_MONSTER];
		maAni_MobHp_Ratio 		= new float[MAX_MONSTER];
		maAni_MobNum 			= new int[MAX_MONSTER];
		maAttackDirectionY		= new int[MAX_MONSTER];
	}
	
	/// <summary>
	/// Strips the press sprites and sounds from each button, subscribes the info handler and tags
	/// each button with StatusData.BUTTON_ plus its index, which ButtonUpEvent_MobInfo maps back
	/// through StatusData.getButtonIndex.
	/// </summary>
	protected void InitButton()
	{
		if(Buttons_Mob != null)
		{
			for(int i=0; i<Buttons_Mob.Length; i++)
			{
				if(Buttons_Mob[i]!= null)
				{
					Buttons_Mob[i].buttonDownSprite = string.Empty;
		    		Buttons_Mob[i].buttonUpSprite = string.Empty;	
		    		Buttons_Mob[i].buttonPressedSprite = string.Empty;
		    		
		    		Buttons_Mob[i].buttonDownSound = null;
		    		Buttons_Mob[i].buttonUpSound = null;
		    		Buttons_Mob[i].buttonPressedSound = null;
					
					Buttons_Mob[i].ButtonUpEvent += ButtonUpEvent_MobInfo;
					Buttons_Mob[i].tag = StatusData.BUTTON_ + i;
				}
			}
		}
	}
	
	public void InitButtonSpriteScale()
	{
		// The check is on the button array, but the scales reset are those of the slot sprites.
		if(Buttons_Mob != null)
		{
			Vector3 scale = new Vector3(1f, 1f, 1f);
			
			foreach(tk2dSprite sprite in Sprites_Mob)
			{
				if(sprite != null)
					sprite.transform.localScale = scale;
			}
		}
	}
	#endregion Init
	
	public virtual void InitWithQuestID(int questID)
	{
		// Does nothing for a non-positive ID or for the quest already loaded.
		if(questID > 0 && mQuestID != questID)
		{
			mQuestID = questID;
			
			mQuestKind = TableData.select("quest", questID, "kind");
			
			for(int i=0; i<MAX_MONSTER; i++)
			{
				if(Sprites_Mob[i] == null)
					continue;
				
				int mon_num = 0;
				string mon_id = null, mon_fn = null; 
				
				int mon_hp = 0;
				
				// For "물건배달", every slot reads the "3_" columns and takes its HP and file name
				// from the subhero table, and the quest is marked as an NPC quest. "네임드전" reads
				// the same columns from the monster table, and other kinds read "1_", "2_" and
				// "3_" for slots 0 to 2.
				if(mQuestKind.Equals("물건배달"))
				{
					mIsNPC_Quest = true;
					mon_num = TableData.select_int("quest", questID, "3_num");
					mon_id = TableData.select("quest", questID, Util.SB("3_id"));
						
					mon_hp = TableData.select_int("subhero", mon_id, "hp");
					mon_fn = TableData.select("subhero", mon_id, "filename");
				}
				else
				{
					mIsNPC_Quest = false;
					if(mQuestKind.Equals("네임드전"))
					{
						mon_num = TableData.select_int("quest", questID, "3_num");
						mon_id = TableData.select("quest", questID, "3_id");
					}
					else
					{
						int k = i+1;
						string target = k.ToString();
						
						mon_num = TableData.select_int("quest", questID, Util.SB(target, "_num"));
						mon_id = TableData.select("quest", questID, Util.SB(target, "_id"));
					}
						
					mon_hp = TableData.select_int("monster", mon_id, "hp");
					mon_fn = TableData.select("monster", mon_id, "filename");
				}
				
				maMobID[i] = mon_id;
				maMobMaxNum[i] = mon_num;
				// For example, 3 monsters of 200 HP give 600 for the maximum, the current and the
				// previous value.
				maMobHpMax[i] = maMobHpNow[i] = maMobHpPre[i] = mon_num * mon_hp;
				
				Sprites_Mob[i].spriteId = Sprites_Mob[i].GetSpriteIdByName(mon_fn);
				Sprites_Mob[i].color = Color.white;
				
				Util.Text(Textes_MobNum[i], mon_num.ToString());
	
				// An NPC gauge starts empty and the others start full.
				if(mIsNPC_Quest)
				{
					Util.GageX(Sliceds_Gage[i], 0, MAX_GAGE_SIZE);
				}
				else
				{
					Util.GageX(Sliceds_Gage[i], 1, MAX_GAGE_SIZE);
				}
			}
		}
	}
	
	#region Mob Event
	protected void ButtonUpEvent_MobInfo(tk2dButton sender)
	{
		if(maMobID != null)
		{
			int idx = StatusData.getButtonIndex(sender);
			// Only the upper bound is checked, and the stored ID is parsed as an integer before it
			// is passed on.
			if(idx < maMobID.Length)
			{
				if(mQuestKind.Equals("물건배달"))
				{
					if(Delegate_SubHeroInfo != null)
						Delegate_SubHeroInfo(int.Parse(maMobID[idx]));
				}
				else
				{
					if(Delegate_MobInfo != null)
						Delegate_MobInfo(int.Parse(maMobID[idx]));
				}
			}
		}
	}
	
	/// <summary>
	/// Needs at least three entries that parse as integers; each slot's current value becomes its
	/// previous one.
	/// </summary>
	public void SetMobHp(params string[] hpArr)
	{
		for(int i=0; i<MAX_MONSTER; i++)
		{
			int new_hp = int.Parse(hpArr[i]);
			
			maMobHpPre[i] = maMobHpNow[i];
			maMobHpNow[i] = new_hp;
		}
	}
	
	public void FullHp(bool isAction = false)
	{
		// For NPC quests only slot 2 is reset to zero. Other quests animate from empty to their
		// maximum when isAction is set.
		if(mIsNPC_Quest)
		{
			maMobHpPre[2] = 0;
			maMobHpNow[2] = 0;
			Sprites_Mob[2].color = Color.white;
		}
		else
		{
			for(int i=0; i<MAX_MONSTER; i++)
			{
				maMobHpPre[i] = 0;
				maMobHpNow[i] = maMobHpMax[i];
			}
		}
		
		mIsRefillHp = isAction;
		ComitMobHp(isAction);
	}
	
	public void ActionMobHp(bool isFull = false)
	{
		// Always animates. isFull selects the refill behaviour for the tweens that follow.
		mIsRefillHp = isFull;
		ComitMobHp(true);
	}
	
	public void SetMobHp_Clear()
	{
		// NPC quests use 100 as a full percentage, and the others use 0 for defeated.
		if(QuestKind.Equals("물건배달"))
			SetMobHp("100", "100", "100");
		else
			SetMobHp("0", "0", "0");
		
		mIsClear = true;
	}
	
	public void ComitMobHp(bool isAction = false)
	{
		for(int i=0; i<MAX_MONSTER; i++)
		{
			if(Sprites_Mob[i] == null)
				continue;
			
			int num = maMobHpNow[i];

			float ratio = 0;
			if(mIsNPC_Quest)
				ratio = num/100f;
			else
				ratio = (float)num/(float)maMobHpMax[i];
			
			if(isAction)
			{
				string action_at_name = null;
				string target_at_name = null;
				
				switch(i)
				{
				// These names must match the OnUpdate_GageAction methods that iTween calls.
				case 0 : action_at_name = "OnUpdate_GageAction_0"; break;
				case 1 : action_at_name = "OnUpdate_GageAction_1"; break;
				case 2 : action_at_name = "OnUpdate_GageAction_2"; break;
				}
				
				float ani_gageRatio_pre = 0.0f;
				if(mIsNPC_Quest)
				{
					ani_gageRatio_pre = maMobHpPre[i]/100f;
					target_at_name = "OnComplete_GageAction";
				}
				else
				{
					ani_gageRatio_pre = (float)maMobHpPre[i] / (float)maMobHpMax[i];
					
					// During a refill each finished gauge ends the chain directly; otherwise it
					// counts down through AllActionEnd.
					if(mIsRefillHp)
						target_at_name = "OnComplete_GageAction";
					else
						target_at_name = "AllActionEnd";
				}
				
				// Duration follows the distance, so a move from 0.8 to 0.5 takes 0.3 seconds. A
				// drop from 1.0 to 0.2 would take 0.8 seconds but is capped at 0.5 unless
				// refilling, and near-zero moves get 0.2 seconds.
				float aniMob_time = Mathf.Abs(ani_gageRatio_pre - ratio);
				if(MAX_GAGE_SIZE == 108)
					aniMob_time *= 1;
				
				if(!mIsRefillHp && aniMob_time > 0.5f)
					aniMob_time = 0.5f;
				else if(aniMob_time <= 0.01f)
					aniMob_time = 0.2f;
				
				// mob number
				if(Textes_MobNum[i] != null)
					maAni_MobNum[i] = (int)Mathf.Ceil(ani_gageRatio_pre * maMobMaxNum[i]);
				
				mRunningAniCount++;
				
				iTween.ValueTo(this.gameObject, iTween.Hash(
						"from", ani_gageRatio_pre, "to", ratio,
						"time", aniMob_time, "delay", maMobHpActionDelay[i], "easetype", "easeOutSine",
						"onupdate", action_at_name,
						"oncomplete", target_at_name
						));
			}
			else
			{
				// Without animation, the previous value is synced at once.
				maMobHpPre[i] = num; // new
				
				Util.GageX(Sliceds_Gage[i], ratio, MAX_GAGE_SIZE);
				
				if(Textes_MobNum[i] != null)
				{
					// For example, 250 of 600 HP with 3 monsters gives a ratio of 0.4167, and
					// ceil(1.25) shows 2.
					int num_idx = (int)Mathf.Ceil(ratio * maMobMaxNum[i]);
					Util.Text(Textes_MobNum[i], num_idx.ToString());
				}
			}
		}
	}
	
	#region HP Action-間¶»
	private void OnUpdate_GageAction_0(float gageRatio)
	{
		Update_Gage(0, gageRatio);
	}
	
	private void OnUpdate_GageAction_1(float gageRatio)
	{
		Update_Gage(1, gageRatio);
	}
	
	private void OnUpdate_GageAction_2(float gageRatio)
	{
		Update_Gage(2, gageRatio);
	}
	
	private void Update_Gage(int i, float ratio)
	{
		Util.GageX(Sliceds_Gage[i], ratio, MAX_GAGE_SIZE);
		
		int mon_num = -1; // reset
		
		if(Textes_MobNum[i] != null)
		{
			mon_num = (int)Mathf.Ceil(ratio*maMobMaxNum[i]);
			
			if(mon_num != maAni_MobNum[i])
			{
				maAni_MobNum[i] = mon_num;
				Util.Text(Textes_MobNum[i], mon_num.ToString());
			}
		}
		
		if(mIsNPC_Quest)
		{
			return;
		}
		
		// During a refill, brightness follows the gauge: a ratio of 0 gives 0.3 gray and a ratio
		// of 1 gives white.
		if(mIsRefillHp)
		{
			float val = 0.3f + 0.7f * ratio;
			Color mob_c = new Color(val, val, val, 1f);
			
			if(Sprites_Mob[i] != null)
				Sprites_Mob[i].color = mob_c;
		}
		else if(ratio <= 1e-6f)
		{
			Sprites_Mob[i].color = new Color(0.3f, 0.3f, 0.3f, 1f);
		}
	}
	#endregion HP Action
	#endregion Mob Event
	
	#region Color
	public void Update_Sprite_Color(bool isForceWhite = false)
	{
		for(int i=0; i<MAX_MONSTER; i++)
		{
			if(Sprites_Mob[i] != null)
			{
				if(isForceWhite)
				{
					Sprites_Mob[i].color = Color.white;
				}
				else if(maMobHpNow[i] <= 0)
				{
					// Defeated slots turn gray, except in NPC quests that are not in cooltime.
					if(mIsNPC_Quest && !mIsCooltime)
						Sprites_Mob[i].color = Color.white;
					else
						Sprites_Mob[i].color = new Color(0.3f, 0.3f, 0.3f, 1f);
				}
				else
					Sprites_Mob[i].color = Color.white;
			}
		}
	}
	#endregion Color
	
	
	#region QuestResult 코드
	/// <summary>
	/// Each finished tween or sprite batch lands here. Reaching zero either ends a cleared quest or
	/// plays the next result step.
	/// </summary>
	private void AllActionEnd()
	{
		mRunningAniCount--;
		if(mRunningAniCount == 0)
		{
			if(mIsClear)
			{
				mIsClear = false;
				OnComplete_GageAction();
			}
			else
				ActionHit();
		}
	}
	
	private void OnComplete_GageAction()
	{
		// Cleared so that sprite effects finishing later cannot call back into AllActionEnd after
		// the chain has ended.
		ActionManager.ActionEndDelegate = null;
		
		Update_Sprite_Color(false);
		
		for(int i=0; i<MAX_MONSTER; i++)
		{
			// Syncing the previous HP to the current HP makes the next animation start from what
			// is on screen.
			maMobHpPre[i] = maMobHpNow[i];
		}
		
		if(Delegate_ActionEnd != null)
			Delegate_ActionEnd(0);
		
		mIsRefillHp = false;
	}
	#endregion QuestResult end
	
	private void Update ()
	{
	}
}
