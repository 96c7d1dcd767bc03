/*
 * Builds one row object per enabled achievement, sorts the rows into three category lists by their
 * numeric type, and shows one category at a time as a vertical column. Awake creates and fills the
 * rows once. willAppear later refreshes their text by finding each row again through typeIndexDic,
 * so it relies on Awake having run over the same enabled set. setContent moves the chosen category
 * into place, pushes the other rows off-screen, and returns the column height for the caller's
 * scroller.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementPaging : PageManager{

	private List<string> nAIDL;
	
	private tk2dTextMesh mTitle;
	
	private List<AchievementRow> aIndividual = new List<AchievementRow>();
	private int aIn;
	private List<AchievementRow> aTown = new List<AchievementRow>();
	private int aTw;
	private List<AchievementRow> aPeculiar = new List<AchievementRow>();
	private int aPec;
	
	private List<AchievementRow> aNow = new List<AchievementRow>();
	
	/// <summary>
	/// Maps an achievement type to the row's index inside its category list, so each type may
	/// appear only once; Dictionary.Add throws if a second enabled row has the same type.
	/// </summary>
	private Dictionary<int, int>  typeIndexDic = new Dictionary<int, int>();
	
	
	/// <summary>
	/// Vertical step between rows; top is the y of the first row, so row 2 sits at -90 + -90 * 2 =
	/// -270.
	/// </summary>
	private int interval = -90;
	private int top = -90;
	
	void Awake () {
		nAIDL = Util.Explude(AchievementManager.select("achievement_nAID"), "/");
		foreach(string nAID in nAIDL) {
			string content = AchievementManager.select("achievement_" + nAID);
			AchievementRow pos = null;
			GameObject achievementRow = (GameObject)Instantiate(Resources.Load("04_PagePrefab/DailyQuest/AchievementRow")) as GameObject;			
			pos = achievementRow.AddComponent("AchievementRow") as AchievementRow;
			pos.setContent(content, AchievementManager.select("achievement_a_work_" + nAID), AchievementManager.select("achievement_a_finish_" + nAID));
			pos.transform.parent = this.transform;
			pos.transform.localScale = new Vector3(1,1,1);
			// The row is loaded and filled before this check, so a disabled achievement is still
			// instantiated and then destroyed.
			if(!AchievementManager.is_enable(nAID)) {
				Destroy(achievementRow);
				continue;
			}
			int type = int.Parse(pos.type);
			// Types 1 to 8 go to the first list, 9 to 15 (and any type of 0 or less) to the
			// second, and 16 to 21 to the third; a type above 21 stays a child at its prefab
			// position but joins no list.
			if(type > 0 & type <= 8) {
				aIndividual.Add(pos);
				typeIndexDic.Add(type, aIn);
				aIn++;
			}else if(type <= 15) {
				aTown.Add(pos);
				typeIndexDic.Add(type, aTw);
				aTw++;
			}else if(type <= 21) {
				aPeculiar.Add(pos);
				typeIndexDic.Add(type, aPec);
				aPec++;
			}
		}
	}
	
	void Start () {
		
	}
	
	override public void willAppear() {
		nAIDL = Util.Explude(AchievementManager.select("achievement_nAID"), "/");
		foreach(string nAID in nAIDL) {
			string content = AchievementManager.select("achievement_" + nAID);
			List<string> fields = Util.Explude(content, "/");
			AchievementRow pos = null;
			if(!AchievementManager.is_enable(nAID)) {
				continue;
			}
			int type = int.Parse(fields[4]);
			if(type > 0 & type <= 8) {
				pos = aIndividual[typeIndexDic[type]];
			}else if(type <= 15) {
				pos = aTown[typeIndexDic[type]];
			}else if(type <= 21) {
				pos = aPeculiar[typeIndexDic[type]];
			}
			pos.setContent(content, AchievementManager.select("achievement_a_work_" + nAID), AchievementManager.select("achievement_a_finish_" + nAID));
		}
	}
	
	void Update () {
		
	}
	
	public int setContent(string title, string type) {
		int a = 0;
		int b;
		switch(type) {
			case "1":
				foreach(AchievementRow aRow in aTown) {
					hide(aRow);
				}
				foreach(AchievementRow aRow in aPeculiar) {
					hide(aRow);
				}
				for(int i = 0; i < aIndividual.Count; i++) {
					show(aIndividual[i], i);
				}
				a = aIndividual.Count;
				break;
			case "2":
				foreach(AchievementRow aRow in aIndividual) {
					hide(aRow);
				}
				foreach(AchievementRow aRow in aPeculiar) {
					hide(aRow);
				}
				for(int i = 0; i < aTown.Count; i++) {
					show(aTown[i], i);
				}
				a = aTown.Count;
				break;
			case "3":
				foreach(AchievementRow aRow in aIndividual) {
					hide(aRow);
				}
				foreach(AchievementRow aRow in aTown) {
					hide(aRow);
				}
				for(int i = 0; i < aPeculiar.Count; i++) {
					show(aPeculiar[i], i);
				}
				a = aPeculiar.Count;
				break;
		}
		// Returns a negative height: three shown rows give -90 * 3 = -270.
		b = interval * a;
		return b;
	}
	
	private void show(AchievementRow aRow, int num) {
		aRow.transform.localPosition = new Vector3(0, top + interval * num, 0);
	}
	
	private void hide(AchievementRow aRow) {
		Vector3 hide = aRow.transform.localPosition;
		hide.x = 3000;
		aRow.transform.localPosition = hide;
	}
}
