/*
 * Drag-scrolls this object vertically. Update either steps a MoveToPosY animation or follows mouse
 * button 0 inside the touch rect. Every move goes through elapsedY, which clamps the offset to
 * 0..limitY and places the object at its base Y plus that offset. Callers set DimensionY and call
 * Comit to fix the limit, and call init to make the current position the new base.
 */
using UnityEngine;

// 세로 스크롤 : touchArea 위에서 끌면 이 오브젝트가 0 ~ limitY 사이로 움직이고,
// Delegate(페이지나 팝업)의 Touch_Move / Touch_End 를 부른다.
public class Scroller : MonoBehaviour
{
	private const float MOVED_DISTANCE = 10f;

	public bool enable;
	// 넘겨받을 때 그 콜라이더의 화면 사각형을 기억한다 : 넘긴 쪽은 바로 지운다.
	public GameObject touchArea
	{
		set
		{
			// Stores the collider bounds as a screen-space rect taken through Camera.main, so
			// later presses are tested in pixels; with no collider or no camera the previous rect
			// stays.
			Collider area = value == null ? null : value.GetComponent<Collider>();
			Camera cam = Camera.main;
			if (area == null || cam == null) return;
			Vector3 min = cam.WorldToScreenPoint(area.bounds.min);
			Vector3 max = cam.WorldToScreenPoint(area.bounds.max);
			touchAreaLocalRect = new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
		}
	}
	public Rect touchAreaLocalRect;
	public PageManager Delegate;
	public Void_Delegate Delegate_AnimationEnd;

	public float DimensionY;
	public float limitY;
	public float mElapsed_y;
	public bool isTouchMoved;

	private float mBaseY;
	private bool mIsTouching;
	private bool mIsMoved;
	private float mLastMouseY;
	private float mMovedDistance;

	private float mTargetY;
	private float mSpeed;

	public float elapsedY
	{
		get { return mElapsed_y; }
		set
		{
			mElapsed_y = Mathf.Clamp(value, 0f, Mathf.Max(limitY, 0f));
			Apply();
		}
	}

	public void init()
	{
		// Subtracting the current offset makes the base the position at offset 0, so init puts the
		// object back there.
		mBaseY = transform.localPosition.y - mElapsed_y;
		mElapsed_y = 0f;
		mSpeed = 0f;
		mIsTouching = false;
		mIsMoved = false;
		isTouchMoved = false;
		Apply();
	}

	// 내용의 높이로 움직일 수 있는 한계를 정한다.
	public void Comit()
	{
		limitY = Mathf.Max(DimensionY, 0f);
		elapsedY = mElapsed_y;
	}

	public bool isMovedScroll()
	{
		return mIsMoved;
	}

	// 0 ~ 1
	public float Progress()
	{
		// With limitY 200 and an offset of 50 this gives 0.25; with no room to scroll it reports
		// 1.
		return limitY <= 0f ? 1f : mElapsed_y / limitY;
	}

	// speed 가 있으면 움직이기 시작하고 true(끝나면 Delegate_AnimationEnd), 없으면 바로 옮기고 false.
	public bool MoveToPosY(float y, float speed)
	{
		y = Mathf.Clamp(y, 0f, Mathf.Max(limitY, 0f));
		// Zero speed, or a target within 0.01 of the current offset, jumps at once; for example,
		// with limitY 200, MoveToPosY(250, 0) lands at 200 and returns false.
		if (speed <= 0f || Mathf.Abs(y - mElapsed_y) < 0.01f)
		{
			elapsedY = y;
			return false;
		}
		mTargetY = y;
		mSpeed = speed;
		return true;
	}

	// 누른 곳이 끄는 영역 안인가 (영역을 모르면 어디서나).
	private bool IsInTouchArea(Vector3 screenPos)
	{
		if (touchAreaLocalRect.width <= 0f || touchAreaLocalRect.height <= 0f) return true;
		return touchAreaLocalRect.Contains(new Vector2(screenPos.x, screenPos.y));
	}

	private void Apply()
	{
		Vector3 v = transform.localPosition;
		v.y = mBaseY + mElapsed_y;
		transform.localPosition = v;
	}

	void Update()
	{
		// While an animation runs, touch input is skipped. The end delegate is cleared before it
		// is called, so the handler may start another move.
		if (mSpeed > 0f)
		{
			float step = mSpeed * Time.deltaTime;
			float d = mTargetY - mElapsed_y;
			elapsedY = Mathf.Abs(d) <= step ? mTargetY : mElapsed_y + Mathf.Sign(d) * step;
			if (mElapsed_y == mTargetY)
			{
				mSpeed = 0f;
				Void_Delegate end = Delegate_AnimationEnd;
				Delegate_AnimationEnd = null;
				if (end != null) end();
			}
			return;
		}

		if (!enable) return;

		float mouseY = Input.mousePosition.y;
		if (Input.GetMouseButtonDown(0))
		{
			mIsTouching = IsInTouchArea(Input.mousePosition);
			mIsMoved = false;
			mMovedDistance = 0f;
			mLastMouseY = mouseY;
		}
		else if (mIsTouching && Input.GetMouseButton(0))
		{
			float dy = mouseY - mLastMouseY;
			mLastMouseY = mouseY;
			isTouchMoved = dy != 0f;
			if (isTouchMoved)
			{
				mMovedDistance += Mathf.Abs(dy);
				// Movement adds up over one press: moves of 4, 4 and 3 pixels reach 11, which
				// passes 10 and marks the press as moved.
				if (mMovedDistance > MOVED_DISTANCE) mIsMoved = true;
				elapsedY = mElapsed_y + dy;
				if (Delegate != null) Delegate.Touch_Move();
			}
		}
		else if (mIsTouching && Input.GetMouseButtonUp(0))
		{
			mIsTouching = false;
			isTouchMoved = false;
			if (Delegate != null) Delegate.Touch_End();
		}
	}
}
