/*
 * Shows a one-time tutorial overlay for each type key. Tutorial_Start checks a PlayerPrefs flag,
 * places the shared page under the caller's transform and starts it. The image fades in, and 6
 * seconds later a pulsing confirm text appears; its button calls Erase_Tutorial, which stores the
 * flag and hides the overlay.
 */
using System;
using UnityEngine;

public class PageTutorial : PageManager
{
	public static readonly string TYPE_CITY = "Tutorial_city_1";

	public static readonly string TYPE_MAP = "Tutorial_map_1";

	/// <summary>
	/// Static, so only one tutorial type is held at a time; Erase_Tutorial writes its flag under
	/// whatever key is stored here.
	/// </summary>
	private static string Type = string.Empty;

	private tk2dSprite Sprite_Tutorial;

	private tk2dButton Button_Tutorial;

	private tk2dTextMesh Button_Text;

	private float mOpacity;

	private bool mFlag;

	private void Awake()
	{
		this.Sprite_Tutorial = base.FindComponent<tk2dSprite>("0800_Sprite_Tutorial");
		this.Button_Tutorial = base.FindComponent<tk2dButton>("0801_Button_Tutorial");
		this.Button_Text = base.FindComponent<tk2dTextMesh>("Text_Confirm");
	}

	public static void Tutorial_Start(Transform parent, string type)
	{
		// A key that was never set reads as 0, so each type shows until Erase_Tutorial sets it to
		// 1.
		if (PlayerPrefs.GetInt(type) == 0)
		{
			PageTutorial.Type = type;
			PageTutorial pageTutorial = GMPage.Get("PageTutorial", true) as PageTutorial;
			pageTutorial.transform.parent = parent;
			pageTutorial.transform.localPosition = Vector3.zero;
			pageTutorial.transform.localScale = new Vector3(1f, 1f, 1f);
			pageTutorial.gameObject.SetActiveRecursively(true);
			pageTutorial.Tutorial_Activity();
		}
	}

	private void Tutorial_Activity()
	{
		this.CheckFirst();
		this.Button_Tutorial.targetObject = null;
		this.Button_Tutorial.messageName = null;
		this.Button_Text.gameObject.SetActiveRecursively(false);
		// Erase_Tutorial is only subscribed when Tutorial_Button runs, 6 seconds after this call.
		base.Invoke("Tutorial_Button", 6f);
	}

	private void CheckFirst()
	{
		Color startValue = new Color(1f, 1f, 1f, 0f);
		Color enddValue = new Color(1f, 1f, 1f, 1f);
		base.transform.localPosition = new Vector3(0f, 0f, -500f);
		if (PageTutorial.Type == PageTutorial.TYPE_CITY)
		{
			this.Sprite_Tutorial.spriteId = this.Sprite_Tutorial.GetSpriteIdByName("00_Intro_toturial02");
		}
		else if (PageTutorial.Type == PageTutorial.TYPE_MAP)
		{
			this.Sprite_Tutorial.spriteId = this.Sprite_Tutorial.GetSpriteIdByName("00_Intro_toturial03");
		}
		this.Sprite_Tutorial.color = startValue;
		// Fades the image alpha from 0 to 1 through updateColor, starting 1.5 seconds after the
		// call and lasting 1 second.
		iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
		{
			"from",
			startValue,
			"to",
			enddValue,
			"onupdate",
			"updateColor",
			"delay",
			1.5f,
			"time",
			1f,
			"oncomplete",
			"completeDisappear"
		}));
	}

	private void Tutorial_Button()
	{
		this.Button_Text.gameObject.SetActiveRecursively(true);
		this.Button_Text.color = Color.green;
		this.Button_Text.Commit();
		this.Button_Tutorial.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(this.Erase_Tutorial);
		this.mFlag = false;
		this.mOpacity = 1f;
	}

	private void Update()
	{
		if (!this.Button_Text.gameObject.active)
		{
			return;
		}
		float fElased = Time.deltaTime;
		if (!this.mFlag)
		{
			// Alpha moves at 1 per second between 1 and 0.3, so each fade down or up takes 0.7
			// seconds.
			this.mOpacity -= fElased;
			if (this.mOpacity <= 0.3f)
			{
				this.mOpacity = 0.3f;
				this.mFlag = true;
			}
		}
		else
		{
			this.mOpacity += fElased;
			if (this.mOpacity >= 1f)
			{
				this.mOpacity = 1f;
				this.mFlag = false;
			}
		}
		this.Button_Text.color = new Color(0f, 1f, 0f, this.mOpacity);
		this.Button_Text.Commit();
	}

	private void Erase_Tutorial(tk2dButton button)
	{
		PlayerPrefs.SetInt(PageTutorial.Type, 1);
		base.transform.parent = base.transform.parent.transform.parent;
		base.transform.localPosition = new Vector3(3500f, 1f, 2f);
		this.Button_Text.gameObject.SetActiveRecursively(false);
		// Removing the handler stops a later Tutorial_Button from adding a second subscription.
		this.Button_Tutorial.ButtonUpEvent -= new tk2dButton.ButtonHandlerDelegate(this.Erase_Tutorial);
		base.gameObject.SetActiveRecursively(false);
	}

	private void updateColor(Color newValue)
	{
		this.Sprite_Tutorial.color = newValue;
	}
}
