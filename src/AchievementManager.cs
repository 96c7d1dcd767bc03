/*
 * Saves mission, award and achievement data from parsed JSON into PlayerPrefs as strings, and
 * reads it back. parse_mission and parse_achievement each take one named node and pick a branch by
 * its name. Each branch walks a list of entries, each entry being a list of named fields, and
 * writes fields through add_Daily_Quest under keys built from the entry's id; id lists are joined
 * with "/". The select helpers read keys back, turning a missing key into an empty string, 0 or
 * "enabled". Some branches read keys that are already stored (type lists, finish states) while
 * building their results.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Net.Json;

public class AchievementManager : MonoBehaviour { 

	private static Dictionary<string, int> achievementTable;
	
	private static Dictionary<string, int> testTable;

	private static Dictionary<string, int> stringIndexTable;

	private static Dictionary<string, int> countTable;

	private static Dictionary<string, int> indexTable;

	private static Dictionary<string, int> screenTable;

	private static Dictionary<string, int> heroTable;

	private static Dictionary<string, int> menuTable;

	private static Dictionary<string, int> selectTable;

	// Use this for initialization
	void Start () {
	
	}

	public static string select(string key){
		
		// PlayerPrefs.GetString returns an empty string for a missing key, so callers treat empty
		// as "not stored".
		string value = PlayerPrefs.GetString(key);
		float defaultInt = 0;
		if (value == null) { return string.Empty; }
		
		return value;
	}
	
	/// <summary>
	/// A missing or empty key yields 0; any other stored text goes to int.Parse, which throws on
	/// text such as "1.5" or "abc".
	/// </summary>
	public static int select_Int(string key){
		
		if ( (AchievementManager.select(key)) == string.Empty ) {return 0;}
		
		return int.Parse(AchievementManager.select(key));
	}
	
	public static float select_Flot(string key){
		
		if ( (AchievementManager.select(key)) == string.Empty ) {return 0;}
		
		return float.Parse(AchievementManager.select(key));
	}
	/// <summary>
	/// Reads the flag written by the "enable" field in parse_achievement. Only the exact text "0"
	/// disables, so a missing key counts as enabled.
	/// </summary>
	public static bool is_enable(string aid){
		if ((select("achievement_enable_" + aid)).Equals("0")) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Expects one named node whose value is a list of entries, each itself a list of named fields.
	/// Returns 0 when the node or its value is null, and -1 in every other case, including names it
	/// does not handle.
	/// </summary>
	public static int parse_mission(JsonObject pairs) {
		if ((pairs == null) || (pairs.GetValue() == null)) {
			return 0;
		}
		string name = pairs.Name;

		switch (name) {
		case "ret":
			// In this branch the joined ids are only logged, not stored.
			string idList="";
			foreach (JsonObject mission in  ((List<JsonObject>) pairs.GetValue()) ){

				string missionId="";

				foreach (JsonObject item in  ((List<JsonObject>) mission.GetValue())  ){
					JsonObject field = (JsonObject) item;
					string fieldName = field.Name;
					switch (fieldName) {
					case "id":
						// Later fields build their keys from the id read so far, so "id" must come
						// first in each mission. With id 7, "name" is stored at "mission_7name".
						missionId = field.GetValue().ToString();
						if (idList.Equals(string.Empty)) {
							idList = missionId;
						} else {
							idList = idList + "/" + missionId;
						}
						break;
					case "name":
						add_Daily_Quest(("mission_" + missionId) + field.Name, field.GetValue().ToString());
						Util.Log(field.GetValue().ToString());
						break;
					case "type":
					case "condition":
					case "type_reward":
						add_Daily_Quest(("mission_" + missionId) + field.Name, field.GetValue().ToString());
						break;
					}
				}
			}
			
			Util.Log(idList);
			break;

		case "ret2":
			List<string> arrayList = new List<string>();

			foreach (JsonObject mission in  ((List<JsonObject>) pairs.GetValue())  ){

				string missionId="";
				foreach (JsonObject item in  ((List<JsonObject>) mission.GetValue())  ){
					
					if ( false == item.Name.Equals("user_id") ) {

						switch ( item.Name ){

						case "mission_id":
							missionId = item.GetValue().ToString();
							arrayList.Add(item.GetValue().ToString());
							break;								
						// These keys have no underscore after "mission": id 7 gives
						// "mission7_work", "mission7_finsh" and "mission7_isfinsh", but the reward
						// goes to "mission_7reward".
						case "mission_work":
							add_Daily_Quest(("mission" + missionId) + "_work", item.GetValue().ToString());
							break;
							
						case "mission_finsh":
							add_Daily_Quest(("mission" + missionId) + "_finsh", item.GetValue().ToString());
							break;
							
						case "mission_isfinsh":
							add_Daily_Quest(("mission" + missionId) + "_isfinsh", item.GetValue().ToString());
							break;
							
						case "mission_reward":
							add_Daily_Quest("mission_" + missionId + "reward", item.GetValue().ToString());
							break;
							
						// Unlisted fields are stored under their own names, so every mission
						// writes the same key and the last one wins.
						default:
							add_Daily_Quest(item.Name, item.GetValue().ToString());
							break;
						}
					}
				}
			}

			// Reorders ids by their stored "_isfinsh" state. State "1" moves an id to the front;
			// the earlier ids shift right, so i still reaches the next unvisited id. State "2"
			// moves an id to the end, and count-- with i-- stops moved ids being visited again and
			// rechecks the slot. Example: A=2, B=0, C=1, D=0 gives C/B/D/A.
			for (int count = arrayList.Count, i = 0; i < count; ++i){

				string state = select("mission" + arrayList[i] + "_isfinsh");
				
				if (state.Equals("1")) {

					string from_to_=(string)arrayList[i];
					
					arrayList.RemoveAt(i);
					arrayList.Insert(0,from_to_);
				}
				if (state.Equals("2")) {

					string from_to_ = (string)arrayList[ i ];

					arrayList.RemoveAt(i);
					arrayList.Add(from_to_);

					count--;
					i--;
				}
			}
				
			string workIds="";
			for (int j =0 ;j<arrayList.Count;++j){	

				if (workIds.Equals(string.Empty)) {
					workIds = (string)arrayList[ j ];
				} else{
					workIds = workIds + "/" + (string)arrayList[ j ];
				}
			}
			Util.Log(workIds);
			add_Daily_Quest("mission_work_ID", workIds);
			break;

		case "ret3":
			// Works like the "ret" branch: id first, then name and desc at "award_{id}name" and
			// "award_{id}desc"; the id list goes to "award_ID".
			string awardIds="";
			foreach (JsonObject award in  ((List<JsonObject>) pairs.GetValue())  ){

				string awardId = string.Empty;
				foreach (JsonObject item in  ((List<JsonObject>) award.GetValue()) ) {
					
					Util.Log(item.Name + ((JsonObject) item).GetValue().ToString());
					switch (((JsonObject) item).Name) {
					case "id":
						awardId = ((JsonObject)item).GetValue().ToString();
						if (awardIds.Equals(string.Empty)) {
							awardIds = awardId;
						} else {
							awardIds = awardIds + "/" + awardId;
						}
						break;
					case "name":
						add_Daily_Quest(("award_" + awardId) + ((JsonObject) item).Name, ((JsonObject) item).GetValue().ToString());
						break;
					case "desc":
						add_Daily_Quest(("award_" + awardId) + ((JsonObject) item).Name, ((JsonObject) item).GetValue().ToString());
						break;
					}
				}
			}
			
			add_Daily_Quest("award_ID", awardIds);
			Util.Log(awardIds);
			break;
		}
		return -1;
	}

	/// <summary>
	/// Returns 1 only for a "ret2" node whose value is null. A null node, any other null value and
	/// every parsed branch return -1.
	/// </summary>
	public static int parse_achievement(JsonObject pairs) { 

		if ((pairs == null) || (pairs.GetValue() == null)) {
			
			if (pairs != null && pairs.Name.Equals("ret2")) {
				return 1;
			}
			return -1;
		}

		switch (pairs.Name) {
		case "cnt":
			add_Daily_Quest("achievement_cnt", pairs.GetValue().ToString());
			break;

		case "ret":
			// Type lists 1 to 21 are cleared first because each achievement's id is appended to
			// the list already stored for its type; without this, a second parse would repeat ids.
			// Lists for type values outside 1 to 21 are not cleared.
			for (int i = 1; i <= 21; i++) {				
				PlayerPrefs.DeleteKey("achievement_type_" + i);				
			}

			foreach (JsonObject achievement in  ((List<JsonObject>)pairs.GetValue()) ){
				string typeList="";
				string achievementId="";
				string idIndex="";
				string achievementName="";
				string desc="";
				string type="";
				string condition="";
				string point="";
				string achievementPoint="";

				foreach (JsonObject item in ((List<JsonObject>) achievement.GetValue()) ) {
					Util.Log("ach:ret:" + ((JsonObject)item).Name + "   value:" + ((JsonObject)item).GetValue().ToString());					

					switch (((JsonObject) item).Name) {
					case "id":
						achievementId = ((JsonObject) item).GetValue().ToString();
						break;
					case "id_idx":
						idIndex = ((JsonObject) item).GetValue().ToString();
						break;
					case "name":
						achievementName = ((JsonObject) item).GetValue().ToString();
						break;
					case "desc":
						desc = ((JsonObject) item).GetValue().ToString();
						break;
					case "type":
						type = ((JsonObject) item).GetValue().ToString();
						break;
					case "condition":
						condition = ((JsonObject) item).GetValue().ToString();
						break;
					case "point":
						point = ((JsonObject) item).GetValue().ToString();
						break;
					case "achievement_point":
						achievementPoint = ((JsonObject) item).GetValue().ToString();
						break;

					// Written at once using the id read so far, so "id" must come before "enable";
					// otherwise the key ends with an empty id.
					case "enable":
						add_Daily_Quest("achievement_enable_" + achievementId, ((JsonObject) item).GetValue().ToString());
						break;
					}
				}

				// Packs eight fields in a fixed order (id, id_idx, name, desc, type, condition,
				// point, achievement_point), leaving missing ones empty. For id 3, idx 1, type 2
				// the string begins "3/1/" and is stored at "achievement_3", and "achievement_3_1"
				// maps back to "3".
				add_Daily_Quest("achievement_" + achievementId, achievementId + "/" + idIndex + "/" + achievementName + "/" + desc + "/" + type + "/" + condition + "/" + point + "/" + achievementPoint);
				add_Daily_Quest("achievement_" + achievementId + "_" + idIndex, achievementId);
				// Appends to the list already stored for this type: after ids 3 and 5 of type 2,
				// "achievement_type_2" holds "3/5".
				typeList = select("achievement_type_" + type);
				if (typeList.Equals(string.Empty)) {
					typeList = achievementId;
				} else {
					typeList = typeList + "/" + achievementId;
				}
				add_Daily_Quest("achievement_type_" + type, typeList);
			} 

			break;
		case "ret2":
			string nAIds="";
			foreach (JsonObject achievement in  ((List<JsonObject>)pairs.GetValue())  ){
				
				string aId = string.Empty;
				foreach (JsonObject item in  ((List<JsonObject>) achievement.GetValue()) ) {

					Util.Log("--ach:ret2:" + ((JsonObject) item).Name + "   value:" + ((JsonObject) item).GetValue().ToString());
					switch (((JsonObject) item).Name) {
					case "a_id":
						aId = ((JsonObject) item).GetValue().ToString();
						if (nAIds.Equals(string.Empty)) {
							nAIds = aId;
						} else {
							nAIds = nAIds + "/" + aId;
						}
						break;
					
					case "a_work":
						add_Daily_Quest(("achievement_a_work_" + aId), ((JsonObject) item).GetValue().ToString());
						break;
					case "a_finish":
						add_Daily_Quest(("achievement_a_finish_" + aId), ((JsonObject) item).GetValue().ToString());
						break;
					default:
						// Unlisted fields are stored under their own names, which all achievements
						// share, so the last one wins.
						add_Daily_Quest(((JsonObject) item).Name, ((JsonObject) item).GetValue().ToString());
						break;
					}
				}
				
			}
			
			// The ids "1" to "20" are fixed here, so this ordering always has exactly 20 entries,
			// whatever the response held.
			List<string> test = new List<string>();
			
			test.Add("1");
			test.Add("2");
			test.Add("3");
			test.Add("4");
			test.Add("5");
			test.Add("6");
			test.Add("7");
			test.Add("8");
			test.Add("9");
			test.Add("10");
			
			test.Add("11");
			test.Add("12");
			test.Add("13");
			test.Add("14");
			test.Add("15");
			test.Add("16");
			test.Add("17");
			test.Add("18");
			test.Add("19");
			test.Add("20");
			
			List<string> localArrayList = test;
			int achievementCount = 20;
			int index = 0;

			// Moves each id j whose "a{j}_isfinsh" is "2" to the end. index tracks j's current
			// position and steps back after each removal, because later ids shift left. With
			// states 3 and 5 at "2" the result is 1/2/4/6/…/20/3/5.
			for (int j = 1; j <= achievementCount; j++) {
				String state;
				state = select("a" + j + "_isfinsh");

				if (state.Equals("2")) {

					localArrayList.Add(j.ToString());
					localArrayList.RemoveAt(index);
					index--;
				}
				index++;
			}

			String orderIds = string.Empty;
			for (int k = 0; k < 20; k++) {
				
				if (orderIds.Equals( string.Empty )) {
					orderIds = localArrayList[k];
				} else {
					orderIds = orderIds + "/" + localArrayList[k];
				}
			}
			

			add_Daily_Quest("achievement_aID", orderIds);
			add_Daily_Quest("achievement_nAID", nAIds);
			
			break;
		case "ret3":
			// Fields name, desc, reward_type, reward and condition are stored at
			// "achievement_award_{id}{field}", so id must come first; the id list goes to
			// "achievement_award_id".
			string awardIds="";
			foreach (JsonObject award in  ((List<JsonObject>)pairs.GetValue())  ){
				string awardId = string.Empty;
				foreach (JsonObject item in  ((List<JsonObject>) award.GetValue()))  {

					switch (((JsonObject) item).Name) {
					case "id":
						awardId = ((JsonObject) item).GetValue().ToString();
						if (awardIds.Equals(string.Empty)) {
							awardIds = awardId;
						} else {
							awardIds = awardIds + "/" + awardId;
						}
						break;
					case "name":
						add_Daily_Quest(("achievement_award_" + awardId) + ((JsonObject) item).Name, ((JsonObject) item).GetValue().ToString());
						break;
					case "desc":
						add_Daily_Quest(("achievement_award_" + awardId) + ((JsonObject) item).Name, ((JsonObject) item).GetValue().ToString());
						break;
					case "reward_type":
						add_Daily_Quest(("achievement_award_" + awardId) + ((JsonObject) item).Name, ((JsonObject) item).GetValue().ToString());
						break;
					case "reward":
						add_Daily_Quest(("achievement_award_" + awardId) + ((JsonObject) item).Name, ((JsonObject) item).GetValue().ToString());
						break;
					case "condition":
						add_Daily_Quest(("achievement_award_" + awardId) + ((JsonObject) item).Name, ((JsonObject) item).GetValue().ToString());
						Util.Log(((JsonObject) item).Name + ((JsonObject) item).GetValue().ToString());
						break;
					}

				}
				
			} 

			add_Daily_Quest("achievement_award_id", awardIds);
			break;
		case "ret4":
			string id;
			string dayLimit;
			foreach (JsonObject limit in  ((List<JsonObject>)pairs.GetValue())  ){
				
				// Reset for each entry, so a missing field stores an empty string instead of the
				// previous entry's value. With id 4 and day_limit 3, "day_limit_4" holds "3".
				id = string.Empty;
				dayLimit = string.Empty;

				foreach (JsonObject item in  ((List<JsonObject>) limit.GetValue()) ) {
					switch (((JsonObject) item).Name) {
					case "id":							
						id = ((JsonObject)item).GetValue().ToString();
						break;
					case "day_limit":
						dayLimit = ((JsonObject) item).GetValue().ToString();
						break;
					}
					
				}
				add_Daily_Quest("day_limit_" + id, dayLimit);
			} 

			break;

		}
		return -1;
	}

	public static void add_Daily_Quest(string key, string new_value){
		
		PlayerPrefs.SetString(key, new_value);
		
	}

	
}
