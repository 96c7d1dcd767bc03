/*
 * Shows a text-only announcement that can close itself after a given number of seconds.
 * Set_AnnouncementPopUp sets the text and duration, Update adds frame time until the duration is
 * passed and then calls close, and disappear resets both timers.
 */
using UnityEngine;

public class PopAnnouncement_noButton : PopManager
{
	public tk2dTextMesh m_Text_TectMesh;

	public string m_Text_Contents;

	private float m_PopUpTime;

	private float m_CheckTime;

	private void Awake()
	{
		this.m_Text_TectMesh = this.FindComponent<tk2dTextMesh>("02_Text_Explanation");
	}

	private void Start()
	{
	}

	private void Update()
	{
		// A duration of zero turns the auto-close off.
		if (this.m_PopUpTime != 0f)
		{
			this.m_CheckTime += Time.deltaTime;
			if (this.m_CheckTime > this.m_PopUpTime)
			{
				this.close();
				this.m_CheckTime = 0f;
			}
		}
	}

	public override void willAppear()
	{
		EventManager.Change_TextMesh(this.m_Text_TectMesh, this.m_Text_Contents);
	}

	public void Set_AnnouncementPopUp(string textContents, float popUpTime)
	{
		this.m_PopUpTime = popUpTime;
		EventManager.Change_TextMesh(this.m_Text_TectMesh, textContents);
	}

	public override void disappear()
	{
		this.m_PopUpTime = 0f;
		this.m_CheckTime = 0f;
	}
}
