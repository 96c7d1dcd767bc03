/*
 * Counts down in the explanation text, then quits the application. Quit sets mTimer to 3 seconds
 * and shows the first message. While quitting, Update refreshes the message each time
 * mTimer.update() returns true. Once the time is no longer above zero, it shows a closing text and
 * calls ApplicacionQuit after 0.1 seconds. QuitCancel stops the countdown before that point.
 */
using System.Text;
using UnityEngine;

public class PopQuit : PopManager
{
	private tk2dTextMesh TextTitle;

	private tk2dTextMesh TextExplain;

	private tk2dTextMesh TextConfirm;

	public bool mIsQuit;

	private Alarm mTimer = new Alarm();

	public void Quit()
	{
		this.mIsQuit = true;
		this.mTimer.time = 3f;
		this.SetActionMent();
	}

	public void QuitCancel()
	{
		this.mIsQuit = false;
		this.mTimer.time = 0f;
	}

	private void Awake()
	{
		this.TextTitle = this.FindComponent<tk2dTextMesh>("01_Text_Title");
		this.TextExplain = this.FindComponent<tk2dTextMesh>("02_Text_Explanation");
		this.TextConfirm = this.FindComponent<tk2dTextMesh>("Text_AddSlot_Name");
	}

	private void Update()
	{
		if (this.mIsQuit && this.mTimer.update())
		{
			// A positive remaining time means another countdown message. Otherwise the quit is
			// scheduled through Invoke by method name, so renaming ApplicacionQuit breaks it.
			if (this.mTimer.time > 0f)
			{
				this.SetActionMent();
			}
			else
			{
				this.content = "关闭";
				base.Invoke("ApplicacionQuit", 0.1f);
			}
		}
	}

	private void SetActionMent()
	{
		if (this.mIsQuit)
		{
			StringBuilder stringBuilder = Util.CleanSB();
			stringBuilder.Append("正在关闭");
			// One dot is added per step, followed by the step number, so step 2 gives "正在关闭..2초".
			int setp = this.mTimer.setp;
			for (int i = 0; i < setp; i++)
			{
				stringBuilder.Append(".");
			}
			stringBuilder.Append(setp.ToString());
			stringBuilder.Append("초");
			this.content = stringBuilder.ToString();
		}
	}

	private void ApplicacionQuit()
	{
		Application.Quit();
	}

	/// <summary>
	/// title, content and confirm write and commit only when the mesh was found in Awake, and
	/// return an empty string otherwise.
	/// </summary>
	public override string title
	{
		get
		{
			if (this.TextTitle == null)
			{
				return string.Empty;
			}
			return this.TextTitle.text;
		}
		set
		{
			if (this.TextTitle != null)
			{
				this.TextTitle.text = value;
				this.TextTitle.Commit();
			}
		}
	}

	public override string content
	{
		get
		{
			if (this.TextExplain == null)
			{
				return string.Empty;
			}
			return this.TextExplain.text;
		}
		set
		{
			if (this.TextExplain != null)
			{
				this.TextExplain.text = value;
				this.TextExplain.Commit();
			}
		}
	}

	public override string confirm
	{
		get
		{
			if (this.TextConfirm == null)
			{
				return string.Empty;
			}
			return this.TextConfirm.text;
		}
		set
		{
			if (this.TextConfirm != null)
			{
				this.TextConfirm.text = value;
				this.TextConfirm.Commit();
			}
		}
	}
}
