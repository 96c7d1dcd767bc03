using UnityEngine;

// 결제(금화/수정 사용)를 확인하는 창.
// 부르는 쪽이 title / content 와 확인 델리게이트(confirm_delegate)를 정한다. 정하지 않으면 확인도 창을 닫는다.
// 상점은 결제 명령이 성공하면 close() 로 떠 있는 결제 창을 닫는다.
public class Pop_ConFirmPayment : PopManager
{
	tk2dTextMesh m_Text_Title;
	tk2dTextMesh m_Text_Contents;

	void Awake()
	{
		m_Text_Title	= FindComponent<tk2dTextMesh>("01_Text_Title");
		m_Text_Contents	= FindComponent<tk2dTextMesh>("02_Text_Explanation");
	}

	public override string title
	{
		get { return m_Text_Title == null ? string.Empty : m_Text_Title.text; }
		set { EventManager.Change_TextMesh(m_Text_Title, value); }
	}

	public override string content
	{
		get { return m_Text_Contents == null ? string.Empty : m_Text_Contents.text; }
		set { EventManager.Change_TextMesh(m_Text_Contents, value); }
	}

	public override void willAppear()
	{
		// The getters read back the text meshes. Text set on an earlier opening therefore stays,
		// and the defaults apply only to a mesh that is still empty.
		if(string.IsNullOrEmpty(title))
		{
			title = "确认支付";
		}//if
		if(string.IsNullOrEmpty(content))
		{
			content = "确定要支付吗?";
		}//if
	}

	public override void disappear()
	{
		// 다음에 부르는 쪽이 새로 정하도록.
		confirm_delegate = null;
		cancel_delegate = null;
	}

	public override void ok()
	{
		SoundManager.SoundPlay_ByName("button_Touch");

		// When a delegate is set it replaces the close, so the delegate decides whether the window
		// closes.
		if(confirm_delegate != null)
		{
			confirm_delegate();
		}//if
		else
		{
			close();
		}//else
	}

	public override void cancel()
	{
		// Same rule as ok: a set delegate replaces the close. No touch sound is played here.
		if(cancel_delegate != null)
		{
			cancel_delegate();
		}//if
		else
		{
			close();
		}//else
	}

	// 지금 떠 있는 결제 창을 닫는다.
	public override void close()
	{
		gm.HidePopUp(true);
	}
}//class Pop_ConFirmPayment
