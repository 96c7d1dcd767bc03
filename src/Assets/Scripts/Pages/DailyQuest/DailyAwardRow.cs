/*
 * Drives the claim button of one daily award row. Update redraws the sprite, label and target
 * scale from state every frame, clickButton posts a claim request only while state is 1, and
 * success_Recv_Data marks the row as claimed.
 */
using UnityEngine;

public class DailyAwardRow : PageManager {

	public tk2dTextMesh mQuestName;
	public tk2dTextMesh mQuestAward;
	
	public tk2dSprite mButtonReceive;
	private tk2dButton mButton;
	
	public int id;

	/// <summary>
	/// The values 0, 1 and 2 select the three button looks in changeImg; any other value leaves the
	/// button as it was.
	/// </summary>
	public int state = 1;
	
	void Awake () {
		mQuestName = Util.FindComponent<tk2dTextMesh> (gameObject, "01_Text_QuestName", false);		
		mQuestAward = Util.FindComponent<tk2dTextMesh> (gameObject, "02_Text_QuestAward", false);		
		mButtonReceive = Util.FindComponent<tk2dSprite> (gameObject, "03_Button_Receive", false);
		mButton = Util.FindComponent<tk2dButton>(gameObject, "03_Button_Receive", false);
	}
	
	void start () {
		changeImg();
	}
	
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
			case 1:
				// Needs an object tagged PageDailyQuest that carries that component; its
				// missionState is set to 1 before the request is sent.
				PageDailyQuest p = GameObject.FindGameObjectWithTag ("PageDailyQuest").GetComponent<PageDailyQuest> ();
				p.missionState = 1;
				WWWForm param = Util.Post(new string[] {"do", "mission_day_reward", "mission_type", "2", "mission_id", id.ToString(), "request", "inS"});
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
	/// Setting state to 2 is enough, because the next Update redraws the button in its claimed
	/// look.
	/// </summary>
	public override void success_Recv_Data() {
		state = 2;
	}
}
