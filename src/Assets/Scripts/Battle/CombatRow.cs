/*
 * Drives one row of a troop-movement list. Outside code fills the public string fields. Commit
 * turns them into two colored location labels, an arrow, an optional back button and a relation
 * flag. Duration starts a countdown that Update redraws whenever the timer reports a tick. Button
 * presses and the countdown's arrival go out through static delegates with the row's Index. Awake
 * must run before Duration or Commit, because it looks up every child widget they write to.
 */
using UnityEngine;
using System;
using System.Text;

public class CombatRow : MonoBehaviour
{
	/// <summary>
	/// These are static and shared by all rows. Each receives the Index of the row that raised it,
	/// and a null delegate means the event is ignored.
	/// </summary>
	public static IntValue_Delegate Delegate_Back;
	public static IntValue_Delegate Delegate_Arrive;
	public static IntValue_Delegate Delegate_Left;
	public static IntValue_Delegate Delegate_Right;
	
	private UILabel Label_Left;
	private UILabel Label_Right;
	private tk2dSprite Sprite_Arrow;
	private tk2dTextMesh Text_Duration;
	private tk2dTextMesh Text_Back;
	private tk2dSprite Sprite_Back;
	private tk2dSprite Sprite_Flag;
	
	private tk2dButton Button_Back;
	private tk2dButton Button_Left;
	private tk2dButton Button_Right;
	
	public int Index = 0;
	/// <summary>
	/// Only the value "1" selects the own-side layout. Type, Start_Cell and Target_Cell must hold
	/// integers, because int.Parse reads them.
	/// </summary>
	public string FriendOrFoe;
	public string	Type;
	public string	Troops_Num;
	public string	Start_CityName;
	public string	Start_Continent;
	public string	Start_Area;
	public string	Start_Cell;
	public string	Target_CityName;
	public string	Target_Continent;
	public string	Target_Area;
	public string	Target_Cell;
	public string	TroopsNumber;
	public string	TroopsID;
	public string TargetHeroName;
	public string StartHeroName;
	
	bool mFlipX = false;
	
