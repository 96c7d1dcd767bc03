/*
 * A generic small popup whose title, explanation and confirm texts are set through the overridden
 * properties. Awake finds the three meshes by child name, and the lifecycle overrides do nothing.
 */
using UnityEngine;

public class PopSmall : PopManager
{
	private tk2dTextMesh TextTitle;

	private tk2dTextMesh TextExplain;

	private tk2dTextMesh TextConfirm;

	private void Awake()
	{
		this.TextTitle = this.FindComponent<tk2dTextMesh>("01_Text_Title");
		this.TextExplain = this.FindComponent<tk2dTextMesh>("02_Text_Explanation");
		this.TextConfirm = this.FindComponent<tk2dTextMesh>("Text_AddSlot_Name");
	}

	public override void willAppear()
	{
	}

	public override void appear()
	{
	}

	public override void disappear()
	{
	}

	public override void updatePage()
	{
	}

	/// <summary>
	/// Each setter skips silently when its mesh was not found, and each getter then returns an
	/// empty string. Commit rebuilds the tk2d mesh so the new text shows.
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
