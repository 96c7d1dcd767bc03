// Stand-in for the tk2d asset package (2D Toolkit): tk2dButton. No touch reaches it: the host
// presses it with Press(), which does what a tap does on the real button, or holds it with Down()
// and lets it go with Up() (while held with the finger on it, it fires ButtonAutoFireEvent each frame).
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);

	public event ButtonHandlerDelegate ButtonDownEvent;
	public event ButtonHandlerDelegate ButtonUpEvent;
	public event ButtonHandlerDelegate ButtonPressedEvent;
	public event ButtonHandlerDelegate ButtonAutoFireEvent;

	public Camera viewCamera;
	public GameObject targetObject;
	public string messageName = "";
	public float targetScale = 1.1f;
	public string buttonDownSprite, buttonUpSprite, buttonPressedSprite;
	public AudioClip buttonDownSound, buttonUpSound, buttonPressedSound;

	string mDown, mUp, mPressed;
	bool mHeld;

	// Takes up the sprite names set for the button's states (an empty name: no change of sprite).
	public void UpdateSpriteIds()
	{
		mDown = buttonDownSprite;
		mUp = buttonUpSprite;
		mPressed = buttonPressedSprite;
	}

	void Start() { UpdateSpriteIds(); }

	// Host side: a tap on the button (a disabled one doesn't react). Raises ButtonDownEvent, ButtonPressedEvent and
	// ButtonUpEvent, then sends messageName to targetObject, showing the state sprites on the way.
	public void Press()
	{
		if (!enabled) return;
		tk2dBaseSprite sprite = Sprite();
		Show(sprite, mDown);
		if (ButtonDownEvent != null) ButtonDownEvent(this);
		Show(sprite, mPressed);
		if (ButtonPressedEvent != null) ButtonPressedEvent(this);
		Show(sprite, mUp);
		if (ButtonUpEvent != null) ButtonUpEvent(this);
		if (targetObject != null && !string.IsNullOrEmpty(messageName))
			targetObject.SendMessage(messageName, SendMessageOptions.DontRequireReceiver);
	}

	// Host side: a finger goes down on the button and stays.
	public void Down()
	{
		if (!enabled) return;
		mHeld = true;
		Show(Sprite(), mDown);
		if (ButtonDownEvent != null) ButtonDownEvent(this);
	}

	void Update()
	{
		if (mHeld && FingerOn() && ButtonAutoFireEvent != null) ButtonAutoFireEvent(this);
	}

	// Host side: the finger held on the button lifts; it presses the button only where it is still on it.
	public void Up()
	{
		if (!mHeld) return;
		mHeld = false;
		bool on = FingerOn();
		Show(Sprite(), mUp);
		if (on && ButtonPressedEvent != null) ButtonPressedEvent(this);
		if (ButtonUpEvent != null) ButtonUpEvent(this);
		if (on && targetObject != null && !string.IsNullOrEmpty(messageName))
			targetObject.SendMessage(messageName, SendMessageOptions.DontRequireReceiver);
	}

	bool FingerOn() { return Physics.Pointed != null && Physics.Pointed.gameObject == gameObject; }

	tk2dBaseSprite Sprite()
	{
		tk2dBaseSprite[] sprites = GetComponents<tk2dBaseSprite>();
		return sprites.Length > 0 ? sprites[0] : null;
	}

	static void Show(tk2dBaseSprite sprite, string name)
	{
		if (sprite != null && !string.IsNullOrEmpty(name)) sprite.spriteId = sprite.GetSpriteIdByName(name);
	}
}
