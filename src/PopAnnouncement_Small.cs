/*
 * Shows a small announcement popup whose title and body come from the public text fields, with the
 * window contents moved to a caller-set position while it is visible. Awake caches the two text
 * meshes, the confirm button and the contents object by child name. willAppear moves the contents
 * to PopLocation and writes both texts. disappear puts the contents back at the origin and points
 * the confirm button at this popup's "close" message.
 */
using UnityEngine;

public class PopAnnouncement_Small : PopManager
{
	private tk2dTextMesh m_Tk2dTextMesh_Text_Title;

	private tk2dTextMesh m_Tk2dTextMesh_Text_Contents;

	public string m_Text_Title;

	public string m_Text_Contents;

	public tk2dButton m_Button_Confirm;

	private Vector3 m_PopLocation;

	private GameObject m_PopWIndowContents;

	public Vector3 PopLocation
	{
		get
		{
			return this.m_PopLocation;
		}
		set
		{
			this.m_PopLocation = value;
		}
	}

	private void Awake()
	{
		this.m_Tk2dTextMesh_Text_Title = Util.FindComponent<tk2dTextMesh>(base.gameObject, "01_Text_Title", false);
		this.m_Tk2dTextMesh_Text_Contents = Util.FindComponent<tk2dTextMesh>(base.gameObject, "02_Text_Explanation", false);
		this.m_Button_Confirm = Util.FindComponent<tk2dButton>(base.gameObject, "05_Button_Confirm", false);
		this.m_PopWIndowContents = this.FindComponent<GameObject>("01_PopWIndowContents");
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public override void willAppear()
	{
		// This limit is passed to Change_TextMesh for the body text only; the title uses the
		// two-argument form.
		int maximum = 21;
		this.m_PopWIndowContents.transform.localPosition = this.PopLocation;
		EventManager.Change_TextMesh(this.m_Tk2dTextMesh_Text_Title, this.m_Text_Title);
		EventManager.Change_TextMesh(this.m_Tk2dTextMesh_Text_Contents, this.m_Text_Contents, maximum);
	}

	public override void disappear()
	{
		this.m_PopWIndowContents.transform.localPosition = new Vector3(0f, 0f, 0f);
		this.m_Button_Confirm.targetObject = base.gameObject;
		this.m_Button_Confirm.messageName = "close";
	}
}
