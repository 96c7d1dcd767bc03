/*
 * Shows three ally buff slots, each an icon button with a name text found by child name in Awake.
 * SetBuffIDs fills every slot from the skill_buff table and keeps each ID. A tap on slot N passes
 * its stored ID to the static DelegateBuffInfo. Awake must run before SetBuffIDs, because
 * SetBuffIDs writes to the components Awake collects.
 */
using System;

using UnityEngine;

public class ReaderAllyBuffs
	: MonoBehaviour 
{
	
	// Delegate.
	public delegate void BuffInfoDelegate(string id);
	/// <summary>
	/// Static, so one subscriber list is shared by every instance; it is invoked only when
	/// assigned.
	/// </summary>
	public static BuffInfoDelegate DelegateBuffInfo;

	private tk2dSprite[] Sprites_Ally_BUff = new tk2dSprite[3];
	private tk2dButton[] Button_Ally_BUff = new tk2dButton[3];
	private tk2dTextMesh[] Texts_Ally_BUff_Name = new tk2dTextMesh[3];
	private string[] mAlly_BUff_ID = new string[3];

	private void Awake()
	{
		for(int i=0; i<3; i++){
			// "d2" pads the index, so slots 0 to 2 use 00_Button_Buff to 02_Button_Buff, while the
			// name texts use 03 to 05.
			Sprites_Ally_BUff[i] = Util.FindComponent<tk2dSprite>(gameObject, i.ToString("d2") + "_Button_Buff");
			Texts_Ally_BUff_Name[i] = Util.FindComponent<tk2dTextMesh>(gameObject, (i+3).ToString("d2") + "_Text_Buff_Name");
			Button_Ally_BUff[i] = Util.FindComponent<tk2dButton>(gameObject, i.ToString("d2") + "_Button_Buff");
		}
	}
	
	// ==============================================================================
	// Feature.
	// ==============================================================================
	
	public void SetBuffIDs(params string[] ids)
	{
		for(int i=0; i<3; i++){
			// ids must hold at least three entries; fewer throws at this index, and any extras are
			// ignored.
			string id = ids[i];
			mAlly_BUff_ID[i] = id;

			string str_file  = TableData.select("skill_buff", id, "filename");
			string str_name  = TableData.select("skill_buff", id, "name");
			
			Sprites_Ally_BUff[i].spriteId = 
				Sprites_Ally_BUff[i].GetSpriteIdByName(str_file);
			// All three button states get the same sprite, so pressing does not change the icon.
			Button_Ally_BUff[i].buttonDownSprite = str_file;
			Button_Ally_BUff[i].buttonUpSprite = str_file;
			Button_Ally_BUff[i].buttonPressedSprite = str_file;
			Texts_Ally_BUff_Name[i].color = Color.blue;
			Util.Text(Texts_Ally_BUff_Name[i], str_name);
		}
	}
	
	// ==============================================================================
	// Button.
	// ==============================================================================
	
	private void PopBuffInfo(int index)
	{
		if(DelegateBuffInfo != null){
			// index is 0 to 2, supplied by the three handlers below.
			DelegateBuffInfo.Invoke(mAlly_BUff_ID[index]);
		}
	}
	
	// Ally buff.
	private void Button_Load_Buff_0(){ PopBuffInfo(0); }
	private void Button_Load_Buff_1(){ PopBuffInfo(1); }
	private void Button_Load_Buff_2(){ PopBuffInfo(2); }
	


	public void Check(bool isCheck)
	{

	}

	private void ButtonUp_Delet_Letter(tk2dButton sender)
	{

	}

	private void ButtonUp_CheckBox(tk2dButton sender)
	{

	}

	private void MovePage(int amount)
	{

	}
	
	private void ButtonUp_L(tk2dButton sender)
	{ MovePage(-1); }
	
	private void ButtonUp_LL(tk2dButton sender)
	{ MovePage(-10); }
	
	private void ButtonUp_R(tk2dButton sender)
	{ MovePage(+1); }
	
	private void ButtonUp_RR(tk2dButton sender)
	{ MovePage(+10); }


}
