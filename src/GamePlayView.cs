/*
 * Moves this view sideways between a lobby at x = 0, a quest screen at x = -800 and a temple at x
 * = -4000 using iTween. Each move first asks event_Window to fade, then records the new place
 * through HeroManager. BackButton reads that stored place to decide where to return.
 */
using UnityEngine;
using System.Collections.Generic;

public class GamePlayView : MonoBehaviour {

	public UnityEngine.GameObject event_Window;
	public float fadeTime = 0.3f;
	public UnityEngine.Object[] views = new Object[10];
	public tk2dTextMesh[] texts = new tk2dTextMesh[10];
	private string heroLocationName;


	private int frame;


	private static Dictionary<string, int> stringIndexTable;

	void Awake() {
	}

	// Use this for initialization
	void Start () {
		UpdateData();
	}

	public void UpdateData() {
		
	}

	public void BackButton() {

		GameObject getObj = null;		
		getObj = GameObject.FindWithTag("GamePlayView");
		
		// The x position of the object tagged "GamePlayView" decides the branch.
		if(getObj.transform.position.x == 0){//main에서 버튼  클릭시 main 윈도우 fade 충돌.
			event_Window.SendMessage("PupUp_FadeMainWindow");
		}
		else{
			event_Window.SendMessage("PupUp_FadeGamePlayView");
			//헤르의 전재 위치를 알아내서 리턴 장소로 간다.
			heroLocationName = HeroManager.instance.Load_HeroLocationName();
			Hero_ReturnLocation(heroLocationName);
		}
	}

	void MoveToQuest(){

		event_Window.SendMessage("PupUp_FadeGamePlayView");

		// A time of 0 with a delay of fadeTime makes the object jump to x = -800 after fadeTime
		// seconds instead of sliding there.
		iTween.MoveTo(this.gameObject, iTween.Hash("delay", fadeTime, "x", -800, "easeType", "linear", "time", 0));

		HeroManager.instance.Save_HeroLocation("01_Quest");
	}

	void MoveToTemple(){
		
		event_Window.SendMessage("PupUp_FadeGamePlayView");
		
		iTween.MoveTo(this.gameObject, iTween.Hash("delay", fadeTime, "x", -4000, "easeType", "linear", "time", 0));

		HeroManager.instance.Save_HeroLocation("05_Temple");
	}

	//로비로 리턴
	void Hero_ReturnLocation(string locationName){

		// Only the quest and temple places move back to x = 0 and store the lobby. The lobby or
		// any other name changes nothing.
		switch (locationName) {

		case "00_Hero_Lobby":
			break;

		case "01_Quest":
			iTween.MoveTo(this.gameObject, iTween.Hash("delay", fadeTime, "x", 0, "easeType", "linear", "time", 0));
			
			HeroManager.instance.Save_HeroLocation("00_Hero_Lobby");
			break;

		case "05_Temple":
			iTween.MoveTo(this.gameObject, iTween.Hash("delay", fadeTime, "x", 0, "easeType", "linear", "time", 0));
			
			HeroManager.instance.Save_HeroLocation("00_Hero_Lobby");
			break;
		}
	}
}
