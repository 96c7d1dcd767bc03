/*
 * Fills one info popup with either a monster's sheet or a sub hero's sheet, all read from
 * TableData. Callers pick the sheet by assigning MonsterID or SubHeroID. Each setter stores the id
 * in a static and sets sState, and willAppear branches on sState, so the setter must run before
 * the popup appears. The choice then persists across openings until another setter runs. Both
 * sheets fill the title, portrait texture, name, level, explanation and description labels, then a
 * stat list that leaves out zero values. One StringBuilder holds the explanation text and then the
 * stat list, so each use copies it out before the next use clears it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Label")]
public class PopNPCInfo : PopManager
{
	public delegate void PageMonsterInfo_ConfirmDelegate();

	private GameObject img_Illustration_Portrate;

	private tk2dTextMesh Text_WindowTitle;
	private tk2dTextMesh Text_Name;
	private tk2dTextMesh Text_Level;
	private tk2dTextMesh Text_Honor;

	private UILabel Label_Explain;
	private UILabel Label_Desc;

	private tk2dTextMesh Text_Ability_List;

	private tk2dSprite Sprte_Button;
	public tk2dButton Button_Confirm;
	public tk2dTextMesh Text_Confirm;

	//Parma
	private StringBuilder mTextBuffer = new StringBuilder();
	public static PageMonsterInfo_ConfirmDelegate MonsterInfo_Delegate;


	/// <summary>
	/// Tag written by the last id setter; willAppear compares it and never resets it, so the same
	/// sheet is built again on the next opening unless a setter runs in between.
	/// </summary>
	private static string sState = string.Empty;

	private static string sSubHeroID = null;
	/// <summary>
	/// Current experience shown on the sub hero sheet; 0 hides that line, and disappear sets it
	/// back to 0, so callers must set it together with SubHeroID each time the popup opens.
	/// </summary>
	private static long	sSubHeroExp = 0;
	
	private static string sMonsterID = null;
	private static string sArmyID    = null;
	
	
	//Properity
	public static string MonsterID
	{
		set { sMonsterID = value; sState="set_monster"; }
	}
	
	public static string SubHeroID
	{
		set { sSubHeroID = value; sState="set_subhero"; }
	}
	/// <summary>
	/// Stores only the value and leaves sState alone, so it does not choose which sheet is shown.
	/// </summary>
	public static long SubHeroExp
	{
		set { sSubHeroExp = value;}
	}
	
	public static string ArmyID
	{
		set { sArmyID = value; sState="set_army"; }
	}
	
	/// <summary>
	/// Looks up child components by object name; the confirm button's sprite and its button
	/// component both come from the same object, "98_Button_ConFirm".
	/// </summary>
	private void Awake()
	{
		Sprte_Button = this.FindComponent<tk2dSprite>("98_Button_ConFirm");
		Button_Confirm = this.FindComponent<tk2dButton>("98_Button_ConFirm");
		Text_Confirm = this.FindComponent<tk2dTextMesh>("Text_Title");

		img_Illustration_Portrate = this.FindComponent<GameObject>("02_Img_Illustration_Portrate");

		Text_WindowTitle = this.FindComponent<tk2dTextMesh>("01_Text_WindowTitle");
		Text_Name        = this.FindComponent<tk2dTextMesh>("03_Text_Name_Monster");
		Text_Level       = this.FindComponent<tk2dTextMesh>("06_Text_Level");
		Text_Honor       = this.FindComponent<tk2dTextMesh>("07_Text_Honor");

		Label_Explain	 = this.FindComponent<UILabel>("04_Label_Explain");
		Label_Desc		 = this.FindComponent<UILabel>("05_Label_Desc");

		Text_Ability_List= this.FindComponent<tk2dTextMesh>("00_Text_Ability_List");
	}
	

	/// <summary>
	/// Green and blue only swap the confirm button's sprite, looked up by name in its sprite
	/// collection.
	/// </summary>
	public void GreenButton()
	{
		Sprte_Button.spriteId = Sprte_Button.GetSpriteIdByName("01_Inven_perfrom04");
	}
	
	public void BlueButton()
	{
		Sprte_Button.spriteId = Sprte_Button.GetSpriteIdByName("01_Inven_perfrom02");
	}
	
	/// <summary>
	/// Default confirm action, wired up in disappear: plays the touch sound and hides the popup.
	/// </summary>
	private void MoveToQuest()
	{
		SoundManager.Play("button_Touch",0f);
		
		gm.HidePopUp(true, null);
	}
	
	/// <summary>
	/// Dispatches on sState; any other value leaves every label as the previous showing left it.
	/// </summary>
	public override void willAppear ()
	{
		if(sState.Equals("set_monster"))
		{
			SetMonserter();
		}
		else if(sState.Equals("set_subhero"))
		{
			SetSubSubHero();
		}
		
		InitScroller();
	}

	private void InitScroller()
	{
	}
	
	public override void appear ()
	{
	}
	
	public override void willDisappear ()
	{
	}
	
	/// <summary>
	/// Restores the confirm button for the next showing: clears the experience, makes the button
	/// send "MoveToQuest" to this object, resets its label and sets the blue sprite, so any custom
	/// wiring made while the popup was shown is dropped.
	/// </summary>
	public override void disappear ()
	{
		SubHeroExp = 0;
		Button_Confirm.targetObject = gameObject;
		Button_Confirm.messageName = "MoveToQuest";
		Util.Text(Text_Confirm ,"确认");		
		BlueButton();
	}
		
	public override void updatePage ()
	{
	}
	
	////////////////////////////////////////////////SubHero Process

	
	
	private void SetSubSubHero()
	{
		string name = TableData.select("subhero", sSubHeroID, "name");
		// A missing row (null name) stops here and leaves every label as the previous showing left
		// it.
		if(name == null) return;
	
		//Title_First
		Util.Text(Text_WindowTitle, "英雄信息");
		
		//Banner
		string texturePath = "03_SubHero_Portrait/"+ TableData.select("subhero", sSubHeroID, "filename") + "_info";
		EventManager.Change_Texture(img_Illustration_Portrate, texturePath);

		//Grade
		int grade = TableData.select_int("subhero", sSubHeroID, "grade");
		// The "level" column feeds both the level label and the key into the level_sub table for
		// the experience needed.
		string honor = TableData.select("subhero", sSubHeroID, "level");
		// Grade picks the colour of the name and honor texts, and also the row in the grade table
		// whose "grade" text is shown in parentheses.
		Color gradeColor = (Color)EventManager.Color_Grade(grade);
		string hex = Util.HexColor(gradeColor);


		Text_Name.text = name;
		Text_Name.color = gradeColor;
		// tk2dTextMesh shows changes only after Commit, so text and colour are assigned directly
		// and then committed once.
		Text_Name.Commit();

		Text_Honor.text = Util.StringBuild ("(", TableData.select("grade", grade, "grade") ,")");
		Text_Honor.color = gradeColor;
		Text_Honor.Commit();

		
		Util.Text(Text_Level, Util.StringBuild("等级 : ", honor));
		
		mTextBuffer.Remove(0, mTextBuffer.Length);
		mTextBuffer.Append("雇佣费用 : ");
		// NGUI colour markup shows the price between [FFFF00] and [-] in yellow; "#,##0" groups
		// digits, so 1234567 becomes "1,234,567".
		mTextBuffer.Append("[FFFF00]");
		mTextBuffer.Append(TableData.select_long("subhero", sSubHeroID, "price").ToString("#,##0"));
		mTextBuffer.Append("[-] 金币\n\n");
		
		// The current experience line appears only when a nonzero value was set.
		if(0 != sSubHeroExp)
		{
			mTextBuffer.Append("当前经验值 : ");
			mTextBuffer.Append(sSubHeroExp.ToString());
			mTextBuffer.Append("\n");
		}
		
		mTextBuffer.Append("所需经验值 : ");
		mTextBuffer.Append(TableData.select_long("level_sub", honor, "needExp").ToString());
		mTextBuffer.Append("\n\n");

		
		mTextBuffer.Append("属性 : ");
		mTextBuffer.Append(TableData.select("subhero", sSubHeroID, "type"));
		mTextBuffer.Append("\n");
		
		mTextBuffer.Append("职业 : ");
		mTextBuffer.Append(TableData.select("subhero", sSubHeroID, "job"));
		mTextBuffer.Append("\n");
		
		mTextBuffer.Append("种族 : ");
		mTextBuffer.Append(TableData.select("subhero", sSubHeroID, "race"));
		mTextBuffer.Append("\n");
		
		// Copied out here because Parse_SubHero_Info clears the same buffer.
		Label_Explain.text = mTextBuffer.ToString();
		Label_Desc.text    = TableData.select("subhero", sSubHeroID, "talk");

		Util.Text(Text_Ability_List, Parse_SubHero_Info());
	}
	
	
	
	/// <summary>
	/// Walks 28 fixed stat columns in display order; each case pairs a label with its column in the
	/// subhero row.
	/// </summary>
	private string Parse_SubHero_Info()
	{
		mTextBuffer.Remove(0, mTextBuffer.Length);

		int length = 28;
		int offset = 0;
		for(int i=0; i<length; i++)
		{
			string _stat = null;
			string str = null;
			switch(i)
			{
			case 0:
				str = "攻击力 : ";
				_stat = TableData.select("subhero", sSubHeroID, "attack");
				break;
			case 1:
				str = "防御力 : ";
				_stat = TableData.select("subhero", sSubHeroID, "defence");
				break;
			case 2:
				str = "体力 : ";
				_stat = TableData.select("subhero", sSubHeroID, "hp");
				break;
			case 3:
				str = "体魄 : ";
				_stat = TableData.select("subhero", sSubHeroID, "health");
				break;
			case 4:
				str = "力量 : ";
				_stat = TableData.select("subhero", sSubHeroID, "strength");
				break;
			case 5:
				str = "智力 : ";
				_stat = TableData.select("subhero", sSubHeroID, "intellect");
				break;
			case 6:
				str = "统率 : ";
				_stat = TableData.select("subhero", sSubHeroID, "command");
				break;
			case 7:
				str = "魅力 : ";
				_stat = TableData.select("subhero", sSubHeroID, "charm");
				break;
			case 8:
				str = "冰属性伤害 : ";
				_stat = TableData.select("subhero", sSubHeroID, "ice_attack");
				break;
			case 9:
				str = "冰属性抗性 : ";
				_stat = TableData.select("subhero", sSubHeroID, "ice_defence");
				break;
			case 10:
				str = "火属性伤害 : ";
				_stat = TableData.select("subhero", sSubHeroID, "fire_attack");
				break;
			case 11:
				str = "火属性抗性 : ";
				_stat = TableData.select("subhero", sSubHeroID, "fire_defence");
				break;
			case 12:
				str = "毒属性伤害 : ";
				_stat = TableData.select("subhero", sSubHeroID, "poison_attack");
				break;
			case 13:
				str = "毒属性抗性 : ";
				_stat = TableData.select("subhero", sSubHeroID, "poison_defence");
				break;
			case 14:
				str = "光属性伤害 : ";
				_stat = TableData.select("subhero", sSubHeroID, "light_attack");
				break;
			case 15:
				str = "光属性抗性 : ";
				_stat = TableData.select("subhero", sSubHeroID, "light_defence");
				break;
			case 16:
				str = "暗属性伤害 : ";
				_stat = TableData.select("subhero", sSubHeroID, "dark_attack");
				break;
			case 17:
				str = "暗属性抗性 : ";
				_stat = TableData.select("subhero", sSubHeroID, "dark_defence");
				break;
			case 18:
				str = "额外亡灵伤害 : ";
				_stat = TableData.select("subhero", sSubHeroID, "undead_attack");
				break;
			case 19:
				str = "治愈能力 : ";
				_stat = TableData.select("subhero", sSubHeroID, "heal");
				break;
			case 20:
				str = "治疗发生 : ";
				_stat = TableData.select("subhero", sSubHeroID, "heal_chance");
				break;
			case 21:
				str = "急速 : ";
				_stat = TableData.select("subhero", sSubHeroID, "haste_per");
				break;
			case 22:
				str = "沉睡 : ";
				_stat = TableData.select("subhero", sSubHeroID, "sleep_per");
				break;
			case 23:
				str = "冻结 : ";
				_stat = TableData.select("subhero", sSubHeroID, "freeze_per");
				break;
			case 24:
				str = "恐惧 : ";
				_stat = TableData.select("subhero", sSubHeroID, "fear_per");
				break;
			case 25:
				str = "诅咒 : ";
				_stat = TableData.select("subhero", sSubHeroID, "curse_per");
				break;
			case 26:
				str = "全体攻击 : ";
				_stat = TableData.select("subhero", sSubHeroID, "splash_chance");
				break;
			case 27:
				str = "状态异常抗性 : ";
				_stat = TableData.select("subhero", sSubHeroID, "resist_per");
				break;
			}
			// A value of 0 drops the row; int.Parse throws on anything that is not an integer, so
			// every listed column must hold one.
			if(0== int.Parse(_stat) )
			{
				continue;
			}
			// offset counts rows already written, so newlines go only between rows: attack 10,
			// defence 0, hp 50 give two lines, attack then hp.
			if(offset>0)
			{
				mTextBuffer.Append("\n");
			}
			mTextBuffer.Append(Util.StringBuild(str, _stat));
			offset++;
			
		}
		return mTextBuffer.ToString();
	}

	private void SetMonserter()
	{
		string name = TableData.select("monster", sMonsterID, "name");
		if(name == null) return;
		
		//Title_First
		Util.Text(Text_WindowTitle, "怪物信息");
		
		// Monsters have no grade text, so the honor label is emptied rather than keeping a sub
		// hero's value.
		Util.Text(Text_Honor, string.Empty);
		
		//Banner
		string texturePath = Util.StringBuild("02_Monster_Portratit/",TableData.select("monster", sMonsterID, "filename") ,"_info");
		EventManager.Change_Texture(img_Illustration_Portrate, texturePath);
		
		Util.Text(Text_Name, name);
		Util.Text(Text_Level, Util.StringBuild("等级 : ",TableData.select("monster", sMonsterID, "level")));
		
		mTextBuffer.Remove(0, mTextBuffer.Length);
		// Reuses the shared buffer for kind, type and hunting rewards; the gold reward is grouped
		// with "#,##0" like the sub hero price.
		mTextBuffer.Append("种族 : " + TableData.select("monster", sMonsterID, "kind"));
		mTextBuffer.Append("\n种类 : " + TableData.select("monster", sMonsterID, "type"));
		mTextBuffer.Append("\n\n狩猎经验值 : " + TableData.select("monster", sMonsterID, "award_exp"));
		mTextBuffer.Append("\n狩猎 金币 : " + TableData.select_int("monster", sMonsterID, "award_gold").ToString("#,##0"));
		
		// Copied out here because Parse_Monster_Info clears the same buffer.
		Label_Explain.text = mTextBuffer.ToString();
		Label_Desc.text    = TableData.select("monster", sMonsterID, "desc0");

		Util.Text(Text_Ability_List, Parse_Monster_Info());
	}
	
	
	/// <summary>
	/// Same row building as Parse_SubHero_Info over 21 monster columns, which leave out the sub
	/// hero's health, strength, intellect, command, charm, undead and splash columns.
	/// </summary>
	private string Parse_Monster_Info()
	{
		mTextBuffer.Remove(0, mTextBuffer.Length);

		int length = 21;
		int offset = 0;
		for(int i=0; i<length; i++)
		{
			string _stat = null;
			string str = null;
			switch(i)
			{
			case 0:
				str = "攻击力 : ";
				_stat = TableData.select("monster", sMonsterID, "attack");
				break;
			case 1:
				str = "防御力 : ";
				_stat = TableData.select("monster", sMonsterID, "defence");
				break;
			case 2:
				str = "体力 : ";
				_stat = TableData.select("monster", sMonsterID, "hp");
				break;
			case 3:
				str = "冰属性伤害 : ";
				_stat = TableData.select("monster", sMonsterID, "ice_attack");
				break;
			case 4:
				str = "冰属性抗性 : ";
				_stat = TableData.select("monster", sMonsterID, "ice_defence");
				break;
			case 5:
				str = "火属性伤害 : ";
				_stat = TableData.select("monster", sMonsterID, "fire_attack");
				break;
			case 6:
				str = "火属性抗性 : ";
				_stat = TableData.select("monster", sMonsterID, "fire_defence");
				break;
			case 7:
				str = "毒属性伤害 : ";
				_stat = TableData.select("monster", sMonsterID, "poison_attack");
				break;
			case 8:
				str = "毒属性抗性 : ";
				_stat = TableData.select("monster", sMonsterID, "poison_defence");
				break;
			case 9:
				str = "光属性伤害 : ";
				_stat = TableData.select("monster", sMonsterID, "light_attack");
				break;
			case 10:
				str = "光属性抗性 : ";
				_stat = TableData.select("monster", sMonsterID, "light_defence");
				break;
			case 11:
				str = "暗属性伤害 : ";
				_stat = TableData.select("monster", sMonsterID, "dark_attack");
				break;
			case 12:
				str = "暗属性抗性 : ";
				_stat = TableData.select("monster", sMonsterID, "dark_defence");
				break;
			case 13:
				str = "治愈能力 : ";
				_stat = TableData.select("monster", sMonsterID, "heal");
				break;
			case 14:
				str = "治疗发生 : ";
				_stat = TableData.select("monster", sMonsterID, "heal_chance");
				break;
			case 15:
				str = "急速 : ";
				_stat = TableData.select("monster", sMonsterID, "haste_per");
				break;
			case 16:
				str = "沉睡 : ";
				_stat = TableData.select("monster", sMonsterID, "sleep_per");
				break;
			case 17:
				str = "冻结 : ";
				_stat = TableData.select("monster", sMonsterID, "freeze_per");
				break;
			case 18:
				str = "恐惧 : ";
				_stat = TableData.select("monster", sMonsterID, "fear_per");
				break;
			case 19:
				str = "诅咒 : ";
				_stat = TableData.select("monster", sMonsterID, "curse_per");
				break;
			case 20:
				str = "状态异常抗性 : ";
				_stat = TableData.select("monster", sMonsterID, "resist_per");
				break;
			}
			
			if(0== int.Parse(_stat) )
			{
				continue;
			}
			
			if(offset>0)
			{
				mTextBuffer.Append("\n");
			}
			mTextBuffer.Append(Util.StringBuild(str, _stat));
			offset++;
			
		}

		return mTextBuffer.ToString();
	}



}
