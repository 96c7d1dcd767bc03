/*
 * Quest-step clear popup. When it is shown with a quest id set, it writes the step number and
 * quest title, then fills experience, gold and mana from the quest table. QuestId and QuestStep
 * must be set before willAppear. ok and cancel run their delegate when one is set and otherwise
 * hide the popup.
 */
using UnityEngine;

[AddComponentMenu("NGUI/UI/Label"), ExecuteInEditMode]
public class PopClearStep : PopManager
{
	protected tk2dTextMesh Text_QuestName_01;

	protected tk2dTextMesh Text_Reward_Exp_02;

	protected tk2dTextMesh Text_Reward_Gold_03;

	protected tk2dTextMesh Text_Reward_Mana_04;

	protected tk2dButton Button_Confirm;

	protected tk2dButton Button_CloseWindow_Area;

	protected string mQuestId;

	protected string mQuestStep;

	private void Awake()
	{
		this.Init ();
	}

	/// <summary>
	/// Protected so that subclasses with their own Awake can find these parts.
	/// </summary>
	protected void Init()
	{
		this.Text_QuestName_01 = this.FindComponent<tk2dTextMesh>("01_Text_QuestName");
		this.Text_Reward_Exp_02 = this.FindComponent<tk2dTextMesh>("02_Text_Reward_Exp");
		this.Text_Reward_Gold_03 = this.FindComponent<tk2dTextMesh>("03_Text_Reward_Gold");
		this.Text_Reward_Mana_04 = this.FindComponent<tk2dTextMesh>("04_Text_Reward_Mana");
		this.Button_Confirm = this.FindComponent<tk2dButton>("05_Button_Confirm");
		this.Button_CloseWindow_Area = this.FindComponent<tk2dButton>("99_Button_CloseWindow_Area");
	}

	public virtual string title
	{
		set
		{
			Util.Text(this.Text_QuestName_01, value);
		}
	}

	public string exp
	{
		set
		{
			Util.Text(this.Text_Reward_Exp_02, new string[]
			{
				"经验值   ",
				value
			});
		}
	}

	public string gold
	{
		set
		{
			Util.Text(this.Text_Reward_Gold_03, value);
		}
	}

	public string mana
	{
		set
		{
			Util.Text(this.Text_Reward_Mana_04, value);
		}
	}

	public string QuestId
	{
		set
		{
			this.mQuestId = value;
		}
	}

	public string QuestStep
	{
		set
		{
			this.mQuestStep = value;
		}
	}

	/// <summary>
	/// With no quest id set, the texts stay as they were last written.
	/// </summary>
	public override void willAppear()
	{
		if (this.mQuestId != null)
		{
			Util.Text(this.Text_QuestName_01, new string[]
			{
				"第",
				this.mQuestStep,
				"轮 : ",
				TableData.select("quest", this.mQuestId, "title")
			});
			this.Comit();
		}
	}

	/// <summary>
	/// Requires mQuestId, because each reward is read from that quest's table row by column name.
	/// </summary>
	protected void Comit()
	{
		this.exp = TableData.select("quest", this.mQuestId, "exp");
		this.gold = TableData.select("quest", this.mQuestId, "gold");
		this.mana = TableData.select("quest", this.mQuestId, "mana");
	}

	/// <summary>
	/// A set delegate replaces hiding, so the popup stays open unless the delegate closes it.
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
