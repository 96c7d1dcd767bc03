/*
 * Offers a dropped sub-hero to the player. willAppear takes the first two entries of
 * "drop_subhero_list" as the hero id and a temporary id and writes the shortened list back. It
 * then fills the name, speech and icon from the subhero table and counts used standby slots out of
 * 20. The buttons post close, get or reject commands, and success_Recv_Data, keyed by ci, marks
 * the party-join page for a refresh and hides the popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode, AddComponentMenu("NGUI/UI/Label")]
public class PopRewardHero : PopManager
{
	private tk2dSprite Sprite_Hero;

	private UILabel Label_Hero_Name;

	private UILabel Label_Hero_Speech;

	private tk2dTextMesh Text_Slot_Num;

	private tk2dTextMesh Text_Join;

	private string mSubHeroID;

	private string mTempID;

	private int mNowHeroNum;

	private void Awake()
	{
		this.Sprite_Hero = this.FindComponent<tk2dSprite>("02_Button_Hero");
		this.Label_Hero_Name = this.FindComponent<UILabel>("02_Label_Hero_Name");
		this.Label_Hero_Speech = this.FindComponent<UILabel>("04_Label_Hero_Speech");
		this.Text_Slot_Num = this.FindComponent<tk2dTextMesh>("03_Text_Slot_Num");
		this.Text_Join = this.FindComponent<tk2dTextMesh>("01_Text_Confirm");
	}

	public override void willAppear()
	{
		List<string> list = HeroData.select_list("drop_subhero_list", false);
		// At least two entries are needed; with fewer, the indexer throws.
		this.mSubHeroID = list[0];
		this.mTempID = list[1];
		// The two RemoveAt(0) calls drop the pair just read, so the next showing reads the next
		// hero.
		list.RemoveAt(0);
		list.RemoveAt(0);
		HeroData.update_list("drop_subhero_list", list, false);
		string newID = TableData.select("subhero", this.mSubHeroID, "name");
		string newID2 = TableData.select("subhero", this.mSubHeroID, "talk");
		string newID3 = TableData.select("subhero", this.mSubHeroID, "filename");
		this.mNowHeroNum = 0;
		// A slot counts as used when its stored id is above zero; for example, ids 5, 0 and 12
		// count as 2.
		for (int i = 0; i < 20; i++)
		{
			int num = HeroData.select_int(Util.StringBuild(new string[]
			{
				"sub_hero_stanby/id/",
				i.ToString()
			}), false);
			this.mNowHeroNum += ((num <= 0) ? 0 : 1);
		}
		this.Sprite_Hero.spriteId = this.Sprite_Hero.GetSpriteIdByName(newID3);
		this.Label_Hero_Name.text = Util.StringBuild(new string[]
		{
			"[00ff00]",
			newID,
			"[-]英雄希望加入您的骑士团."
		});
		this.Label_Hero_Speech.text = Util.StringBuild(new string[]
		{
			newID,
			" : ",
			'"'.ToString(),
			newID2,
			'"'.ToString()
		});
		this.Text_Slot_Num.text = Util.StringBuild(new string[]
		{
			"组队栏位 : ",
			this.mNowHeroNum.ToString(),
			"/20"
		});
		this.Text_Slot_Num.color = ((this.mNowHeroNum == 20) ? Color.red : Color.green);
		this.Text_Slot_Num.Commit();
		// When all 20 slots are full, both texts turn red and Button_Get returns without sending
		// anything.
		if (this.mNowHeroNum == 20)
		{
			this.Text_Join.text = "无法加入";
			this.Text_Join.color = Color.red;
		}
		else
		{
			this.Text_Join.text = "加入";
			this.Text_Join.color = Color.white;
		}
		this.Text_Join.Commit();
	}

	public void Button_Close()
	{
		// This sends "hok" with no temporary id, unlike the get and reject commands.
		this.gm.URL(Util.Post(new string[]
		{
			"do",
			"party",
			"cmd",
			"hok",
			"request",
			"htemp"
		}));
		this.ci = "hok";
	}

	public void Button_Get()
	{
		if (this.mNowHeroNum >= 20)
		{
			return;
		}
		this.gm.URL(Util.Post(new string[]
		{
			"do",
			"party",
			"cmd",
			"hget:" + this.mTempID,
			"request",
			"htemp"
		}));
		this.ci = "hget";
	}

	public void Button_Reject()
	{
		this.gm.URL(Util.Post(new string[]
		{
			"do",
			"party",
			"cmd",
			"hsale:" + this.mTempID,
			"request",
			"htemp"
		}));
		this.ci = "hsale";
	}

	public void Button_MoveTo_Party()
	{
		NowPage.State = "MoveTo_PartyJoin";
		this.gm.HidePopUp(true, null);
	}

	public override void success_Recv_Data()
	{
		// All three commands end the same way once their reply arrives.
		if (this.ci.Equals("hok") || this.ci.Equals("hget") || this.ci.Equals("hsale"))
		{
			StatusData.IsTryPostTrue("PagePartyJoin");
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
}
