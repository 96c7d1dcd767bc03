/*
 * Displays one achievement. setContent splits a slash-separated record into its fields, picks a
 * category title from the type, and fills the row's text meshes. resetContent then recomputes the
 * progress label as a percentage, and showDetailed passes the type and index to the detail popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementRow : PageManager {
	
	private tk2dTextMesh mLabelTitle;
	private tk2dTextMesh mLabelContent;
	private tk2dTextMesh mLabelFinish;
	private tk2dTextMesh mLabelPoint;
	
	private tk2dButton mButtonDetailed;
	
	public string m_id = string.Empty;
	public string m_id_idx = string.Empty;
	public string type = string.Empty;
	
	private string m_title = string.Empty;
	private string m_name = string.Empty;
	private string m_desc = string.Empty;
	private string m_condition = string.Empty;
	private string m_point = string.Empty;
	private string m_achievement_point = string.Empty;
	
	void Awake () { 
		mLabelTitle = Util.FindComponent<tk2dTextMesh>(gameObject, "01_Title", false);
		mLabelContent = Util.FindComponent<tk2dTextMesh>(gameObject, "02_Content", false);
		mLabelFinish = Util.FindComponent<tk2dTextMesh>(gameObject, "03_Finish", false);
		mLabelPoint = Util.FindComponent<tk2dTextMesh>(gameObject, "04_Achievement_Point", false);
		mButtonDetailed = Util.FindComponent<tk2dButton>(gameObject, "05_Button_Detailed", false);
	}
	
	void Start () {
		resetContent();
	}
	
	void Update () {
		resetContent();
	}
	
	/// <summary>
	/// Update calls this every frame, so the percentage overwrites the count text written by
	/// setContent. With 3 work done and a condition of 10 it shows 3 / 10 * 100 = 30%; zero work
	/// gives 0% without parsing the condition.
	/// </summary>
	public void resetContent() {
		string id = AchievementManager.select("achievement_a_work_" + m_id);
		float a;
		a = float.Parse(AchievementManager.select("achievement_a_work_" + m_id));
		if(a == 0) {
			mLabelFinish.text = "0%";
		}else {
			mLabelFinish.text = (a / float.Parse(m_condition) * 100).ToString("0") + "%";
		}
	}
	
	public void setContent(string content, string finish, string isFinish) {
		// The record needs at least eight fields, in this order: id, index, name, description,
		// type, condition, point and achievement point.
		List<string> nn = Util.Explude(content, "/");
		
		m_id = nn[0];
		m_id_idx = nn[1];
		m_name = nn[2];
		m_desc = nn[3];
		type = nn[4];
		m_condition = nn[5];
		m_point = nn[6];
		m_achievement_point = nn[7];
		// Only types 1 to 21 set a title; any other value leaves m_title as it was.
		switch(type) {
			case "1":
				m_title = "等级";
				break;
			case "2":
				m_title = "道具";
				break;
			case "3":
				m_title = "商店";
				break;
			case "4":
				m_title = "祝福";
				break;
			case "5":
				m_title = "拍卖";
				break;
			case "6":
				m_title = "征程";
				break;
			case "7":
				m_title = "骑士团";
				break;
			case "8":
				m_title = "寺院";
				break;
			case "9":
				m_title = "征收";
				break;
			case "10":
				m_title = "建设";
				break;
			case "11":
				m_title = "研究";
				break;
			case "12":
				m_title = "军队";
				break;
			case "13":
				m_title = "侦查";
				break;
			case "14":
				m_title = "守城";
				break;
			case "15":
				m_title = "地图";
				break;
			case "16":
				m_title = "商城";
				break;
			case "17":
				m_title = "特殊1";
				break;
			case "18":
				m_title = "特殊2";
				break;
			case "19":
				m_title = "特殊3";
				break;
			case "20":
				m_title = "特殊4";
				break;
			case "21":
				m_title = "特殊5";
				break;
		}
		mLabelTitle.text = m_title;
		mLabelContent.text = m_name + ":" + m_desc;
		mLabelFinish.text = finish +  "/" + m_condition;
		mLabelPoint.text = m_point;
	}
	
	void showDetailed() {
		// The title and content are set on the popup before ShowPopUp is called.
		PopAchievementDetail pop = (PopAchievementDetail)GMPop.Get("PopAchievementDetail");
		pop.title = m_title;
		pop.setContent(type, m_id_idx);
		gm.ShowPopUp("PopAchievementDetail", false, null);
	}
}
