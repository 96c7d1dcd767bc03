/*
 * Button messages reach ok, cancel or close; each runs its delegate when one is set and otherwise
 * calls gm.HidePopUp(true, null). close routes through cancel, so a tap outside and the cancel
 * button behave the same.
 */
using UnityEngine;

// 모든 팝업의 기반. 페이지와 같은 가상 함수에 더해 제목/내용/확인 문구와 확인/취소 델리게이트를 가진다.
// 씬의 버튼이 ok / cancel / close 메시지를 보낸다.
public class PopManager : PageManager
{
	public Confirm_Delegate confirm_delegate;
	public Cancel_Delegate cancel_delegate;
	public Void_Delegate m_Ok_Delegate;
	public Void_Delegate m_Cancel_Delegate;

	public bool mIsNetWorkErr;
	public float OffsetY;

	protected PageManager mNowPage;
	public PageManager NowPage
	{
		get { return mNowPage; }
		set { mNowPage = value; }
	}

	/// <summary>
	/// Start as empty strings, not null.
	/// </summary>
	private string mTitle = string.Empty, mContent = string.Empty, mConfirm = string.Empty;
	public virtual string title
	{
		get { return mTitle; }
		set { mTitle = value; }
	}
	public virtual string content
	{
		get { return mContent; }
		set { mContent = value; }
	}
	public virtual string confirm
	{
		get { return mConfirm; }
		set { mConfirm = value; }
	}
	public string cancelLabel;

	public override void CheckTutorial()
	{
		if (mTutorial == null)
		{
			GameObject go = GameObject.Find("TutorialManager");
			if (go != null) mTutorial = go.GetComponent<TutorialManager>();
		}
		if (mTutorial != null) mTutorial.CheckCurPageTutorial("Pop");
	}

	public virtual void willDisappear() { }

	public virtual void ok()
	{
		// With confirm_delegate set, ok does not hide the popup; the delegate must do that itself
		// if the popup should close.
		if (confirm_delegate != null) confirm_delegate();
		else gm.HidePopUp(true, null);
	}

	public virtual void cancel()
	{
		if (cancel_delegate != null) cancel_delegate();
		else gm.HidePopUp(true, null);
	}

	public virtual void close()
	{
		cancel();
	}
}
