/*
 * Popup listing the achievements of one type, each with its completion percentage and points, and
 * sized to fit the list. setContent clears the old rows and builds one AchievementListItem per
 * achievement. It also sets mExtendSlicedDimensionY to the list height, and setHeight then uses
 * that height to resize the frame and place the title, the close button and cx around it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopAchievementDetail : PopFlexible {
	private tk2dTextMesh achievementList;
	private tk2dButton buttonClose;
	
	
	private void Awake() {
		Init();
		this.achievementList		= Util.FindComponent< tk2dTextMesh	>( this.gameObject , "07_AchievementList"   );
		this.buttonClose		= Util.FindComponent< tk2dButton	>( this.gameObject , "06_Button_Close"   );
	}
	
	
	private void Start() {
	}	
	
	private void Update() {
	}
	
	/// <summary>
	/// The three calls must run in this order, because setHeight reads the height that loadData
	/// computes.
	/// </summary>
	public void setContent(string type,string id_idx){
		removeChild();
		loadData(type,id_idx);
		setHeight();
	}
	
	// 먼저 리스트내용내용물의 높이를 구해서 타일사이즈를 조정해줌
	// 그러고 나서 그 타일사이즈에 맞춰서 다른 컴포넌트들의 위치를
	// 적절히 조정해줌.
	private void setHeight() {
		// Worked example with four items, height 120: the list top sits at 60, the title at (120 +
		// 230) / 2 - 54 = 121, cx at -90 and the close button at 136.
		Set_SlicedDimensionY();
		
		Vector3 pos1 = achievementList.transform.localPosition;
		pos1.y = mExtendSlicedDimensionY / 2f;
		achievementList.transform.localPosition = pos1;
		
		Vector3 pos2 = Text_Title.transform.localPosition;
		pos2.y = (mExtendSlicedDimensionY + 230f) / 2f - 54f;
		Text_Title.transform.localPosition = pos2;
		
		Vector3 pos3 = cx.transform.localPosition;
		pos3.y = - mExtendSlicedDimensionY/2f-30f;
		cx.transform.localPosition = pos3;
		
		Vector3 pos4 = buttonClose.transform.localPosition;
		pos4.y = (mExtendSlicedDimensionY + 230f) / 2f - 39f;
		buttonClose.transform.localPosition = pos4;
	}
	
	private void loadData(string type, string id_idx){
		// 업적번호
		List<string> my = Util.Explude( PlayerPrefs.GetString("achievement_type_"+type) , "/" );
		int atY = 0;
		
		string influence = "0";
		
		foreach(string pAr in my){
			string _select 	= AchievementManager.select("achievement_"+pAr);
			List<string> info = Util.Explude(_select, "/");
			string db_idx 	= info[1];
			string a_name 	= info[2];
			string anum 	= info[3];
			// 달성해야 할 총 업적
			string finish 	= info[5];
			string point 	= info[6];
			
			// 달성도
			string a_work 	= AchievementManager.select("achievement_a_work_"+pAr);
			
			GameObject go 	= Instantiate(Resources.Load("05_PopPrefab/00_PmcWork/AchievementListItem")) as GameObject;
			AchievementListItem listItem = go.AddComponent("AchievementListItem") as AchievementListItem;
			
			// id_idx is compared with each achievement's index. Achievements indexed below id_idx
			// count as complete, those above it count as 0%, and the equal one uses its stored
			// progress, so a target of 50 with progress 20 shows 40%.
			if(int.Parse(id_idx) > int.Parse(db_idx)){
				influence = finish;
				listItem.isFinish();
			}else if(int.Parse(id_idx) < int.Parse(db_idx)){
				influence = "0";
			}else{
				influence = a_work;
			}
			listItem.name.text = a_name + ":" + anum;
			listItem.finish.text = (float.Parse(influence) / float.Parse(finish) * 100f).ToString("0") + "%";
			listItem.point.text = point + "点";
			listItem.transform.parent = achievementList.transform;
			listItem.transform.localPosition = new Vector3(0f, -30 * atY, 0f);
			listItem.transform.localScale = new Vector3(1f, 1f, 1f);
			atY++;
		}
		
		// Each row takes 30 units, so the list height is 30 times the number of rows built.
		mExtendSlicedDimensionY = 30*atY;
	}
	
	// 자식을 다지우기...
	private void removeChild() {
		foreach(Transform child in achievementList.transform){
			Destroy(child.gameObject);
		}
	}
	
}
