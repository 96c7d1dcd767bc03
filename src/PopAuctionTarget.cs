/*
 * Popup for typing a target hero name through a KeyboardControl bound to a label and an edit box
 * with placeholder text. TargetHero turns that label into the value the caller reads, and a server
 * reply closes the popup.
 */
using UnityEngine;

public class PopAuctionTarget : PopManager
{
	private UILabel Text_Target_Name;

	private KeyboardControl mKeyBoardControl;

	/// <summary>
	/// Returns "0" both when the label is empty and when it still shows the placeholder, so "0"
	/// means no target was typed.
	/// </summary>
	public string TargetHero
	{
		get
		{
			if (string.IsNullOrEmpty(this.Text_Target_Name.text))
			{
				return "0";
			}
			if (this.Text_Target_Name.text.Equals("(当前征战的英雄们)"))
			{
				return "0";
			}
			return this.Text_Target_Name.text;
		}
	}

	private void Awake ()
	{
		this.mKeyBoardControl = (gameObject.AddComponent("KeyboardControl") as KeyboardControl);
		this.mKeyBoardControl.ActivityColor = Color.black;
		this.Text_Target_Name = Util.FindComponent<UILabel>(gameObject, "01_Text_Target_Name", false);
		this.mKeyBoardControl.SetReceiver(this.Text_Target_Name, this.FindComponent<tk2dButton>("06_Memo_EditBox"), "(当前征战的英雄们)");
	}

	/// <summary>
	/// Re-initialises keyboard input each time the popup is shown.
	/// </summary>
	public override void willAppear()
	{
		this.mKeyBoardControl.Init(this.Text_Target_Name, null);
	}

	public override void success_Recv_Data()
	{
		close();
	}
}
