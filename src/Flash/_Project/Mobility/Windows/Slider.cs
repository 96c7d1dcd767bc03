/*
 * Dragging moves the knob by the pointer's x movement, so the ratio changes by dx / Limit: with
 * Limit 200, a 50 px drag from 0.5 gives 0.75. A drag starts on the button's down event and ends
 * once mouse button 0 is released.
 */
using UnityEngine;

// 버튼을 가로로 끄는 슬라이더 : 0 ~ Limit 사이 위치의 비율을 Delegate_TouchMoved 로 알린다.
public class Slider : MonoBehaviour
{
	public delegate void TouchMovedDelegate(float ratio);

	public tk2dButton Button;
	public Vector3 ButtonInitLocalPos;
	public float Limit;
	public TouchMovedDelegate Delegate_TouchMoved;

	private bool mIsDragging;
	private float mLastMouseX;
	private float mRatio;

	public void Init()
	{
		SetRatio(0f);
		if (Delegate_TouchMoved != null) Delegate_TouchMoved(mRatio); // the page's count follows the knob
		if (Button != null)
		{
			// Removing before adding keeps repeated Init calls from subscribing ButtonDown twice.
			Button.ButtonDownEvent -= ButtonDown;
			Button.ButtonDownEvent += ButtonDown;
		}
	}

	public void Max()
	{
		// Moves the knob without calling Delegate_TouchMoved, so the listener must update itself.
		SetRatio(1f);
	}

	public void SetRatio(float ratio)
	{
		mRatio = Mathf.Clamp01(ratio);
		if (Button != null)
		{
			Vector3 v = ButtonInitLocalPos;
			v.x += Limit * mRatio;
			Button.transform.localPosition = v;
		}
	}

	private void ButtonDown(tk2dButton sender)
	{
		mIsDragging = true;
		mLastMouseX = Input.mousePosition.x;
	}

	void Update()
	{
		if (!mIsDragging) return;
		if (!Input.GetMouseButton(0))
		{
			mIsDragging = false;
			return;
		}
		float dx = Input.mousePosition.x - mLastMouseX;
		mLastMouseX = Input.mousePosition.x;
		// A Limit of zero or less would divide by zero, so no movement is applied.
		if (dx == 0f || Limit <= 0f) return;
		SetRatio(mRatio + dx / Limit);
		if (Delegate_TouchMoved != null) Delegate_TouchMoved(mRatio);
	}
}
