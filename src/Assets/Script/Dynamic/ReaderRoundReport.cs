/*
 * Builds one side's battle report in NGUI labels: a coloured summary line and five aligned
 * columns, one row per unit entry. Parse splits the report string, writes colour-tagged text and
 * records Height, which ReaderRound reads to stack the two reports. Awake fixes the labels' size,
 * spacing, colour and font before any Parse.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;


using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Label")]
public class ReaderRoundReport : MonoBehaviour
{
	/// <summary>
	/// Gap added below the summary label when Height is computed.
	/// </summary>
	private static readonly float LABEL_INTERVAL = 8.27f;
	
	private UILabel Label_Summary;
	
	private UILabel Label_Content_Left;
	private UILabel Label_Content_Sum;
	private UILabel Label_Content_Die;
	private UILabel Label_Content_Residue;
	private UILabel Label_Content_Kill;
	
	public GameObject UnderLine;
	
	/// <summary>
	/// Written by Parse: the summary height plus LABEL_INTERVAL plus the left column's height.
	/// </summary>
	public float Height;

	/// <summary>
	/// Reused across Parse calls and emptied at the start of each one.
	/// </summary>
	private StringBuilder mSB_Left = new StringBuilder();
	private StringBuilder mSB_Sum = new StringBuilder();
	private StringBuilder mSB_Die = new StringBuilder();
	private StringBuilder mSB_Residue = new StringBuilder();
	private StringBuilder mSB_Kill = new StringBuilder();
	
	// ==============================================================================
	// Override.
	// ==============================================================================
	
	private void Awake()
	{
		Label_Summary = Util.FindComponent<UILabel>(gameObject, "00_Label_Summary");

		Label_Content_Left = Util.FindComponent<UILabel>(gameObject, "01_Label_Content_Left");
		Label_Content_Sum = Util.FindComponent<UILabel>(gameObject, "02_Label_Content_Right_sum");
		Label_Content_Die = Util.FindComponent<UILabel>(gameObject, "03_Label_Content_Right_die");
		Label_Content_Residue = Util.FindComponent<UILabel>(gameObject, "04_Label_Content_Right_residue");
		Label_Content_Kill = Util.FindComponent<UILabel>(gameObject, "05_Label_Content_Right_kill");
		

		Label_Summary.spacingY = 3;
		
		Label_Content_Left.spacingY = 2;
		Label_Content_Sum.spacingY = 2;
		Label_Content_Die.spacingY = 2;
		Label_Content_Residue.spacingY = 2;
		Label_Content_Kill.spacingY = 2;

		// The four right-hand columns are all 50 by 46; the left column keeps its own size.
		Label_Content_Sum.SetDimensions(50, 46);
		Label_Content_Die.SetDimensions(50, 46);
		Label_Content_Residue.SetDimensions(50, 46);
		Label_Content_Kill.SetDimensions(50, 46);
		
		Label_Summary.color = Color.white;
		
		Label_Content_Left.color = Color.white;
		Label_Content_Sum.color = Color.white;
		Label_Content_Die.color = Color.white;
		Label_Content_Residue.color = Color.white;
		Label_Content_Kill.color = Color.white;
		
		Label_Summary.fontSize = 21;
		
		Label_Content_Left.fontSize = 21;
		Label_Content_Sum.fontSize = 21;
		Label_Content_Die.fontSize = 21;
		Label_Content_Residue.fontSize = 21;
		Label_Content_Kill.fontSize = 21;

	}
	
	// ==============================================================================
	// Feature.
	// ==============================================================================


	/// <summary>
	/// 解析戰報。
	/// </summary>
	public void 
		Parse(string info_str, string hero_name, string attack_or_defence)
	{	
		// Fields after splitting on "#": field 0 is soldiers lost, field 1 is kills, and each
		// later field is one unit entry. At least two fields are needed, or the indexing below
		// throws.
		List<string> 
		list = Util.Explude(info_str, "#");
		
		StringBuilder 
		sb = Util.CleanStrBuilder();
		sb.Append("[116600]");

		// Only this exact side string turns the side name red; any other value is blue.
		if( attack_or_defence.Equals("攻击者") ){
			sb.Append("[ff0000]").Append(attack_or_defence);
		}else{
			sb.Append("[0000ff]").Append(attack_or_defence);
		}
		sb.Append(" :[-]  ");
		sb.Append(hero_name);

		sb.Append("\n   [666644]损失兵 : [ff0000]");
		// A minus sign is added only when the loss parses above zero, so "30" shows "-30" and "0"
		// shows "0".
		if(int.Parse(list[0])>0){
			sb.Append("-");
		}
		sb.Append(list[0]);
		sb.Append("[-]     杀 : [0000dd]");
		sb.Append(list[1]);
		sb.Append("[-]");

		sb.Append("[-]");
		
		Label_Summary.text = sb.ToString();
		
		// Height is assigned fresh here, so the value from a previous Parse is discarded.
		this.Height = Util.LabelH(Label_Summary) + LABEL_INTERVAL;

		//===============================================
		StringBuilder sb_left = mSB_Left;
		StringBuilder sb_sum = mSB_Sum;
		StringBuilder sb_die = mSB_Die;
		StringBuilder sb_residue = mSB_Residue;
		StringBuilder sb_kill = mSB_Kill;


		sb_left.Remove(0, sb_left.Length);
		sb_sum.Remove(0, sb_sum.Length);
		sb_die.Remove(0, sb_die.Length);
		sb_residue.Remove(0, sb_residue.Length);
		sb_kill.Remove(0, sb_kill.Length);

		// Every column starts with one header line, so row i of each column lines up with the same
		// unit.
		sb_left.Append("[000000]\n");
		sb_sum.Append("[000000]数量\n");
		sb_die.Append("[000000]死亡\n");
		sb_residue.Append("[000000]剩余\n");
		sb_kill.Append("[000000]击杀\n");
		

		//=== < Report Content > ========================

		for(int i=2;i<list.Count;++i)
		{
			// Each entry needs five "/" fields: name, then sum, residue, die and kill. For example
			// "A/100/70/30/5" adds a row showing 100, -30, 70 and 5.
			List<string> str_soldier = Util.Explude(list[i],"/");

			sb_left.Append( "[[0000ff]" ).Append( str_soldier[0] ).Append( "[-]]:\n" );
			sb_sum.Append( str_soldier[1] ); // + 数量

			sb_die.Append( "[FF0000]-" ).Append( str_soldier[3] ).Append( "[-]" );

			// A residue of "0" is red; any other value is blue.
			if( str_soldier[2].Equals("0") ){
				sb_residue.Append("[ff0000]");
			}else{
				sb_residue.Append("[0000ff]");
			}
			sb_residue.Append( str_soldier[2] ).Append( "[-]" );
			
			sb_kill.Append( "[0000dd]" ).Append( str_soldier[4] ) .Append( "[-] " );
			
			// Each column gets exactly one line break per entry, which keeps the rows aligned.
			sb_sum.Append("\n");
			sb_die.Append("\n");
			sb_residue.Append("\n");
			sb_kill.Append("\n");
		}

		sb_left.Append("[-]\n");
		sb_sum.Append("[-]\n");
		sb_die.Append("[-]\n");
		sb_residue.Append("[-]\n");
		sb_kill.Append("[-]\n");
		
		Label_Content_Left.text = sb_left.ToString();
		
		Label_Content_Sum.text = sb_sum.ToString();
		Label_Content_Die.text = sb_die.ToString();
		Label_Content_Residue.text = sb_residue.ToString();
		Label_Content_Kill.text = sb_kill.ToString();
		
		// Only the left column's height is added to Height.
		Height += Util.LabelH(Label_Content_Left);
		
	}

}
