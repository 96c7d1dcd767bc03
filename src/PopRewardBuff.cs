/*
 * Shows a buff reward. If the static ID is set, it uses that buff with the caller's title and
 * message text. If ID is null, it uses the first buff queued under "quest_reward_buffs" in
 * HeroData. Load_TableData fills the icon, name, description and duration from the skill_buff
 * table. PopUp_disappear clears ID, Title and Ment, so each showing must set them again.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode, AddComponentMenu("NGUI/UI/Label")]
public class PopRewardBuff : PopManager
{
	private UILabel Label_Explain;

	private tk2dTextMesh Text_Title;

	private tk2dTextMesh Text_Ment;

	private tk2dTextMesh Text_Buff_name;

	private tk2dTextMesh Text_Buff_time;

	private tk2dSprite Sprite_Buff;

	/// <summary>
	/// These statics are shared by every instance and must be set before the popup is shown.
	/// </summary>
	public static string ID;

	public static string Title;

	public static string Ment;

	public static int Duration;

	private void Awake()
	{
		this.Label_Explain = this.FindComponent<UILabel>("03_Label_Buff_Explanation");
		this.Text_Title = this.FindComponent<tk2dTextMesh>("03_Text_Title");
		this.Text_Ment = this.FindComponent<tk2dTextMesh>("04_Text_Ment");
		this.Text_Buff_name = this.FindComponent<tk2dTextMesh>("02_Text_Buff_Name");
		this.Text_Buff_time = this.FindComponent<tk2dTextMesh>("02_Text_Buff_Time");
		this.Sprite_Buff = this.FindComponent<tk2dSprite>("01_Sprite_Buff");
	}

	public override void willAppear()
	{
		if (PopRewardBuff.ID != null)
		{
			Util.Text(this.Text_Title, PopRewardBuff.Title);
			Util.Text(this.Text_Ment, PopRewardBuff.Ment);
			this.Load_TableData(PopRewardBuff.ID);
		}
		else
		{
			this.Notice_Obtained_from_QuestResult();
		}
	}

	private void Notice_Obtained_from_QuestResult()
	{
		Util.Text(this.Text_Title, "BUFF获得");
		Util.Text(this.Text_Ment, "获得新的BUFF.");
		List<string> list = HeroData.select_list("quest_reward_buffs", false);
		using (List<string>.Enumerator enumerator = list.GetEnumerator())
		{
			// Only the first buff in the list is loaded. With an empty list, nothing is loaded and
			// no delete happens.
			if (enumerator.MoveNext())
			{
				string current = enumerator.Current;
				this.Load_TableData(current);
				HeroData.delete("quest_reward_buffs", false);
			}
		}
	}

	private void Load_TableData(string buff_id)
	{
		string newID = TableData.select("skill_buff", buff_id, "name");
		string text = TableData.select("skill_buff", buff_id, "desc0");
		// The duration is read with float.Parse, so a non-numeric table value throws before the
		// time text is set.
		string text2 = TableData.select("skill_buff", buff_id, "duration");
		string newID2 = TableData.select("skill_buff", buff_id, "filename");
		this.Sprite_Buff.spriteId = this.Sprite_Buff.GetSpriteIdByName(newID2);
		this.Label_Explain.text = Util.StringBuild(new string[]
		{
			"说明 : ",
			text
		});
		this.Text_Buff_name.text = newID;
		this.Text_Buff_name.Commit();
		this.Text_Buff_time.text = Util.StringBuild(new string[]
		{
			"持续时间 : ",
			Util.Time_hms(float.Parse(text2), true, false, false)
		});
	}

	public override void PopUp_disappear()
	{
		PopRewardBuff.ID = null;
		PopRewardBuff.Title = null;
		PopRewardBuff.Ment = null;
	}

	/// <summary>
	/// cancel and ok play the touch sound, then run the caller's delegate if one is set, or else
	/// hide the popup.
	/// </summary>
	public override void cancel()
	{
		SoundManager.Play("button_Touch", 0f);
		if (this.m_Cancel_Delegate != null)
		{
			this.m_Cancel_Delegate();
		}
		else
		{
			this.gm.HidePopUp(true, null);
		}
	}

	public override void ok()
	{
		SoundManager.Play("button_Touch", 0f);
		if (this.m_Ok_Delegate != null)
		{
			this.m_Ok_Delegate();
		}
		else
		{
			this.gm.HidePopUp(true, null);
		}
	}
}
