/*
 * Drags a scroll image vertically. Pressing the tk2d scroll-area button arms dragging and computes
 * upper and lower limits from the start position, the content size and the distance between the
 * max and min marker objects. Each frame DragObject converts mouse movement to world space,
 * applies only the y change to the image, and clamps it between the two limits. Releasing the
 * mouse button ends the drag.
 */
using UnityEngine;

public class Scroll : MonoBehaviour {
	public GameObject m_Button_Scroll_Area;
	public GameObject m_Scroll_Image;
	public GameObject m_Scroll_MaxPosition;
	public GameObject m_Scroll_MinPoaition;
	public Vector2 m_Scroll_Demention;
	public Vector3 m_Start_ScrollImg_Position;
	Vector3 startPos, endPos, targetPos;
	bool isClicked, isTouchInArea;
	Vector3 maxScrollArea_Bottom,maxScrollArea_Top;
	// Use this for initialization
	void Start () {
	
		isClicked = false;
		isTouchInArea = false;
		startPos = Vector3.zero;
		endPos = Vector3.zero;
		targetPos = Vector3.zero;
		maxScrollArea_Bottom = Vector3.zero;
		
		tk2dButton ScrollAreaButton = m_Button_Scroll_Area.GetComponent<tk2dButton>();
		// A drag can only begin after this button-down event has set isTouchInArea.
		ScrollAreaButton.ButtonDownEvent += StartScroll;
	}
	
	// Update is called once per frame
	void Update () {
		DragObject();
	}
	
		void DragObject()
	{
		//터치 스크롤바의 시작점과 끝 지점
		if (Input.GetMouseButtonDown(0) && isTouchInArea)
		{
			startPos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
			isClicked = true;
		}
		
		if (isClicked)
		{
			if (Input.GetMouseButton(0))
			{
				endPos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
			}
			// Uses the change since the previous frame and then advances startPos, so the image
			// follows the pointer step by step. Once the button is no longer held, endPos stops
			// updating and the change becomes zero.
			targetPos = (endPos - startPos);
			startPos = endPos;
			
			targetPos = new Vector3(0, targetPos.y,0);
			m_Scroll_Image.transform.position += targetPos;
			
			//m_Scroll_Image가 touch한계값인 maxScrollArea_Bottom보다 커질경우.
			if(maxScrollArea_Bottom.y < m_Scroll_Image.transform.position.y)
			{
				// Rebuilds the limit from the image's current x and z so that clamping forces only
				// y.
				maxScrollArea_Bottom = new Vector3(m_Scroll_Image.transform.position.x,maxScrollArea_Bottom.y,m_Scroll_Image.transform.position.z);
				m_Scroll_Image.transform.position = maxScrollArea_Bottom;
			}
			
			//m_Scroll_Image가 touch한계값인 maxScrollArea_Top보다 작을경우.
			if(maxScrollArea_Top.y > m_Scroll_Image.transform.position.y)
			{
				maxScrollArea_Top = new Vector3(m_Scroll_Image.transform.position.x,maxScrollArea_Top.y,m_Scroll_Image.transform.position.z);
				m_Scroll_Image.transform.position = maxScrollArea_Top;
			}
		}
		
		if(Input.GetMouseButtonUp (0))
		{
			isTouchInArea = false;
			isClicked = false;
		}
	}

	void StartScroll(tk2dButton sender)
	{
		isTouchInArea = true;
		
		//Scroll Demention.y값에 부호가 -인지 확인.
		if(m_Scroll_Demention.y < 0)
			m_Scroll_Demention.y *= -1;
		
		
		// Only the y part of this distance is used, as the scale for both margins below.
		Vector3 scroll_area = EventManager.Area_Length(m_Scroll_MaxPosition,m_Scroll_MinPoaition);
		
		//이동할 수 있는 상하 값 범위 계산.
		maxScrollArea_Top.y 	= m_Start_ScrollImg_Position.y - ( scroll_area.y*0.2f);
		// Example: with start y 0, dimension 100 and area y 50, the top limit is -10 and the
		// bottom limit is 100 - 85 = 15. The image's y then stays within -10 to 15.
		maxScrollArea_Bottom.y  = m_Start_ScrollImg_Position.y + ( m_Scroll_Demention.y ) - (scroll_area.y*1.7f);
	}
}
