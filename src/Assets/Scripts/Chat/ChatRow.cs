/*
 * Renders one chat line and counts its age in minutes. If HeroName contains "/", Commit treats the
 * row as a notice: the second part picks an item table and message, and the first "/"-part of
 * Message is the item ID. Other rows show the name, an optional rank badge and the message. The
 * item button acts only on notice rows and routes to the sub-hero or item delegate by table.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public class ChatRow : MonoBehaviour
{
	public delegate void HeroNameClickDelegate(string name);
	public static HeroNameClickDelegate Delegate_HeroNameClick;

	public delegate void ItemClickDelegate(string itemid);
	public static ItemClickDelegate Delegate_ItemClick;
	public static ItemClickDelegate Delegate_SubHeroClick;
	
	tk2dButton Button_ChatHeroSelect;
	tk2dButton Button_Item;
	
	UILabel		Label_Chat;
	tk2dTextMesh Text_Time;
	
	public int Index;
	public string ID;
	public string HeroName;
	public string Message;
	public int Rank;
	public string ItemTableName = null;
	public string ItemID = null;

	float mOldTime;
	float mTime;
	int mMinute;
	void Awake()
	{
		Button_ChatHeroSelect = Util.FindComponent<tk2dButton>(gameObject, "01_Button_ChatHeroSelect");
		Button_Item = Util.FindComponent<tk2dButton>(gameObject, "02_Button_Item");
		
		Label_Chat = Util.FindComponent<UILabel>(gameObject, "02_Label_Chat");
		Text_Time = Util.FindComponent<tk2dTextMesh>(gameObject, "03_Text_Time");
		
		Button_ChatHeroSelect.ButtonUpEvent += ButtonUp;
		Button_Item.ButtonUpEvent += ButtonUp_Item;
	}
	public float Height()
	{
		float LabelH = Mathf.Abs(Util.LabelH(Label_Chat));
		return LabelH;
	}
	
	static Dictionary<string, int> ck = new Dictionary<string, int>()
	{
		{"구입",0},
		{"강화", 1},
		{"겜블",2},
		{"획득",3},
		{"영웅",4}
	};
	public void Commit()
	{
		StringBuilder str = Util.CleanStrBuilder();
		List<string> strL = Util.Explude(HeroName, "/");
		//파싱 1번
		if (strL.Count > 1)
		{
			// HeroName keeps only the part before the first "/".
			HeroName = strL[0];
			
			//종류
			string type = strL[1];

			string message = string.Empty;
			
			switch(type)
			{
			case "구입":
				ItemTableName = "item";
				// Each message starts with "]" to close the bracket appended after the green tag,
				// so the hero name appears in brackets.
				message = "]购买了稀有装备\n购买的道具 : [-]";
				break;
			case "강화":
				ItemTableName = "item";
				message = "]装备强化成功\n强化装备 : [-]";
				break;
			case "겜블":
				ItemTableName = "item";
				message = "]通过淘金获得稀有物品\n购买的道具 : [-]";
				break;
			case "획득":
				ItemTableName = "item";
				message = "]从怪物身上获得稀有物品\n获得物品 : [-]";
				break;
			case "영웅":
				ItemTableName = "subhero";
				message = "]玩家雇佣了稀有佣兵\n雇用佣兵 : [-]";
				break;
			}
			
			//파싱 2번
			List<string> strL2 = Util.Explude(Message, "/");
			// The first part of Message is the ID looked up in the chosen table for the item's
			// name and grade.
			ItemID = strL2[0];
			string s_name = TableData.select(ItemTableName, ItemID, "name");
			
			string hexColor = Util.GradeHexColor(TableData.select_int(ItemTableName, ItemID, "grade"));
			

			str.Append("[00ff00][");
			str.Append(HeroName);
			str.Append(message);
			str.Append(hexColor);
			str.Append("[");
			str.Append(s_name);
			str.Append("][-]");
		}
		else
		{
			ItemID = null;
			ItemTableName = null;
			str.Append("[ffff00]");
			str.Append(HeroName);
			// Ranks 1 to 100 add a badge: red for 1, yellow for 2, green for 3 and white
			// otherwise.
			if(Rank <= 100 && Rank > 0)
			{
				if (Rank == 1)
				{
					str.Append(" [ff0000]");
				}
				else if (Rank == 2)
				{
					str.Append(" [ffea00]");
				}
				else if (Rank == 3)
				{
					str.Append(" [00d515]");
				}
				else
				{
					str.Append(" [ffffff]");
				}
				str.Append("[总排行 "); str.Append("第"); str.Append(Rank.ToString()); str.Append("][-]");
			}
			str.Append("[-]\n");
			
			str.Append(Message);
		}
		
		Label_Chat.text = str.ToString();
	}
	/// <summary>
	/// Adds frame time to mTime and rounds up to whole minutes, so 61 seconds shows 2. The text is
	/// rewritten only when that count changes.
	/// </summary>
	void Update()
	{
		float now = UnityEngine.Time.time;
		mTime += (now - mOldTime);
		mOldTime = now;

		int minute = (int)Mathf.Ceil(mTime / 60f);
		if (mMinute != minute)
		{
			mMinute = minute;
			Text_Time.text = Util.SB(mMinute.ToString(), "分");
			Text_Time.Commit();
		}
	}
	
	void ButtonUp(tk2dButton sender)
	{
		if (Delegate_HeroNameClick != null)
			Delegate_HeroNameClick(HeroName);
	}
	
	void ButtonUp_Item(tk2dButton sender)
	{
		// Only the notice branch of Commit sets ItemID, so plain chat rows ignore presses.
		if (!string.IsNullOrEmpty(ItemID))
		{
			if(ItemTableName.Equals("subhero"))
			{
				if (Delegate_SubHeroClick != null)
					Delegate_SubHeroClick(ItemID);
			}
			else
			{
				if (Delegate_ItemClick != null)
					Delegate_ItemClick(ItemID);
			}
		}
	}
	
	public float Time
	{
		// Sets the age in seconds and resets the frame baseline, so Update adds only time elapsed
		// from now. A positive value is drawn at once.
		set
		{
			mTime = value;
			mOldTime = UnityEngine.Time.time;
			
			if (mTime > 0f)
			{
				mMinute = (int)Mathf.Ceil(mTime / 60f);
				Text_Time.text = Util.SB(mMinute.ToString(), "分");
				Text_Time.Commit();
			}
		}
	}
}
