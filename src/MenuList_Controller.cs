/*
 * Slides this menu sideways with iTween: one method eases it to x = -movePositionX (-515 by
 * default), the other back to x = 0, each over menuList_MoveTime seconds.
 */
using UnityEngine;

public class MenuList_Controller : MonoBehaviour {

	public GameObject event_Window;
	public float menuList_MoveTime = 0.25f;
	public float movePositionX = 515;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
	
	}

	void MoeveRight_MenuList_Right() {
		iTween.MoveTo(this.gameObject, iTween.Hash("delay", 0, "x", -movePositionX, "easeType", "EaseOutQuad", "time", menuList_MoveTime));
	}

	void MoeveRight_MenuList_Left() {
		iTween.MoveTo(this.gameObject, iTween.Hash("delay", 0, "x", 0, "easeType", "EaseOutQuad", "time", menuList_MoveTime));
	}
}
