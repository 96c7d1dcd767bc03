/*
 * Keeps the client's global state under flat string keys. parse walks a login-server JSON reply
 * into sDic for single values and sDicList for value arrays, and the select methods read them
 * back. Separate tables hold the last posted form and the pages that should not send their request
 * again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Net.Json;

// 영웅과 무관한 클라이언트 상태 : 로그인 서버 응답(버전, 서버 목록, 영웅 슬롯), 선택한 서버, 페이지별 재요청 여부.
public class StatusData
{
	public static bool IS_LOGING = false;
	public static bool IS___Internal = false;

	public static readonly string CLIENT_VER = "1.0";
	public static readonly string BUNDLE_TABLE_VER = "0";

	public static readonly string BUTTON_ = "BUTTON_";

	// 로그인 서버 응답 중 StatusData 가 가지는 키.
	public static readonly List<string> KEYS = new List<string>()
	{
		"tVer", "gVer", "server_list", "max_hero_slot_num", "hero_slot", "isDel", "isSuccess"
	};

	// 서버 주소는 설정(PlayerPrefs "url")에서 : PageUrlInput 이 바꾼다.
	private static string sLoginUrl;
	private static string sGameUrl;
	public static string LOGIN_URL
	{
		// A null override falls back to the saved url setting each time the property is read.
		get { return sLoginUrl ?? "http://" + PlayerPrefs.GetString("url"); }
		set { sLoginUrl = value; }
	}
	public static string GAME_URL
	{
		get { return sGameUrl ?? "http://" + PlayerPrefs.GetString("url"); }
		set { sGameUrl = value; }
	}

	private static Dictionary<string, string> sDic = new Dictionary<string, string>();
	private static Dictionary<string, List<string>> sDicList = new Dictionary<string, List<string>>();
	private static Dictionary<string, string> sLastPost = new Dictionary<string, string>();
	private static List<string> sNotTryPost = new List<string>();

	// PARSE ==========================================================================================
	public static void parse(JsonObject pairs)
	{
		parse(pairs.Name, pairs);
	}

	private static void parse(string key, JsonObject obj)
	{
		// Leaves are stored with update. Objects append each child name to the key. Arrays of
		// objects add the field and a 1-based index, so hero_slot [{name:A},{name:B}] becomes
		// hero_slot/name/1 and hero_slot/name/2.
		List<JsonObject> children = obj.GetValue() as List<JsonObject>;
		if (children == null)
		{
			update(key, obj.GetValue() == null ? string.Empty : obj.GetValue().ToString());
			return;
		}

		if (obj is JsonObjectCollection)
		{
			foreach (JsonObject child in children) parse(key + "/" + child.Name, child);
			return;
		}

		// 배열 : 값이면 목록, 객체이면 "key/필드/번호(1부터)".
		List<string> list = new List<string>();
		for (int i = 0; i < children.Count; i++)
		{
			if (children[i] is JsonObjectCollection)
			{
				foreach (JsonObject field in (List<JsonObject>)children[i].GetValue())
					parse(Util.SB(key, "/", field.Name, "/", (i + 1).ToString()), field);
			}
			else
			{
				list.AddRange(Util.JsonObjToList(children[i]));
			}
		}
		update_list(key, list);
	}

	// 마지막으로 보낸 폼의 값.
	public static void SetLastPost(WWWForm form)
	{
		sLastPost.Clear();
		// The form body is URL-encoded pairs. Text before the first '=' is the key, '+' in a value
		// becomes a space, and pairs with no name are dropped.
		foreach (string pair in System.Text.Encoding.UTF8.GetString(form.data).Split('&'))
		{
			int i = pair.IndexOf('=');
			if (i > 0) sLastPost[System.Uri.UnescapeDataString(pair.Substring(0, i))] = System.Uri.UnescapeDataString(pair.Substring(i + 1).Replace('+', ' '));
		}
	}

	public static string LastPost(string key)
	{
		string value = null;
		sLastPost.TryGetValue(key, out value);
		return value;
	}

	// 페이지에 들어가기 전에 요청을 다시 보내야 하는지.
	public static bool isTryPost(string pageName) { return !sNotTryPost.Contains(pageName); }
	public static void IsTryPostTrue(string pageName) { sNotTryPost.Remove(pageName); }
	/// <summary>
	/// Adding only when absent keeps one entry per page, so a single IsTryPostTrue clears it.
	/// </summary>
	public static void IsTryPostFalse(string pageName) { if (!sNotTryPost.Contains(pageName)) sNotTryPost.Add(pageName); }
	public static void IsTryPostReset() { sNotTryPost.Clear(); }

	// 버튼 tag "BUTTON_n" 의 n.
	public static int getButtonIndex(tk2dButton button)
	{
		int index = -1;
		// A tag of BUTTON_12 gives 12; tags without the prefix give -1.
		if (button != null && button.tag.StartsWith(BUTTON_)) int.TryParse(button.tag.Substring(BUTTON_.Length), out index);
		return index;
	}

	public static string select(string key)
	{
		string value = null;
		sDic.TryGetValue(key, out value);
		return value;
	}

	public static int select_int(string key)
	{
		string str = select(key);
		// Missing or empty values read as 0. Any other text goes to int.Parse, which throws if it
		// is not a whole number.
		return string.IsNullOrEmpty(str) ? 0 : int.Parse(str);
	}

	public static float select_float(string key)
	{
		string str = select(key);
		// Invariant culture, so a decimal point parses the same under any device locale.
		return string.IsNullOrEmpty(str) ? 0f : float.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
	}

	// 남은 시간(초).
	public static float select_time(string key)
	{
		string value = select(key + "/recv_date");
		if (string.IsNullOrEmpty(value)) return 0f;
		// The stamp saved at update time minus Util.TimeStamp(0), clamped at 0.
		long diff = long.Parse(value) - Util.TimeStamp(0);
		return diff < 0 ? 0f : diff;
	}

	public static List<string> select_list(string key)
	{
		List<string> list = null;
		sDicList.TryGetValue(key, out list);
		return list;
	}

	public static void update(string key, string value)
	{
		Util.DicAdd(sDic, key, value);
		// Any key containing _time also stores Util.TimeStamp of its seconds under key/recv_date.
		// select_time reads that entry and delete removes it.
		if (key.Contains("_time"))
		{
			float time = 0f;
			float.TryParse(value, out time);
			Util.DicAdd(sDic, key + "/recv_date", Util.TimeStamp((int)time).ToString());
		}
	}

	public static void update_list(string key, List<string> list)
	{
		Util.DicAdd(sDicList, key, list);
	}

	public static void delete(string key)
	{
		sDic.Remove(key);
		sDic.Remove(key + "/recv_date");
		sDicList.Remove(key);
	}
}