	/// <summary>
	/// Commit sets this from Type and FriendOrFoe. It stays null until Commit runs.
	/// </summary>
	public string State = null;
	Alarm mTimer = new Alarm();
	void Awake()
	{
		Label_Left = Util.FindComponent<UILabel>(this.gameObject, "02_Label_Left");
		Label_Right = Util.FindComponent<UILabel>(this.gameObject, "03_Label_Right");
		Button_Back = Util.FindComponent<tk2dButton>(this.gameObject, "04_Button_Back");
		Button_Left = Util.FindComponent<tk2dButton>(this.gameObject, "02_Button_Left");
		Button_Right = Util.FindComponent<tk2dButton>(this.gameObject, "03_Button_Right");
		Sprite_Back = Util.FindComponent<tk2dSprite>(this.gameObject, "04_Button_Back");
		Sprite_Arrow = Util.FindComponent<tk2dSprite>(this.gameObject, "06_Sprite_Arrow");
		Sprite_Flag = Util.FindComponent<tk2dSprite>(this.gameObject, "08_Sprite_Flag");
		Text_Back = Util.FindComponent<tk2dTextMesh>(this.gameObject, "Text_Back");
		Text_Duration = Util.FindComponent<tk2dTextMesh>(this.gameObject, "07_Text_Duration");
		
		Button_Back.ButtonUpEvent += Back_ButtonUp;
		Button_Left.ButtonUpEvent += LeftInfo_ButtonUp;
		Button_Right.ButtonUpEvent += RightInfo_ButtonUp;
	}
	public float Duration
	{
		get { return mTimer.time; }
		// Setting this restarts the countdown and activates the duration text. A positive value
		// shows the time in parentheses; zero or less clears the text.
		set
		{
			mTimer.time = value;
			this
			.Text_Duration.gameObject.SetActiveRecursively(true);
			if (value > 0f) Text_Duration.text = Util.SB("(", Util.Time_hms(mTimer.setp, false, false, true), ")");
			else Text_Duration.text = string.Empty;
			Text_Duration.Commit();
		}
	}
	void Update()
	{
		// At zero the arrival delegate fires with this row's Index; otherwise the remaining time
		// is redrawn.
		if (mTimer.update())
		{
			if (mTimer.time == 0f)
			{
				if (Delegate_Arrive != null)
					Delegate_Arrive(Index);
			}
			else
			{
				Text_Duration.text = Util.SB("(", Util.Time_hms(mTimer.setp, false, false, true), ")");
				Text_Duration.Commit();
			}
		}
	}
	/// <summary>
	/// Returns true for Type 1 to 5 (any value below 6) and false from 6 upward.
	/// </summary>
	public bool IsMustResetMail()
	{
		if (int.Parse(Type) < 6)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Returns 1 for own rows and for types 3 and 11 on other rows, and 2 otherwise. For example,
	/// FriendOrFoe "0" with Type "7" gives 2.
	/// </summary>
	public int Ally_Or_Enemy()
	{
		if (FriendOrFoe.Equals("1"))
		{
			return 1;
		}
		else
		{
			int type = int.Parse(Type);
			if(type == 3 || type == 11)
			{
				return 1;
			}
			return 2;
			
		}
	}
	void Back_ButtonUp(tk2dButton sender)
	{
		if (Delegate_Back != null)
			Delegate_Back(Index);
	}
	void LeftInfo_ButtonUp(tk2dButton sender)
	{
		if (Delegate_Left != null)
			Delegate_Left(Index);
	}
	void RightInfo_ButtonUp(tk2dButton sender)
	{
		if (Delegate_Right != null)
			Delegate_Right(Index);
	}
	/// <summary>
	/// Also moves the arrow: y -4 when the back button shows and y 11 when it is hidden.
	/// </summary>
	void EnableBackButton(bool isEnable)
	{
		if (isEnable)
		{
			Button_Back.gameObject.SetActiveRecursively(true);
			Sprite_Arrow.transform.localPosition = new Vector3(130f, -4f, -15f);
		}
		else
		{
			Button_Back.gameObject.SetActiveRecursively(false);
			Sprite_Arrow.transform.localPosition = new Vector3(130f, 11f, -15f);
		}
	}
	void ArrowFlipX(bool isFlip)
	{
		if (mFlipX != isFlip)
		{
			mFlipX = isFlip;
			Sprite_Arrow.FlipX = mFlipX;
		}
	}
	/// <summary>
	/// Own rows put the start location on Label_Left and pass Type so a troop-type line is added.
	/// Other rows swap the labels and pass no type. The arrow is green for types 3 and 11 and white
	/// otherwise.
	/// </summary>
	public void Commit()
	{
		UILabel left_label = null;
		UILabel right_label = null;
		
		string type = null;
		string duration_text = null;
		Color color = Color.white;

		if (FriendOrFoe == "1")
		{
			right_label = Label_Right;
			left_label = Label_Left;
			type = Type;
			int type_int = int.Parse(Type);
			// Types 1 to 5 share one back-button text, scale and sprite. Only type 3 turns the
			// arrow green.
			if (type_int >= 1 && type_int <= 5)
			{
				EnableBackButton(true);
				ArrowFlipX(false);
				Text_Back.text = "撤军";
				Text_Back.scale = new Vector3(0.8f, 0.8f, 1f);
				Text_Back.Commit();
				Sprite_Back.spriteId = Sprite_Back.GetSpriteIdByName("93_mail_perfrom11");
				State = "行军中";
				if (type_int == 3) color = Color.green;
			}
			else if(type_int == 11)
			{
				
				// Uses the same back-button look as types 1 to 5, and also sets duration_text so
				// the countdown text is replaced below.
				State = "支援中";
				EnableBackButton(true);
				ArrowFlipX(false);
				Text_Back.text = "撤军";
				Text_Back.scale = new Vector3(0.8f, 0.8f, 1f);
				Text_Back.Commit();
				Sprite_Back.spriteId = Sprite_Back.GetSpriteIdByName("93_mail_perfrom11");
				duration_text = "支援中";
				color = Color.green;
			}
			else if (type_int >= 6 && type_int <= 10)
			{
				EnableBackButton(true);
				ArrowFlipX(true);
				Text_Back.text = "鸣金收兵";
				Text_Back.scale = new Vector3(0.6f, 0.65f, 1f);
				Text_Back.Commit();
				Sprite_Back.spriteId = Sprite_Back.GetSpriteIdByName("93_mail_perfrom");
				State = "撤退中";
			}
			else
			{
				EnableBackButton(false);
				ArrowFlipX(true);
				State = "???";
			}
		}
		else
		{
			// Within this branch the arrow is always flipped, and only type 11 shows the back
			// button.
			left_label = Label_Right;
			right_label = Label_Left;
			ArrowFlipX(true);
			int type_int = int.Parse(Type);
			
			if(type_int == 11)
			{
				State = "支援已到";
				EnableBackButton(true);
				duration_text = "支援中";
				color = Color.green;
			}
			else
			{
				State = "other troops";
				EnableBackButton(false);
			}
		}
		// This runs after the branches, so it overrides the countdown text until the next Duration
		// set or Update refresh.
		if(!string.IsNullOrEmpty(duration_text)) 
		{
			Text_Duration.text = duration_text;
			Text_Duration.Commit();
		}
		
		Sprite_Arrow.color = color;
		
		// Empty names get a placeholder. The fields must not be null, because Length is read.
		if(Start_CityName.Length == 0)
		{
			Start_CityName = "无名城池";
		}
		if(Target_CityName.Length == 0)
		{
			Target_CityName = "无名城池";
		}
		
		left_label.text = Parse(type, StartHeroName, Start_CityName, Start_Continent, Start_Area, Start_Cell);
		right_label.text = Parse(null, TargetHeroName, Target_CityName, Target_Continent, Target_Area, Target_Cell);

		// Own rows show a flag for the target hero's relation; other rows hide it.
		if(FriendOrFoe == "1")
		{
			Set_Flag(TargetHeroName);
		}
		else
		{
			Sprite_Flag.gameObject.SetActiveRecursively(false);
		}
	}
	
	public string TroopsType()
	{
		string type_string = null;
		return TroopsType(Type,out type_string);
	}
	
	/// <summary>
	/// Maps a type number to a label and a [rrggbb] color tag. A null type, or a number outside 1
	/// to 11, gives a null label and an empty color. A non-numeric string throws.
	/// </summary>
	string TroopsType(string type, out string color_rgb)
	{
		string retValue = null;
		color_rgb = string.Empty;
		if( type != null )
		{
			switch(int.Parse(type))
			{
			case 1 : retValue = "攻击部队";color_rgb = "[ff0000]";break;
			case 2 : retValue = "占领部队";color_rgb = "[ff0000]";break;
			case 3 : retValue = "支援部队";color_rgb = "[0055ff]";break;
			case 4 : retValue = "侦查部队";color_rgb = "[550099]";break;
			case 5 : retValue = "讨伐部队";color_rgb = "[ffff00]";break;
			case 6 : retValue = "攻击部队";color_rgb = "[ff0000]";break;
			case 7 : retValue = "侦查部队";color_rgb = "[aa0000]";break;
			case 8 : retValue = "支援部队";color_rgb = "[0055ff]";break;
			case 9 : retValue = "占领部队";color_rgb = "[ff0000]";break;
			case 10 : retValue = "讨伐部队";color_rgb = "[ffff00]";break;
			case 11 : retValue = "支援中";color_rgb = "[00ff00]";break;
			}
		}
		return retValue;
	}
	
	/// <summary>
	/// Checks the player's own name first, then ally, enemy and block, so the first match wins.
	/// Unmatched names get the same red tag as enemies.
	/// </summary>
	static public string HeroNameTextColor(string heroname)
	{
		string herov = HeroData.select("name");
		
		if (heroname == herov)
			return "[0000ff]";
		else if (HeroData.IsRelation("ally", heroname))
			return "[0000ff]";
		else if (HeroData.IsRelation("enemy", heroname))
			return "[ff0000]";
		else if (HeroData.IsRelation("block", heroname))
			return "[ff00ee]";

		return "[ff0000]";
	}
	/// <summary>
	/// Follows HeroNameTextColor's order but picks an alliance mark sprite. It hides the flag when
	/// nothing matches.
	/// </summary>
	void Set_Flag(string heroname)
	{
		string herov = HeroData.select("name");
		
		Sprite_Flag.gameObject.SetActiveRecursively(true);
		if (heroname == herov)
		{
			Sprite_Flag.spriteId = Sprite_Flag.GetSpriteIdByName("05_Map_Alliancemark_gold");
		}
		else if (HeroData.IsRelation("ally", heroname))
		{
			Sprite_Flag.spriteId = Sprite_Flag.GetSpriteIdByName("05_Map_Alliancemark_blue");
		}
		else if (HeroData.IsRelation("enemy", heroname))
		{
			Sprite_Flag.spriteId = Sprite_Flag.GetSpriteIdByName("05_Map_Alliancemark_red");
		}
		else if (HeroData.IsRelation("block", heroname))
		{
			Sprite_Flag.spriteId = Sprite_Flag.GetSpriteIdByName("05_Map_Alliancemark_violet");
		}
		else
		{
			Sprite_Flag.gameObject.SetActiveRecursively(false);
		}
	}
	/// <summary>
	/// Builds the label as: name line, city in parentheses, optional troop-type line, then
	/// (continent,area,col:row). The name color tag opens even when the name is left out, so the
	/// city takes that color until [-].
	/// </summary>
	string Parse(string type, string heroName, string cityName, string continent, string area, string cell)
	{
		string herov = HeroData.select("name");
		
		StringBuilder str = Util.CleanStrBuilder();
		
		str.Append(HeroNameTextColor(heroName));
		
		// Skipped for an empty name and for the player's own name.
		if (!string.IsNullOrEmpty(heroName) && heroName != herov)
		{
			str.Append(heroName);
			str.Append("\n");
		}
		
		str.Append("(");
		str.Append(cityName);
		str.Append(")\n");
		
		str.Append("[-]");

		string type_color = null;
		string type_string = TroopsType(type,out type_color);

		if(!string.IsNullOrEmpty(type_string))
		{
			str.Append(type_color);
			str.Append(type_string);
			str.Append("[-]\n");
		}
		str.Append("(");
		str.Append(continent);
		str.Append(",");
		str.Append(area);
		str.Append(",");
		
		// Cells are counted row by row on a grid four wide, starting at 1. Cell 6 gives col 2, row
		// 2; cell 4 gives col 4, row 1.
		int cell_int = int.Parse(cell);
		
		int col = (cell_int - 1) % 4 + 1;
		int row = (cell_int - 1) / 4 + 1;
		
		str.Append(col.ToString());
		str.Append(":");
		str.Append(row.ToString());
		str.Append(")");
		
		return str.ToString();
	}
}
