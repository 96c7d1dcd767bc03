/*
 * Shows one achievement row whose button look depends on state: 0, 1 and 2 each get their own
 * sprite, label text and target scale. Only state 1 acts on a click. That click sets the
 * achievement page's missionState and posts an achievement_reward request carrying this row's id
 * through gm.URL. success_Recv_Data then moves the row to state 2.
 */
using UnityEngine;
using static GM;

public class AchAward : PageManager 
{
	public tk2dTextMesh mQuestName;
	public tk2dTextMesh mQuestAward;
	public tk2dSprite mButtonReceive;
	tk2dButton mButton;
	public int id;
	public int state = 1;

	void Awake () 
	{
		mQuestName = Util.FindComponent<tk2dTextMesh>(gameObject, "01_Text_QuestName");
		mQuestAward = Util.FindComponent<tk2dTextMesh>(gameObject, "02_Text_QuestAward");
		mButtonReceive = Util.FindComponent<tk2dSprite>(gameObject, "03_Button_Receive");
		mButton = Util.FindComponent<tk2dButton>(gameObject, "03_Button_Receive");
	}
	
	void start () 
	{

	}

	private void changeImg()
	{
		// A state outside 0 to 2 leaves the button untouched; only state 1 enlarges its target
		// scale to 1.1.
		switch (state) {
		case 0:
			mButtonReceive.spriteId = mButtonReceive.GetSpriteIdByName("01_QuestMission_perfrom02");
			mButtonReceive.GetComponentInChildren<tk2dTextMesh>().text = "未完成";
			mButton.targetScale = 1.0f;
			break;
		case 1:
			mButtonReceive.spriteId = mButtonReceive.GetSpriteIdByName("01_QuestMission_perfrom05");
			mButtonReceive.GetComponentInChildren<tk2dTextMesh>().text = "领取";
			mButton.targetScale = 1.1f;
			break;
		case 2:
			mButtonReceive.spriteId = mButtonReceive.GetSpriteIdByName("01_QuestMission_perfrom04");
			mButtonReceive.GetComponentInChildren<tk2dTextMesh>().text = "已领取";
			mButton.targetScale = 1.0f;
			break;
		default:
			break;
		}
	}

	private void clickButton()
	{
		switch (state) {
		case 0:
			break;
		case 1:
			// Needs an active object tagged PageAchievement that carries a PageAchievement
			// component.
			PageAchievement page = GameObject.FindGameObjectWithTag("PageAchievement").GetComponent<PageAchievement>();
			page.missionState = 1;
			WWWForm form = Util.Post("do", "achievement_reward", "achievement_type", "1", "achievement_id", id.ToString(), "request", "inS");		
			gm.URL(form, "/index.php");
			break;
		case 2:
			break;
		default:
			break;
		}
	}

	void Update () 
	{
		
	}

	public override void success_Recv_Data ()
	{
		state = 2;
	}
}
