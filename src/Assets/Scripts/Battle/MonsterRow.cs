/*
 * Shows one monster entry whose attack button is swapped for a countdown while Duration runs. The
 * button comes back when the timer reaches zero. Presses are reported by Index through a static
 * delegate.
 */
using UnityEngine;

public class MonsterRow : MonoBehaviour
{
	public delegate void MonsterClickDelegate(int index);
	public static MonsterClickDelegate Delegate_MonsterClick;

	public tk2dTextMesh Text_SupressName;
	public tk2dTextMesh Text_Duration;
	
	tk2dButton Button_Attack;
	tk2dSprite Sprite_Monster;
	
	public int Index;
	string mID;
	
	Alarm mTimer = new Alarm();

	void Awake()
	{
		Text_SupressName = Util.FindComponent<tk2dTextMesh>(gameObject, "06_Text_SupressName");
		Text_Duration = Util.FindComponent<tk2dTextMesh>(gameObject, "04_Text_Duration");
		
		Button_Attack = Util.FindComponent<tk2dButton>(gameObject, "03_Button_Attack");
		Sprite_Monster = Util.FindComponent<tk2dSprite>(gameObject, "02_Sprite_Monster");
	
		Button_Attack.ButtonUpEvent += ButtonUp;
	}
	
	void Update()
	{
		if (mTimer.update())
		{
			// Reaches the same end state as setting Duration to zero: the attack button returns
			// and the countdown is hidden.
			if(mTimer.time == 0f)
			{
				Button_Attack.gameObject.SetActiveRecursively(true);
				Text_Duration.gameObject.SetActiveRecursively(false);
			}
			else
			{
				Text_Duration.text = string.Concat("剩余时间 : ", Util.Time_hms(mTimer.setp, true, true, false));
				Text_Duration.Commit();
			}
		}
	}
	
	void ButtonUp(tk2dButton sender)
	{
		if (Delegate_MonsterClick != null)
			Delegate_MonsterClick(Index);
	}
	
	/// <summary>
	/// The value must be numeric, because it is parsed. IDs 1 to 5 choose a sprite, and other IDs
	/// keep the current one. The name comes from the suppression table row for this ID.
	/// </summary>
	public string ID
	{
		get { return mID; }
		set
		{
			mID = value;
			switch (int.Parse(value))
			{						
			case 1:
				Sprite_Monster.spriteId = Sprite_Monster.GetSpriteIdByName("05_Map_image03");
				break;	
			case 2:
				Sprite_Monster.spriteId = Sprite_Monster.GetSpriteIdByName("05_Map_image04");
				break;	
			case 3:
				Sprite_Monster.spriteId = Sprite_Monster.GetSpriteIdByName("05_Map_image06");
			break;	
			case 4:
				Sprite_Monster.spriteId = Sprite_Monster.GetSpriteIdByName("05_Map_image07");
				break;	
			case 5:
				Sprite_Monster.spriteId = Sprite_Monster.GetSpriteIdByName("05_Map_image08");
				break;
			}
			Util.Text(Text_SupressName, TableData.select("suppression", mID, "name"));
		}
	}
	/// <summary>
	/// A positive value hides the attack button and shows the remaining time. Zero or less shows
	/// the button at once.
	/// </summary>
	public float Duration
	{
		get { return mTimer.time; }
		set
		{
			mTimer.time = value;
			if(value > 0f)
			{
				Button_Attack.gameObject.SetActiveRecursively(false);
				Text_Duration.gameObject.SetActiveRecursively(true);
				Text_Duration.text = string.Concat("剩余时间 : ", Util.Time_hms(mTimer.setp, true, true, false));
				Text_Duration.Commit();
			}
			else
			{
				Button_Attack.gameObject.SetActiveRecursively(true);
				Text_Duration.gameObject.SetActiveRecursively(false);
			}
		}
	}
}
