/*
 * Shows a quest with up to three reward buttons (item, hero, buff) and a cancel button that
 * abandons the quest. Callers set QuestId and QuestStep first. willAppear hides the rewards, lays
 * out the window, and has ArrRewards show each reward the quest table lists, and RewardPosition
 * spaces the buttons. A reward tap opens that reward's detail popup. Cancel posts a delete
 * request, and ci lets success_Recv_Data close only on that reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode, AddComponentMenu("NGUI/UI/Label")]
public class PopQuestInfo : PopAlert
{
	private tk2dButton Button_Cancel;

	private tk2dButton Button_Close;

	private tk2dButton Button_Item;

	private int mAwardItem;

	private tk2dButton Button_Hero;

	private int mAwardHero;

	private tk2dButton Button_Buff;

	private int mAwardBuff;

	private tk2dSprite Sprite_Cancel;

	private tk2dTextMesh Text_Ment;

	private string mQuestId;

	private int mQuestStep;

	private List<GameObject> mReward = new List<GameObject>();

	private void Awake()
	{
		this.Init();
		this.Button_Cancel = this.FindComponent<tk2dButton>("05_Button_Cancel");
		this.Button_Close = this.FindComponent<tk2dButton>("06_Button_Close");
		this.Button_Item = this.FindComponent<tk2dButton>("08_Button_Item");
		// Reward buttons start hidden and are shown only by SetReward.
		this.Button_Item.gameObject.active = false;
		this.Button_Hero = this.FindComponent<tk2dButton>("08_Button_hero");
		this.Button_Hero.gameObject.active = false;
		this.Button_Buff = this.FindComponent<tk2dButton>("08_Button_buff");
		this.Button_Buff.gameObject.active = false;
		this.Text_Ment = this.FindComponent<tk2dTextMesh>("07_Text_Ment");
		this.Sprite_Cancel = this.FindComponent<tk2dSprite>("05_Button_Cancel");
		// Cancel is hooked once here, while the reward buttons are rewired on each showing.
		this.Button_Cancel.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(this.ButtonUpEvent_Cancel);
	}

	private void ButtonUp_EventItem(tk2dButton sender)
	{
		// Zero means the quest has no reward of this kind, so the tap does nothing.
		if (this.mAwardItem == 0)
		{
			return;
		}
		PopItem_WeaponAmor_Default popItem_WeaponAmor_Default = (PopItem_WeaponAmor_Default)GMPop.Get("PopItem_WeaponAmor_Default");
		popItem_WeaponAmor_Default.m_ItemNum = this.mAwardItem;
		GM.SharedManager.ShowPopUp("PopItem_WeaponAmor_Default", false, null);
	}

	private void ButtonUp_EventHero(tk2dButton sender)
	{
		if (this.mAwardHero == 0)
		{
			return;
		}
		PopNPCInfo popNPCInfo = (PopNPCInfo)GMPop.Get("PopNPCInfo");
		PopNPCInfo.SubHeroID = this.mAwardHero.ToString();
		GM.SharedManager.ShowPopUp("PopNPCInfo", false, null);
	}

	private void ButtonUp_EventBuff(tk2dButton sender)
	{
		if (this.mAwardBuff == 0)
		{
			return;
		}
		PopSkillBuff popSkillBuff = (PopSkillBuff)GMPop.Get("PopSkillBuff");
		popSkillBuff.m_SkillID = this.mAwardBuff;
		this.gm.ShowPopUp("PopSkillBuff", false, null);
	}

	public string QuestId
	{
		set
		{
			this.mQuestId = value;
		}
	}

	public int QuestStep
	{
		set
		{
			this.mQuestStep = value;
		}
	}

	public override void willAppear()
	{
		this.Button_Item.gameObject.active = false;
		this.Button_Hero.gameObject.active = false;
		this.Button_Buff.gameObject.active = false;
		this.mReward.Clear();
		// With no quest id, the popup keeps every reward button hidden and skips layout and reward
		// lookup.
		if (this.mQuestId == null)
		{
			return;
		}
		this.Label_Explain.text = "\n\n\n\n";
		// "none" marks that no request is pending, so any reply before a cancel does nothing.
		this.ci = "none";
		this.Update_ExtendSlicedDimensionY(60f);
		this.Set_SlicedDimensionY();
		Util.LocalPosY(this.Label_Explain.transform, 15f);
		Util.LocalPosX(this.Label_Explain.transform, -241f);
		// Offsets from the base title and button Y values: close sits 14 above the title, cancel
		// and cx 20 below the button line, and the mention text 40 above it.
		Util.LocalPosY(this.Text_Title.transform, this.TextTitle_PositionY);
		Util.LocalPosY(this.Button_Close.transform, this.TextTitle_PositionY + 14f);
		Util.LocalPosY(this.cx.transform, this.Buttons_PositionY - 20f);
		Util.LocalPosY(this.Button_Cancel.transform, this.Buttons_PositionY - 20f);
		Util.LocalPosY(this.Text_Ment.transform, this.Buttons_PositionY + 40f);
		this.ArrRewards();
	}

	private void ButtonUpEvent_Cancel(tk2dButton sender)
	{
		// At level 1 the player gets an alert and no request is sent.
		if (HeroData.select_int("level", false) == 1)
		{
			this.gm.ShowAlert("该操作暂无法进行！", null);
			return;
		}
		// The delete request is sent only for a step above zero; otherwise the tap does nothing.
		if (this.mQuestStep > 0)
		{
			this.ci = "cancel";
			string a = HeroData.select("select_quest_zone_id", false);
			this.gm.URL(Util.Post(new string[]
			{
				"do",
				"quests",
				"cmd",
				"del",
				"qid",
				this.mQuestId,
				"qzid",
				a
			}));
		}
	}

	public override void success_Recv_Data()
	{
		if (this.ci.Equals("cancel"))
		{
			this.ci = "none";
			this.gm.HidePopUp(true, null);
		}
	}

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

	private void ArrRewards()
	{
		// Item ids go through Item_NumberCountDelete before the icon lookup, while hero and buff
		// ids are used as they are.
		if (this.SetReward("item_id_1", this.Button_Item, ref this.mAwardItem, new tk2dButton.ButtonHandlerDelegate(this.ButtonUp_EventItem)))
		{
			string newID = EventManager.Item_NumberCountDelete(this.mAwardItem).ToString();
			EventManager.Change_2DTKIMG_ByName(this.Button_Item.gameObject, TableData.select("item", newID, "filename"));
		}
		if (this.SetReward("subhero_id", this.Button_Hero, ref this.mAwardHero, new tk2dButton.ButtonHandlerDelegate(this.ButtonUp_EventHero)))
		{
			EventManager.Change_2DTKIMG_ByName(this.Button_Hero.gameObject, TableData.select("subhero", this.mAwardHero.ToString(), "filename"));
		}
		if (this.SetReward("buffer_id", this.Button_Buff, ref this.mAwardBuff, new tk2dButton.ButtonHandlerDelegate(this.ButtonUp_EventBuff)))
		{
			EventManager.Change_2DTKIMG_ByName(this.Button_Buff.gameObject, TableData.select("skill_buff", this.mAwardBuff.ToString(), "filename"));
		}
		// Buttons are laid out in the order they were added: item, hero, buff.
		this.RewardPosition();
	}

	/// <summary>
	/// Loads one reward id field of the current quest into _reId and drops certain seven-digit ids.
	/// When the id is nonzero, it shows and rewires the button, adds it to mReward and returns
	/// true; otherwise it hides the button.
	/// </summary>
	private bool SetReward(string _fName, tk2dButton _bt, ref int _reId, tk2dButton.ButtonHandlerDelegate _delegate)
	{
		_reId = TableData.select_int("quest", this.mQuestId, _fName);
		// Remove(1, 6) keeps only the first digit, so 3012345 gives 3 and is zeroed, while 2012345
		// gives 2 and is kept.
		if (_reId.ToString().Length == 7)
		{
			string str = _reId.ToString().Remove(1, 6);
			int num = int.Parse(str);
			if (num == 3 || num == 4)
			{
				_reId = 0;
			}
		}
		Debug.Log("ButtonUp_Event : " + _reId.ToString() + ", " + this.mQuestId);
		if (_reId != 0)
		{
			Debug.Log("Not null");
			_bt.gameObject.active = true;
			// Removing before adding keeps at most one copy of this handler across repeated
			// showings.
			_bt.ButtonUpEvent -= _delegate;
			_bt.ButtonUpEvent += _delegate;
			this.mReward.Add(_bt.gameObject);
			return true;
		}
		_bt.gameObject.active = false;
		return false;
	}

	/// <summary>
	/// Centres the shown rewards on x = 0: one sits at 0, two at -75 and 75, three at -150, 0 and
	/// 150. With none shown, nothing moves.
	/// </summary>
	private void RewardPosition()
	{
		if (this.mReward.Count == 2)
		{
			this.mReward[0].transform.localPosition = new Vector3(-75f, 3.12f, 5.421135f);
			this.mReward[1].transform.localPosition = new Vector3(75f, 3.12f, 5.421135f);
			return;
		}
		if (this.mReward.Count == 3)
		{
			this.mReward[0].transform.localPosition = new Vector3(-150f, 3.12f, 5.421135f);
			this.mReward[1].transform.localPosition = new Vector3(0f, 3.12f, 5.421135f);
			this.mReward[2].transform.localPosition = new Vector3(150f, 3.12f, 5.421135f);
			return;
		}
		if (this.mReward.Count == 1)
		{
			this.mReward[0].transform.localPosition = new Vector3(0f, 3.12f, 5.421135f);
		}
	}
}
