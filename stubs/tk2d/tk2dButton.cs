// Stand-in for the tk2d asset package (2D Toolkit): tk2dButton. No touch reaches it: the host
// presses it with Press(), which does what a tap does on the real button.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);

	public event ButtonHandlerDelegate ButtonDownEvent;
	public event ButtonHandlerDelegate ButtonUpEvent;
	public event ButtonHandlerDelegate ButtonPressedEvent;
#pragma warning disable 67 // raised while a button is held down, which a tap never is
	public event ButtonHandlerDelegate ButtonAutoFireEvent;
#pragma warning restore 67

	public Camera viewCamera;
	public GameObject targetObject;
	public string messageName = "";
	public float targetScale = 1.1f;
	public string buttonDownSprite, buttonUpSprite, buttonPressedSprite;
	public AudioClip buttonDownSound, buttonUpSound, buttonPressedSound;

	string mDown, mUp, mPressed;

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
		tk2dBaseSprite[] sprites = GetComponents<tk2dBaseSprite>();
		tk2dBaseSprite sprite = sprites.Length > 0 ? sprites[0] : null;
		Show(sprite, mDown);
		if (ButtonDownEvent != null) ButtonDownEvent(this);
		Show(sprite, mPressed);
		if (ButtonPressedEvent != null) ButtonPressedEvent(this);
		Show(sprite, mUp);
		if (ButtonUpEvent != null) ButtonUpEvent(this);
		if (targetObject != null && !string.IsNullOrEmpty(messageName))
			targetObject.SendMessage(messageName, SendMessageOptions.DontRequireReceiver);
	}
	static void Show(tk2dBaseSprite sprite, string name)
	{
		if (sprite != null && !string.IsNullOrEmpty(name)) sprite.spriteId = sprite.GetSpriteIdByName(name);
	}
}
