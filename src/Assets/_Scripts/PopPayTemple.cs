/*
 * Temple payment popup whose action is chosen by the ci string. Ok checks the price with the
 * isEnough helpers and posts the matching temple command. Crystal actions also record requestType,
 * which success_Recv_Data uses to report the spend with m_cost before clearing it and hiding the
 * popup. close hides the popup and, for two ci values, opens PopHpLack in its place.
 */
using UnityEngine;
using System;


public class PopPayTemple : PopManager
{
	private UILabel Label_Title;
	private UILabel Label_Explain;
	/// <summary>
	/// Set only by the crystal branches of Ok; when it is empty, success reports nothing.
	/// </summary>
	private string requestType;
	public int m_cost;

	private void Awake()
	{
		Label_Title		 = this.FindComponent<UILabel>("03_Text_Title");
		Label_Explain	 = this.FindComponent<UILabel>("02_Text_Explanation");
		requestType = string.Empty;
	}

	/// <summary>
	/// m_cost is the amount success_Recv_Data reports, and this class sets it only here.
	/// </summary>
	public void cost(int acost)
	{
		m_cost = acost;
	}

	/// <summary>
	/// Both setters skip the write when the label is not found yet or already holds the value.
	/// </summary>
	public override string title
	{
		set
		{
			if(Label_Title!=null && !Label_Title.text.Equals(value))
			{
				Label_Title.text = value;
			}
		}
	}


	public override string content
	{
		set
		{
			if(Label_Explain!=null && !Label_Explain.text.Equals(value))
			{
				Label_Explain.text = value;
			}
		}
	}

	public override void close ()
	{
		SoundManager.Play("button_Touch",0f);
		NowPage.State = "none";
		gm.HidePopUp(true, null);
		
		// For these two values, closing switches ci to "PopHpLack" and shows that popup in place
		// of this one.
		if(ci.Equals("Recovery_Crystal_Quest") || ci.Equals("Pop_Revive_Recover"))
		{
			ci = "PopHpLack";
			gm.ShowPopUp ("PopHpLack", false, null);
		}
	}

	private void Ok()
	{
		SoundManager.Play("button_Touch",0f);
		if(ci.Equals("Recovery_Gold"))
		{
			if(isEnoughGold(HeroData.select_int("heal_cost",false)))
			{
				gm.URL( Util.Post("do", "temple", "cmd", "heal:gold","request","tI:gold:h6"));
				// Posts the gold heal, then asks the hero state page to refresh.
				GMPage.Get ("PageDisplayHeroState",true).updatePage();
			}
		}
		else if(ci.Equals("Recovery_Mana"))
		{
			if(isEnoughMana(TableData.select_int("pr","3601","value")))
			{
				gm.URL( Util.Post("do", "temple", "cmd", "heal:mana","request","tI:mana:h6"));
			}
		}
		else if (ci.Equals ("AfterEffect_Gold")) {
			if(isEnoughGold(HeroData.select_int("revive_cost",false)))
			{
				gm.URL (Util.Post("do", "temple", "cmd", "revive:gold","request","tI:gold:h3"));
			}
		}
		else if(ci.Equals("Donate"))
		{
			if(isEnoughGold(HeroData.select_int("expect_donate_gold",false)))
			{
				gm.URL (Util.Post("do", "temple", "cmd", "donation", "request", "tI:gold"));
				// The expected donation amount is removed from HeroData once the request is
				// posted.
				HeroData.delete("expect_donate_gold", false);
			}
		}
		else if (ci.Equals ("Recovery_Crystal") || ci.Equals ("Recovery_Crystal_Quest")) {
			if(isEnoughCrystal(TableData.select_int("pr","1001","value")))
			{
				gm.URL( Util.Post("do", "temple", "cmd", "heal:crystal","request","tI:crystal:h6"));
				requestType = "Recovery_Crystal";
				GMPage.Get ("PageDisplayHeroState",true).updatePage();
			}
		}
		else if (ci.Equals ("AfterEffect_Crystal")) {
			if(isEnoughCrystal (HeroData.select_int ("revive_cost_crystal", false))) {
				gm.URL (Util.Post("do", "temple", "cmd", "revive:crystal", "request", "tI:crystal:h3"));
				requestType = "AfterEffect_Crystal";
			}
		}
		else if(ci.Equals("Pop_Revive_Recover"))
		{
			// This action's crystal check uses a fixed price of 2.
			if(isEnoughCrystal(2))
			{
				gm.URL (Util.Post("do", "temple", "cmd", "rh", "request", "tI:crystal:h3"));
				requestType = "Pop_Revive_Recover";
			}
		}

	}

	public override void success_Recv_Data ()
	{
		if(requestType !=null )
		{
			// Each crystal kind reports under its own label with the amount from cost.
			if(requestType.Equals("Recovery_Crystal"))
			{
				iOS_InAppPurchase.GetInstance().td_Coin_Change("??????_??????",m_cost);
			}
			else if(requestType.Equals("AfterEffect_Crystal"))
			{
				iOS_InAppPurchase.GetInstance().td_Coin_Change("??????_????????????",m_cost);
			}
			else if(requestType.Equals("Pop_Revive_Recover"))
			{
				iOS_InAppPurchase.GetInstance().td_Coin_Change("??????&??????",m_cost);
			}
		}
		
		// Cleared so that a later success without a new crystal request reports nothing.
		requestType = string.Empty;
		
		gm.HidePopUp(true, null);
	}
}
