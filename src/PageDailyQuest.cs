/*
 * Lists the daily quests and the current award in a scrolling view. Awake creates one award row,
 * plus one quest row per id in the "/"-separated "mission_work_ID" player preference. resetData
 * fills these rows from AchievementManager values keyed by those ids. The scroller and its camera
 * are turned off on disappear or while a popup is open, and back on in willAppear or when the
 * popup closes. Server replies drive a small state machine in missionState that posts the mission
 * request and then refreshes the rows.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class PageDailyQuest : PageManager
{
	private Scroller Daily_Scroller;

	public CameraControl Daily_Camera_Control;

	private GameObject Daily_Dumy_TouchArea;

	private Scroller Award_Scroller;
	
	private DailyAwardRow mAwardRow;
	
	/// <summary>
	/// Vertical spacing between quest rows, so row 2 sits at y = -210.
	/// </summary>
	private float Daily_Interval = -105f;

	/// <summary>
	/// -1 is idle. At 1, the next reply posts the mission request and moves to 2; at 2, the next
	/// reply refreshes the rows and goes back to -1.
	/// </summary>
	public int missionState = -1;

	private List<DailyQuestRow> mDailyQuestRow = new List<DailyQuestRow>();

	private void Awake()
	{
		this.Daily_Scroller = Util.AddComponent<Scroller>(base.gameObject, "01_Quest_Scroll");

		this.Daily_Dumy_TouchArea = Util.FindComponent<GameObject>(base.gameObject, "06_Scroll_TouchArea", false);

		this.Daily_Camera_Control = base.AddComponent<CameraControl>("07_Camera_Scroll");
		
		this.dailyInit(this.Daily_Scroller, this.Daily_Camera_Control);

		
		this.Award_Scroller = Util.AddComponent<Scroller>(base.gameObject, "01_Award_Scroll");

		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("04_PagePrefab/DailyQuest/DailyAwardRow")) as GameObject;

		this.mAwardRow = gameObject.AddComponent("DailyAwardRow") as DailyAwardRow;

		this.mAwardRow.transform.parent = this.Award_Scroller.transform;

		this.mAwardRow.transform.localPosition = new Vector3(0f, -10f, 0f);

		List<string> list = Util.Explude(PlayerPrefs.GetString("mission_work_ID"), "/");

		for(int i = 0; i < list.Count; i++)
		{
			DailyQuestRow dailyQuestRow = null;

			GameObject gameObject2 = UnityEngine.Object.Instantiate(Resources.Load("04_PagePrefab/DailyQuest/DailyQuestRow")) as GameObject;

			dailyQuestRow = gameObject2.AddComponent("DailyQuestRow") as DailyQuestRow;

			dailyQuestRow.transform.parent = this.Daily_Scroller.transform;

			dailyQuestRow.transform.localPosition = new Vector3(0f, this.Daily_Interval * (float)i, 0f);

			this.mDailyQuestRow.Add(dailyQuestRow);
		}
		this.resetData();
	}

	public override void willAppear()
	{	
		this.Init_Camera_Scroll(this.Daily_Scroller, this.Daily_Camera_Control, this.Daily_Dumy_TouchArea);
		
		// Scroll extent is ten row spacings, 10 * 105 = 1050, whatever the actual row count.
		this.InitScrollHeight(this.Daily_Scroller, -this.Daily_Interval * 10f, 341.3294f);

		this.openScroll(this.Daily_Scroller, this.Daily_Camera_Control);
		
		this.resetData();
	}
	
	/// <summary>
	/// Rows are matched to ids by index, so the row list built in Awake must hold at least as many
	/// rows as the preference now holds ids.
	/// </summary>
	public void resetData()
	{
		List<string> list = Util.Explude(PlayerPrefs.GetString("mission_work_ID"), "/");

		List<string> list2 = Util.Explude(PlayerPrefs.GetString("mission_work_ID"), "/");

		for(int i = 0; i < list.Count; i++)
		{
			DailyQuestRow dailyQuestRow = this.mDailyQuestRow[i];

			string text = AchievementManager.select("mission_" + list[i] + "type_reward");

			// Reward type codes g, m and c become their display words; any other code is shown as
			// it is.
			if(text.Equals("g"))
			{
				text = "金币";
			}
			else if(text.Equals("m"))
			{
				text = "魔能";
			}
			else if(text.Equals("c"))
			{
				text = "水晶";
			}
			string finsh = AchievementManager.select("mission_" + list[i] + "reward");

			dailyQuestRow.mQuestAward.text = this.levelReward(finsh) + text;

			dailyQuestRow.type = text;

			string mission = list2[i];

			string work = AchievementManager.select("mission" + mission + "_work");

			string finsh2 = AchievementManager.select("mission" + mission + "_finsh");

			dailyQuestRow.mQuestFinish.text = this.levelReward(work) + "/" + this.levelReward(finsh2);

			string text2 = AchievementManager.select("mission" + mission + "_isfinsh");
			
			dailyQuestRow.state = int.Parse(AchievementManager.select("mission" + mission + "_isfinsh"));

			string text3 = AchievementManager.select("mission_" + list[i] + "name");

			dailyQuestRow.mQuestName.text = text3.Replace("x", this.levelReward(AchievementManager.select("mission" + mission + "_finsh")));
			dailyQuestRow.id = list[i];
		}
		// Picks the first award whose reward_isfinsh value is not "2"; if every award reads "2",
		// the last one is shown.
		List<string> list3 = Util.Explude(PlayerPrefs.GetString("award_ID"), "/");

		string text4 = null;

		string text5 = null;

		for(int j = 0; j < list3.Count; j++)
		{
			text5 = list3[j];

			text4 = AchievementManager.select("mission" + text5 + "_reward_isfinsh");

			if(!text4.Equals("2"))
			{
				break;
			}
		}
		this.mAwardRow.mQuestName.text = AchievementManager.select("award_" + text5 + "name");

		this.mAwardRow.mQuestAward.text = AchievementManager.select("award_" + text5 + "desc");

		this.mAwardRow.state = int.Parse(text4);

		this.mAwardRow.id = int.Parse(text5);
	}
	
	/// <summary>
	/// Values above 10000 are shown in units of 10000 with a "W" suffix. 25000 has remainder 5000,
	/// so it shows one decimal as "2.5W"; 30050 has remainder 50 and shows "3W". Values of 10000 or
	/// less and non-numbers are returned unchanged.
	/// </summary>
	private string levelReward(string reward)
	{
		float num = 0f;
		if(float.TryParse(reward, out num) && int.Parse(reward) > 10000)
		{
			if(int.Parse(reward) % 10000 >= 100)
			{
				reward = (num / 10000f).ToString("0.0") + "W";
			}
			else
			{
				reward = (num / 10000f).ToString("0") + "W";
			}
		}
		return reward;
	}
	
	/// <summary>
	/// The camera object starts inactive and the scroller object hidden, while both are flagged
	/// enabled; the camera's far clip plane is set to 2000.
	/// </summary>
	private void dailyInit(Scroller scroller, CameraControl cameraControl)
	{
		cameraControl.gameObject.SetActiveRecursively(false);
		scroller.enable = true;
		scroller.gameObject.SetActive(false);
		cameraControl.Enable(true);
		cameraControl.camera.farClipPlane = 2000f;
	}

	public override void disappear()
	{	
		this.closeScroll(this.Daily_Scroller, this.Daily_Camera_Control);
	}
	
	/// <summary>
	/// Scrolling stops while a popup is open and resumes when it closes.
	/// </summary>
	public override void PopUp_appear()
	{
		this.closeScroll(this.Daily_Scroller, this.Daily_Camera_Control);
	}
	
	public override void PopUp_disappear()
	{
		this.openScroll(this.Daily_Scroller, this.Daily_Camera_Control);
	}
	
	private void closeScroll(Scroller scroller, CameraControl cameraControl)
	{
		cameraControl.Enable(false);
		scroller.enable = false;
	}
	
	private void openScroll(Scroller scroller, CameraControl cameraControl)
	{
		cameraControl.Enable(true);
		scroller.enable = true;
	}
	
	public void InitScrollHeight(Scroller scroller, float hight, float y)
	{
		scroller.DimensionY = hight;
		scroller.Comit();
		scroller.init();
		scroller.transform.localPosition = new Vector3(0f, y, 0f);
	}
	
	private void Init_Camera_Scroll(Scroller scroller, CameraControl cameraControl, GameObject touchArea)
	{
		if (touchArea != null) {
			scroller.touchArea = touchArea;
			scroller.Delegate = this;
			cameraControl.viewArea = touchArea;
			UnityEngine.Object.Destroy(touchArea);
			touchArea = null;
		}
	}
	
	public override void success_Recv_Data()
	{
		if(this.missionState == 1)
		{
			WWWForm form = Util.Post(new string[]{
				"do",
				"mission"
			});
			base.gm.URL(form, URLRequest.PHP_MISSION_DAY);
			this.missionState = 2;
		}
		else if(this.missionState == 2)
		{
			this.resetData();
			this.missionState = -1;
		}
	}

	private void MoveToBack()
	{
		base.gm.MoveToBack();
	}
}
