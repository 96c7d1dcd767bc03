using UnityEngine;



public class PopUp_Handler : MonoBehaviour {
	
	/*
	 *이 클래스는 팝업 구현을 위한 클래스.
	 * */
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	private void PupUp_OnlyBlockWindow(){

		TouchBlockWindow();
	}

	/// <summary>
	/// Called by name through SendMessage from GamePlayView, so renaming it breaks those calls.
	/// </summary>
	private void PupUp_FadeMainWindow(){

		TouchBlockWindow();
		ActiveFadeWindow("MainWindow");
	}
	
	private void PupUp_FadeGamePlayView(){
		TouchBlockWindow();
		ActiveFadeWindow("GamePlayViewWindow");
	}

	private void TouchBlockWindow(){
	}

	private void ActiveFadeWindow(string controlWindow_TagName) {	

		GameObject getObj = null;		
		getObj = GameObject.FindWithTag(controlWindow_TagName);	//서브윈도우 타그를 이용하여 명령전달.

		// Without a StartFadeInOut receiver, SendMessage logs an error by default.
		getObj.SendMessage("StartFadeInOut");
	}
}
