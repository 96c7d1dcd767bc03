/*
 * Uses the same state-driven claim button as the daily award row, but for a daily quest with a
 * string id and an extra finish label. Update repaints from state every frame, and a click in
 * state 1 plays a sound and posts the reward request.
 */
using UnityEngine;

public class DailyQuestRow : PageManager {
	
	public string id = string.Empty;
	public tk2dTextMesh mQuestName;
	public tk2dTextMesh mQuestFinish;
	public tk2dTextMesh mQuestAward;
	
	public string type;
	
	public tk2dSprite mButtonReceive;
	private tk2dButton mButton;
	
	public int state = 1;//0:未完成1:领取2:已领取

	void Awake () {
		mQuestName = Util.FindComponent<tk2dTextMesh> (gameObject, "01_Text_QuestName", false);
		mQuestFinish = Util.FindComponent<tk2dTextMesh> (gameObject, "02_Text_QuestFinish", false);
		mQuestAward = Util.FindComponent<tk2dTextMesh> (gameObject, "03_Text_QuestAward", false);
		mButtonReceive = Util.FindComponent<tk2dSprite> (gameObject, "04_Button_Receive", false);
		mButton = Util.FindComponent<tk2dButton>(gameObject, "04_Button_Receive", false);
	}

	void start () {
		changeImg();
	}
	
	/// <summary>
	/// Only state 1 gets a targetScale of 1.1; states 0 and 2 use 1.0.
	/// </summary>
	private void changeImg () {
		switch(state){
			case 0:
				mButtonReceive.spriteId = mButtonReceive.GetSpriteIdByName ("01_QuestMission_perfrom02");
				mButtonReceive.GetComponentInChildren<tk2dTextMesh>().text = "未完成";
				mButton.targetScale = 1.0f;
				break;
			case 1:
				mButtonReceive.spriteId = mButtonReceive.GetSpriteIdByName ("01_QuestMission_perfrom05");
				mButtonReceive.GetComponentInChildren<tk2dTextMesh>().text = "领取";
				mButton.targetScale = 1.1f;
				break;
			case 2:
				mButtonReceive.spriteId = mButtonReceive.GetSpriteIdByName ("01_QuestMission_perfrom04");
				mButtonReceive.GetComponentInChildren<tk2dTextMesh>().text = "已领取";
				mButton.targetScale = 1.0f;
				break;
		}
	}
	
	private void clickButton () {
		switch(state){
			case 0:
				break;
			// States 0 and 2 ignore the click.
			case 1:
			SoundManager.Play("button_Touch", 0f);
				PageDailyQuest p = GameObject.FindGameObjectWithTag ("PageDailyQuest").GetComponent<PageDailyQuest> ();
				p.missionState = 1;
				// Sent as mission_type 1 with the id string as given, where the award row sends
				// type 2 with its integer id.
				WWWForm param = Util.Post(new string[] {"do", "mission_day_reward", "mission_type", "1", "mission_id", id, "request", "crystal"});
				gm.URL(param, "/index.php");
				break;
			case 2:
				break;
		}
	}
	
	void Update () {
		changeImg();
	}
	
	/// <summary>
	/// Called back after a successful request; the next Update shows the claimed look.
	/// </summary>
	public override void success_Recv_Data() {
		state = 2;
	}
}
