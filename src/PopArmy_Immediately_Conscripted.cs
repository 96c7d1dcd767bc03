/*
 * Offers an immediate army draft for a crystal price. Callers set the price, city number, server
 * army number and amount before showing, and willAppear shows the price as "x" plus the value. The
 * touch handler posts the draft and records which request is pending. success_Recv_Data acts only
 * when that marker matches: it flags the draft, charges the coins, refreshes the page, moves to
 * the army page and closes.
 */
using UnityEngine;

public class PopArmy_Immediately_Conscripted : PopManager
{
	private string m_Immediately_ConscriptPrice;

	private int m_CurrentCityNumber;

	private string m_ArmyNumber_Sever;

	private string m_ArmyDraftingAmout;

	private tk2dTextMesh m_Text_PriceCrystal;

	private PopArmy_Immediately_Conscripted.SeverCommunication severCommunication;

	public string Immediately_ConscriptPrice
	{
		get
		{
			return this.m_Immediately_ConscriptPrice;
		}
		set
		{
			this.m_Immediately_ConscriptPrice = value;
		}
	}

	public int CurrentCityNumber
	{
		get
		{
			return this.m_CurrentCityNumber;
		}
		set
		{
			this.m_CurrentCityNumber = value;
		}
	}

	public string ArmyNumber_Sever
	{
		get
		{
			return this.m_ArmyNumber_Sever;
		}
		set
		{
			this.m_ArmyNumber_Sever = value;
		}
	}

	public string ArmyDraftingAmout
	{
		get
		{
			return this.m_ArmyDraftingAmout;
		}
		set
		{
			this.m_ArmyDraftingAmout = value;
		}
	}

	private void Awake()
	{
		this.m_Text_PriceCrystal = this.FindComponent<tk2dTextMesh>("04_Text_PriceCrystal");
	}

	public override void willAppear()
	{
		EventManager.Change_TextMesh(this.m_Text_PriceCrystal, Util.StringBuild(new string[]
		{
			"x",
			this.m_Immediately_ConscriptPrice
		}));
	}

	private void TouchButton_ImmedatelyCoscript()
	{
		// For city 3, army "2" and amount "50", the command is "pdraft:3:2:50", and both refresh
		// requests are keyed by the same city 3.
		WWWForm www = Util.Post(new string[]
		{
		            "do",
		            "town",
		            "cmd",
		            Util.StringBuild(new string[]
		            {
		                "pdraft:",
		                this.m_CurrentCityNumber.ToString(),
		                ":",
		                this.m_ArmyNumber_Sever,
		                ":",
		                this.m_ArmyDraftingAmout
		            }),
		            "request",
		            Util.StringBuild(new string[]
		            {
		                "r2:caI-",
		                this.m_CurrentCityNumber.ToString(),
		                ":",
		                "armysummary1-",
		                this.m_CurrentCityNumber.ToString()
		            })
		});
		this.gm.URL(www);
		// This lets success_Recv_Data tell the draft reply apart from other replies.
		this.severCommunication = PopArmy_Immediately_Conscripted.SeverCommunication.Command_ImmedatelyCoscript;
	}

	public override void success_Recv_Data()
	{
		PopArmy_Immediately_Conscripted.SeverCommunication serverCommunication = this.severCommunication;
		if (serverCommunication == PopArmy_Immediately_Conscripted.SeverCommunication.Command_ImmedatelyCoscript)
		{
			PageDraft.IsImmadiatlyDraft = true;
			// int.Parse throws if the price string is null or not numeric.
			iOS_InAppPurchase.GetInstance().td_Coin_Change("????????????", int.Parse(this.Immediately_ConscriptPrice));
			NowPage.updatePage();
			this.gm.MoveToPage("PageArmy", 0.25f);
			this.close();
		}
		// The marker is cleared on every reply, matched or not, so a later reply cannot rerun the
		// draft handling.
		this.severCommunication = PopArmy_Immediately_Conscripted.SeverCommunication.None;
	}

	private enum SeverCommunication
	{
		None,
		Command_ImmedatelyCoscript
	}
}
