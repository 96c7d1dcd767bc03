/*
 * Alert popup whose frame grows to fit its explanation text. Setting content marks the text as
 * changed, and the next willAppear resizes the frame and repositions the label, the title and cx
 * once. A cloned instance also hides the current popup while it is shown and restores that popup
 * when it closes. A pending network error sends the player to the server list on close.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Label")]
public class PopAlert : PopFlexible
{
	protected UILabel Label_Explain;

	protected bool mIsChangeExplain;

	private void Awake()
	{
		this.Init ();
	}

	/// <summary>
	/// Hides the base Init but calls it first, so the shared popup parts exist before the label is
	/// looked up.
	/// </summary>
	protected void Init()
	{
		base.Init ();
		this.Label_Explain = this.FindComponent<UILabel>("02_Text_Explanation");
		this.Label_Explain.transform.localPosition = new Vector3(0f, 0f, 1f);
	}

	public override void willAppear()
	{
		if (gameObject.name.Equals ("PopAlert(Clone)")) {
			GMPop.HideCurPopUpFromAler ();
		}
		// Layout is redone only after content changes, so showing the same text again keeps the
		// last sizing.
		if (!this.mIsChangeExplain)
		{
			return;
		}
		this.mIsChangeExplain = false;
		this.Update_ExtendSlicedDimensionY(60f);
		this.Set_SlicedDimensionY();
		Util.LocalPosY(this.Label_Explain.transform, 15f);
		Util.LocalPosY(this.Text_Title.transform, this.TextTitle_PositionY);
		this.cx.transform.localPosition = new Vector3(0f, this.Buttons_PositionY, 1f);
	}

	public override void willDisappear()
	{
		if (gameObject.name.Equals ("PopAlert(Clone)")) {
			GMPop.ShowCurPopUpFromAler ();
		}
		if (this.mIsNetWorkErr) {
			// On the loading page this returns early with mIsNetWorkErr still set.
			if (this.gm.NowPageName.Equals ("PageLoading")) {
				return;
			}
			this.gm.MoveToPage ("PageServerList", 0.25f);
			this.mIsNetWorkErr = false;
		}
	}

	protected void Update_ExtendSlicedDimensionY(float margin = 60)
	{
		// Frame height is label height plus margin, so a 90-unit label with the default 60 gives
		// 150, with a half of 75.
		this.mExtendSlicedDimensionY = Util.LabelH(this.Label_Explain) + margin;
		this.mHalf_ExtendSlicedDimensionY = this.mExtendSlicedDimensionY / 2f;
	}

	public override string content
	{
		get
		{
			if (this.Label_Explain == null)
			{
				return string.Empty;
			}
			return this.Label_Explain.text;
		}
		set
		{
			if (this.Label_Explain != null)
			{
				this.Label_Explain.text = value;
				this.mIsChangeExplain = true;
			}
		}
	}
}
