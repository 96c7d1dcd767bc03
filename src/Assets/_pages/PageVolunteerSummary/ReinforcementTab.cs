/*
 * One row of the reinforcement list. It shows a troop's hero name, soldier amount and race, and
 * forwards taps on its three buttons to the PageVolunteerSummary page. The page sets the four
 * string properties and then calls StartClass to render them. Each tap handler fetches the page
 * through GMPage.Get, copies this row's values into the page's properties and then calls the
 * matching page method, which reads them.
 */
using UnityEngine;

public class ReinforcementTab : MonoBehaviour
{
	private tk2dButton m_Button_HeroName;

	private tk2dTextMesh m_Text_HeroName;

	private tk2dButton m_Button_ArmyAmount;

	private tk2dTextMesh m_Text_Amount;

	private tk2dTextMesh m_Text_Race;

	private tk2dButton m_Button_ReturnArmy;

	private string m_HeroName;

	private string m_ArmyAmount;

	private string m_Race;

	private string m_ArmyNumber;

	public string HeroName
	{
		get
		{
			return this.m_HeroName;
		}
		set
		{
			this.m_HeroName = value;
		}
	}

	public string ArmyAmount
	{
		get
		{
			return this.m_ArmyAmount;
		}
		set
		{
			this.m_ArmyAmount = value;
		}
	}

	public string Race
	{
		get
		{
			return this.m_Race;
		}
		set
		{
			this.m_Race = value;
		}
	}

	public string ArmyNumber
	{
		get
		{
			return this.m_ArmyNumber;
		}
		set
		{
			this.m_ArmyNumber = value;
		}
	}

	/// <summary>
	/// Unity runs Awake when the prefab is instantiated or the component is added, so the buttons
	/// are wired before the page calls StartClass.
	/// </summary>
	private void Awake()
	{
		this.m_Button_HeroName = Util.FindComponent<tk2dButton>(base.gameObject, "01_Button_HeroName_TouchArea", false);
		this.m_Text_HeroName = Util.FindComponent<tk2dTextMesh>(base.gameObject, "Text_HeroName_TouchArea", false);
		this.m_Button_ArmyAmount = Util.FindComponent<tk2dButton>(base.gameObject, "02_Button_CountArmy_TouchArea", false);
		this.m_Text_Amount = Util.FindComponent<tk2dTextMesh>(base.gameObject, "Text_CountArmy_TouchArea", false);
		this.m_Text_Race = Util.FindComponent<tk2dTextMesh>(base.gameObject, "03_Text_Race", false);
		this.m_Button_ReturnArmy = Util.FindComponent<tk2dButton>(base.gameObject, "04_Button_ReturnArmy", false);
		this.m_Button_HeroName.ButtonPressedEvent += new tk2dButton.ButtonHandlerDelegate(this.Touch_HeroNameButton);
		this.m_Button_ReturnArmy.ButtonPressedEvent += new tk2dButton.ButtonHandlerDelegate(this.Touch_RetureArmy);
		this.m_Button_ArmyAmount.ButtonPressedEvent += new tk2dButton.ButtonHandlerDelegate(this.Touch_ReinInformation);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void StartClass()
	{
		this.Set_TextContents();
	}

	/// <summary>
	/// The page keeps one shared ArmyNumber and ArmyAmount, so they must be assigned before
	/// Touch_ReinInformation reads them.
	/// </summary>
	private void Touch_ReinInformation(tk2dButton sender)
	{
		PageVolunteerSummary pageVolunteerSummary = (PageVolunteerSummary)GMPage.Get("PageVolunteerSummary", true);
		pageVolunteerSummary.ArmyNumber = this.ArmyNumber;
		pageVolunteerSummary.ArmyAmount = this.ArmyAmount;
		pageVolunteerSummary.Touch_ReinInformation();
	}

	private void Touch_HeroNameButton(tk2dButton sender)
	{
		PageVolunteerSummary pageVolunteerSummary = (PageVolunteerSummary)GMPage.Get("PageVolunteerSummary", true);
		pageVolunteerSummary.TargtHeroName = this.HeroName;
		pageVolunteerSummary.Touch_HeroName();
	}

	/// <summary>
	/// Only the army number is copied, because that is the one value the page's return request
	/// uses.
	/// </summary>
	private void Touch_RetureArmy(tk2dButton sender)
	{
		PageVolunteerSummary pageVolunteerSummary = (PageVolunteerSummary)GMPage.Get("PageVolunteerSummary", true);
		pageVolunteerSummary.ArmyNumber = this.ArmyNumber;
		pageVolunteerSummary.Touch_RetureArmy();
	}

	private void Set_TextContents()
	{
		// Race is translated first so the text shows a label rather than the raw code.
		this.Translate_RaceText();
		EventManager.Change_TextMesh(this.m_Text_HeroName, this.HeroName);
		// ArmyAmount must parse as an int. With ###,### an amount of 1500 shows as 1,500, and an
		// amount of 0 formats to an empty string.
		EventManager.Change_TextMesh(this.m_Text_Amount, int.Parse(this.ArmyAmount).ToString("###,###"));
		EventManager.Change_TextMesh(this.m_Text_Race, this.Race);
	}

	/// <summary>
	/// Maps race code "1" or "2" to its display label and leaves any other value unchanged. It
	/// overwrites Race, so later reads see the label.
	/// </summary>
	private void Translate_RaceText()
	{
		if (this.Race.Equals("1"))
		{
			this.Race = "화이트";
		}
		else
		{
			if (this.Race.Equals("2"))
			{
				this.Race = "블랙";
			}
		}
	}
}
