/*
 * Popup shown when a quest is fully cleared. It shows the quest text and rewards, offers the
 * single reward item with get, sell and info actions, and shows how many inventory slots are in
 * use. Each action stores its kind in ci and the gold before the call, then posts an inventory
 * command. success_Recv_Data compares the new gold with mPreGold to choose the sound, the floating
 * number and whether to close. Check_RewardItem consumes and deletes quest_reward_item and removes
 * the matching entry from drop_item_list.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopClearAllStep : PopClearStep
{
	private tk2dTextMesh Label_Explain;

	private QuestDropItemRow mRewardItemRow;

	private tk2dButton Button_Into_Inventory;

	private tk2dTextMesh Text_SlotNum;

	private tk2dTextMesh Text_Confirm;

	private bool mIsGoldOrMana;

	private bool mIsFull;

	private long mPreGold;

	/// <summary>
	/// Init from PopClearStep finds the shared parts before the fields here are looked up.
	/// </summary>
	private void Awake()
	{
		this.Init ();
		this.mRewardItemRow = this.FindComponent<QuestDropItemRow>("09_QuestDropItemRow");
		this.Label_Explain = this.FindComponent<tk2dTextMesh>("06_Label_Quest_Explain");
		this.Button_Into_Inventory = this.FindComponent<tk2dButton>("07_Button_Into_Inventory");
		this.Text_Confirm = this.FindComponent<tk2dTextMesh>("Text_Confirm");
		this.Text_SlotNum = this.FindComponent<tk2dTextMesh>("08_Text_Slot_Num");
		this.mRewardItemRow.GetDelegate2 = new IntValue_Delegate(this.Delegate_ItemRow_Get);
		this.mRewardItemRow.SellDelegate2 = new IntValue_Delegate(this.Delegate_ItemRow_Sell);
		this.mRewardItemRow.ItemInfoDelegate2 = new StrValue_Delegate(this.Delegate_ItemRow_ItemInfo);
		// With the target and message cleared, the close area acts only through its ButtonUpEvent
		// handler, so tapping outside behaves like confirm and settles the reward automatically.
		this.Button_CloseWindow_Area.targetObject = null;
		this.Button_CloseWindow_Area.messageName = null;
		this.Button_CloseWindow_Area.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(this.ButtonUpEvent_AutoOk);
		this.Button_Confirm.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(this.ButtonUpEvent_AutoOk);
		this.Button_Into_Inventory.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(this.ButtonUpEvent_Into_Inventory);
	}

	public override void willAppear()
	{
		// Nothing is shown until QuestId has been set.
		if (this.mQuestId != null)
		{
			this.Comit();
			this.Text_QuestName_01.gameObject.transform.localPosition = new Vector3( -244.0861f, 216.2f, 2.030792f);
			Util.Text(this.Text_QuestName_01, TableData.select("quest", this.mQuestId, "title"));
			EventManager.Change_TextMesh(this.Label_Explain, TableData.select("quest", this.mQuestId, "desc0"), 20);
			// Check_RewardItem must run first, because Set_Slot_Num reads mRewardItemRow.ItemID to
			// decide the get button.
			this.Check_RewardItem();
			this.Set_Slot_Num();
			SoundManager.Play("questPerpectCompleteWindow_PopUp", 0f);
		}
	}

	private void ButtonUpEvent_Into_Inventory(tk2dButton sender)
	{
		this.NowPage.State = "MoveTo_Inventory";
		this.gm.HidePopUp(true, null);
	}

	/// <summary>
	/// Slot text shows used over total: 40 slots with 5 blank shows 35/40.
	/// </summary>
	private void Set_Slot_Num()
	{
		int num = HeroData.select_int("inven/blank_num");
		int num2 = HeroData.select_int("inven/total_num");
		int num3 = num2 - num;
		Util.Text(this.Text_SlotNum, new string[]
		{
			"背包 : ",
			num3.ToString(),
			"/",
			num2.ToString()
		});
		string a = TableData.select("item", this.mRewardItemRow.ItemID, "kind") ?? string.Empty;
		// When no item kind is found, ?? yields an empty string, which falls through to the slot
		// check. Items of the two kinds tested here can always be taken; other items only while a
		// blank slot remains.
		if (a.Equals("魔能") || a.Equals("金币"))
		{
			this.mRewardItemRow.IsEnableGetButton = true;
		}
		else
		{
			this.mRewardItemRow.IsEnableGetButton = (num > 0);
			if (this.mRewardItemRow.IsEnableGetButton || num > 0)
			{
				Util.Text(this.Text_Confirm, "确认");
			}
			else
			{
				Util.Text(this.Text_Confirm, "确认");
			}
		}
	}

	/// <summary>
	/// Reads up to three values from quest_reward_item as item id, count and temp id, and ignores
	/// any beyond those. With no values the row is hidden.
	/// </summary>
	public void Check_RewardItem()
	{
		int num = 0;
		List<string> list = HeroData.select_list("quest_reward_item");
		this.mRewardItemRow.ItemID = null;
		this.mRewardItemRow.Num = null;
		this.mRewardItemRow.TempID = null;
		if (list != null)
		{
			foreach (string current in list)
			{
				switch (num)
				{
				case 0:
					this.mRewardItemRow.ItemID = current;
					break;
				case 1:
					this.mRewardItemRow.Num = current;
					break;
				case 2:
					this.mRewardItemRow.TempID = current;
					break;
				}
				num++;
			}
		}
		if (num != 0)
		{
			this.mRewardItemRow.Comit();
			List<string> list2 = HeroData.select_list("drop_item_list");
			if (list2 != null)
			{
				num = 0;
				int num2 = 0;
				// drop_item_list is laid out in triples whose third entry is a temp id, and num2
				// is the position within the current triple. With [a,b,T1,c,d,T2] and TempID T2,
				// the match is at index 5, so RemoveRange(3, 3) drops c, d and T2.
				foreach (string current2 in list2)
				{
					if (num2 == 2 && current2.Equals(this.mRewardItemRow.TempID))
					{
						list2.RemoveRange(num - 2, 3);
						HeroData.update_list("drop_item_list", list2);
						// The break is required: the list changed inside the foreach, so advancing
						// the enumerator again would throw.
						break;
					}
					if (++num2 >= 3)
					{
						num2 = 0;
					}
					num++;
				}
			}
			string a = TableData.select("item", this.mRewardItemRow.ItemID, "kind");
			if (a.Equals("魔能") || a.Equals("金币"))
			{
				this.mRewardItemRow.EnableSaleButton = false;
				this.mIsGoldOrMana = true;
			}
			else
			{
				this.mRewardItemRow.EnableSaleButton = true;
				this.mIsGoldOrMana = false;
			}
		}
		else
		{
			this.mRewardItemRow.gameObject.SetActiveRecursively(false);
		}
		// After this delete, isExist_RewardItem returns false, and a later call shows the row only
		// if the key has been written again.
		HeroData.delete("quest_reward_item");
	}

	public bool isExist_RewardItem()
	{
		List<string> list = HeroData.select_list("quest_reward_item");
		return list != null && list.Count > 0;
	}

	/// <summary>
	/// ci and mPreGold must be set before the post, because success_Recv_Data uses both to
	/// interpret the reply.
	/// </summary>
	private void Delegate_ItemRow_Get(int row_index)
	{
		if (this.mRewardItemRow.ItemID != null)
		{
			SoundManager.Play("button_Touch", 0f);
			this.ci = "get";
			this.mPreGold = HeroData.select_long("gold", false);
			this.gm.URL(Util.Post(new string[]
			{
				"do",
				"inventory",
				"cmd",
				"get," + this.mRewardItemRow.TempID,
				"request",
				"qtemp:inCH:r2"
			}));
		}
	}

	private void Delegate_ItemRow_Sell(int row_index)
	{
		if (this.mRewardItemRow.ItemID != null)
		{
			SoundManager.Play("button_Touch", 0f);
			this.ci = "sale";
			this.mPreGold = HeroData.select_long("gold", false);
			this.gm.URL(Util.Post(new string[]
			{
				"do",
				"inventory",
				"cmd",
				"sale," + this.mRewardItemRow.TempID,
				"request",
				"qtemp:inCH:r2"
			}));
		}
	}

	/// <summary>
	/// With no reward item there is nothing to settle, so the popup simply closes.
	/// </summary>
	private void ButtonUpEvent_AutoOk(tk2dButton sender)
	{
		if (this.mRewardItemRow.ItemID != null)
		{
			SoundManager.Play("button_Touch", 0f);
			this.ci = "AutoOk";
			this.mPreGold = HeroData.select_long("gold", false);
			this.gm.URL(Util.Post(new string[]
			{
				"do",
				"inventory",
				"cmd",
				"autook",
				"temp",
				this.mRewardItemRow.TempID,
				"request",
				"qtemp:inCH:r2"
			}));
		}
		else
		{
			this.gm.HidePopUp(true, null);
		}
	}

	/// <summary>
	/// Opens the detail popup that matches the item's inventory kind; any other kind opens nothing.
	/// </summary>
	private void Delegate_ItemRow_ItemInfo(string item_id)
	{
		string text = EventManager.Item_InventoryKind(TableData.select("item", item_id, "kind"));
		Util.Log(new object[]
		{
			"itemInventoryKind =",
			text
		});
		if (text.Equals("종류없음"))
		{
			return;
		}
		if (text.Equals("일반아이템"))
		{
			PopItemNormal popItemNormal = (PopItemNormal)GMPop.Get("PopItemNormal");
			if (popItemNormal != null)
			{
				popItemNormal.m_ItemNum = int.Parse(item_id);
				popItemNormal.m_Button_Confirm.SetActiveRecursively(true);
				this.gm.ShowPopUp("PopItemNormal", true, null);
			}
		}
		else
		{
			if (text.Equals("무기및방어구아이템"))
			{
				PopItem_WeaponAmor_Default popItem_WeaponAmor_Default = (PopItem_WeaponAmor_Default)GMPop.Get("PopItem_WeaponAmor_Default");
				popItem_WeaponAmor_Default.m_ItemNum = int.Parse(item_id);
				this.gm.ShowPopUp("PopItem_WeaponAmor_Default", true, null);
			}
		}
	}

	/// <summary>
	/// Replies for other ci values are ignored. After the slots, the reward row and the inventory
	/// page flag are refreshed, AutoOk always closes the popup. A get or sell that raised gold from
	/// 1200 to 1500 floats +300 above the row. A get with no gold gain plays the transfer sound and
	/// closes once the row holds no item.
	/// </summary>
	public override void success_Recv_Data()
	{
		if (this.ci.Equals("get") || this.ci.Equals("sale") || this.ci.Equals("AutoOk"))
		{
			this.Set_Slot_Num();
			this.Check_RewardItem();
			StatusData.IsTryPostTrue("PageInventory");
			long num = HeroData.select_long("gold");
			if (this.ci.Equals("AutoOk"))
			{
				if (this.mPreGold < num)
				{
					SoundManager.Play("sell_Item", 0f);
				}
				this.ci = "none";
				this.gm.HidePopUp(true, null);
				return;
			}
			if (num > this.mPreGold)
			{
				SoundManager.Play("sell_Item", 0f);
				Vector3 position = this.mRewardItemRow.transform.position;
				position.y += PageManager.HEIGHT(60f);
				ActionManager.playPlusNumber((int)(num - this.mPreGold), position, new Color(0.854902f, 0.6470588f, 0.1254902f, 1f), 0f);
			}
			else
			{
				if (this.ci.Equals("get"))
				{
					SoundManager.Play("item_TransferInventory", 0f);
					if (this.mRewardItemRow.ItemID == null)
					{
						this.gm.HidePopUp(true, null);
					}
				}
			}
			this.ci = "none";
		}
	}

	/// <summary>
	/// Because this is new rather than override, it runs only when called through a PopClearAllStep
	/// reference; calls through a base reference reach PopClearStep.cancel.
	/// </summary>
	public new virtual void cancel()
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

	public new virtual void ok()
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
