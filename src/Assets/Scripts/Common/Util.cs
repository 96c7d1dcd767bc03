/*
 * Static helpers shared by pages and popups: finding or adding child components, building POST
 * forms and strings, changing text meshes only when the text differs, splitting and joining lists,
 * sizing gauges and labels, formatting times, random values, and files under the persistent data
 * path. Log prints nothing unless StatusData.IS_LOGING is on. The two StringBuilders are static
 * and shared, so text built in one must be used before the next call that clears it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Json;
using System.Text;

public class Util
{
	static readonly StringBuilder sSB = new StringBuilder();
	static readonly StringBuilder sSB2 = new StringBuilder();
	static long sStartStamp;

	public static void Log(params object[] args)
	{
		if (!StatusData.IS_LOGING) return;
		StringBuilder sb = new StringBuilder();
		// Arguments are joined with no separator.
		foreach (object o in args) sb.Append(o);
		Debug.Log(sb.ToString());
	}

	// 자식 오브젝트(name 또는 "a/b" 경로)의 컴포넌트. T 가 GameObject 면 오브젝트 자체.
	// 이름은 손자 아래까지 찾는다 (가까운 것 먼저).
	public static T FindComponent<T>(GameObject go, string name, bool isLog = true) where T : UnityEngine.Object
	{
		// The breadth-first search compares single names; a "a/b" path matches no name there and
		// is resolved by Transform.Find.
		Transform t = Below(go.transform, name) ?? go.transform.Find(name);
		if (t == null)
		{
			if (isLog) Log("[ Util ] FindComponent() : no child ", name, " in ", go.name);
			return null;
		}
		return FindComponent<T>(t.gameObject);
	}

	/// <summary>
	/// Only descendants are compared, never root itself, and each level is finished before the
	/// next, so the shallowest match wins.
	/// </summary>
	static Transform Below(Transform root, string name)
	{
		Queue<Transform> queue = new Queue<Transform>();
		queue.Enqueue(root);
		while (queue.Count > 0)
			foreach (Transform c in queue.Dequeue())
			{
				if (c.name == name) return c;
				queue.Enqueue(c);
			}
		return null;
	}

	public static T FindComponent<T>(GameObject go) where T : UnityEngine.Object
	{
		if (go == null) return null;
		// GameObject is not a component, so GetComponent cannot return it and it is handled before
		// the lookup.
		if (typeof(T) == typeof(GameObject)) return go as T;
		if (typeof(T) == typeof(Transform)) return go.transform as T;
		return go.GetComponent(typeof(T)) as T;
	}

	public static T AddComponent<T>(GameObject go, string name) where T : UnityEngine.Object
	{
		// Only a direct child or a path is found here, not a deeper descendant by bare name.
		Transform t = go.transform.Find(name);
		if (t == null) return null;
		if (typeof(T) == typeof(GameObject)) return t.gameObject as T;
		T c = t.gameObject.GetComponent(typeof(T)) as T;
		// Returns the existing component when there is one, so repeated calls never add a second.
		return c != null ? c : t.gameObject.AddComponent(typeof(T)) as T;
	}

	public static WWWForm Post(params string[] pairs)
	{
		WWWForm form = new WWWForm();
		// Arguments are read as key, value pairs; an odd last item is ignored, so Post("a", "1",
		// "b") sends only a=1.
		for (int i = 0; i + 1 < pairs.Length; i += 2) form.AddField(pairs[i], pairs[i + 1]);
		return form;
	}

	public static string SB(params object[] strs) { return string.Concat(strs); }
	public static string StringBuild(params object[] strs) { return string.Concat(strs); }

	/// <summary>
	/// Each call clears the same shared builder, so two callers cannot use CleanSB at once;
	/// CleanSB2 gives a second one for nesting.
	/// </summary>
	public static StringBuilder CleanSB() { sSB.Length = 0; return sSB; }
	public static StringBuilder CleanSB2() { sSB2.Length = 0; return sSB2; }
	public static StringBuilder CleanStrBuilder() { return new StringBuilder(); }

	// 바뀌었을 때만 텍스트를 바꾸고 true.
	public static bool Text(tk2dTextMesh mesh, params string[] strs)
	{
		string text = string.Concat(strs);
		// Commit is skipped when nothing changed, which avoids rebuilding the mesh every frame.
		if (mesh == null || text.Equals(mesh.text)) return false;
		mesh.text = text;
		mesh.Commit();
		return true;
	}

	public static List<string> Explude(string str, string del)
	{
		// Empty or null input gives null, not an empty list; adjacent delimiters give empty
		// entries, so "a,,b" split on "," is ["a", "", "b"].
		if (string.IsNullOrEmpty(str)) return null;
		return new List<string>(str.Split(new string[] { del }, StringSplitOptions.None));
	}

	public static string Implude(List<string> list, string delimiter)
	{
		return list == null ? string.Empty : string.Join(delimiter, list.ToArray());
	}

	public static string ListToString<T>(List<T> list)
	{
		if (list == null) return "[ NULL ]";
		List<string> strs = new List<string>();
		// Null items print as null: a list of 1 and null gives "[1, null]".
		foreach (T item in list) strs.Add(item == null ? "null" : item.ToString());
		return "[" + string.Join(", ", strs.ToArray()) + "]";
	}

	// 없으면 추가, 있으면 교체. 새로 추가되었을 때 true.
	public static bool DicAdd<T>(Dictionary<string, T> dic, string key, T value, bool isLog = false)
	{
		bool isNew = !dic.ContainsKey(key);
		dic[key] = value;
		if (isLog) Log("[ Util.DicAdd ] ", key, " == ", value);
		return isNew;
	}

	public static List<string> JsonObjToList(JsonObject obj)
	{
		List<string> list = new List<string>();
		// A value that is not a list of children is treated as one item, and null values become
		// empty strings.
		List<JsonObject> children = obj.GetValue() as List<JsonObject>;
		if (children == null)
		{
			list.Add(obj.GetValue() == null ? string.Empty : obj.GetValue().ToString());
			return list;
		}
		foreach (JsonObject child in children) list.Add(child.GetValue() == null ? string.Empty : child.GetValue().ToString());
		return list;
	}

	public static void LocalPosX(Transform t, float x) { Vector3 v = t.localPosition; v.x = x; t.localPosition = v; }
	public static void LocalPosY(Transform t, float y) { Vector3 v = t.localPosition; v.y = y; t.localPosition = v; }

	// 줄 수 x 줄 높이.
	public static float LabelH(UILabel label)
	{
		if (label == null || string.IsNullOrEmpty(label.text)) return 0f;
		// Counts lines by newlines, times localScale.y: "a\nb" at scale 24 gives 48.
		return label.text.Split('\n').Length * label.transform.localScale.y;
	}

	// 게이지: ratio 0 이면 empty, 1 이면 full 길이.
	public static void GageX(tk2dSlicedSprite sprite, float ratio, float full, float empty = 0f)
	{
		Vector2 d = sprite.dimensions;
		// Ratio is clamped to 0..1: full 200, empty 20, ratio 0.5 give 110, and ratio 2 gives 200.
		d.x = empty + (full - empty) * Mathf.Clamp01(ratio);
		sprite.dimensions = d;
	}

	public static void GageY(tk2dSlicedSprite sprite, float ratio, float full, float empty = 0f)
	{
		Vector2 d = sprite.dimensions;
		d.y = empty + (full - empty) * Mathf.Clamp01(ratio);
		sprite.dimensions = d;
	}

	// isHour : 시간까지, isText : 시/분/초 글자, isMinute : 분만.
	public static string Time_hms(float time, bool isHour = false, bool isText = false, bool isMinute = false)
	{
		// Rounds up to whole seconds. For 3725.2 seconds, total is 3726: with isHour, h 1, m 2, s
		// 6 give "01:02:06"; without, m 62 gives "62:06"; with isMinute, 62.1 rounds up to 63
		// minutes.
		int total = Mathf.CeilToInt(Mathf.Max(time, 0f));
		if (isMinute) return Mathf.CeilToInt(total / 60f).ToString() + "分";
		int h = isHour ? total / 3600 : 0;
		int m = (total - h * 3600) / 60;
		int s = total % 60;
		if (isText)
		{
			StringBuilder sb = new StringBuilder();
			if (h > 0) sb.Append(h).Append("小时 ");
			if (h > 0 || m > 0) sb.Append(m).Append("分 ");
			sb.Append(s).Append("秒");
			return sb.ToString();
		}
		if (isHour) return string.Format("{0:00}:{1:00}:{2:00}", h, m, s);
		return string.Format("{0:00}:{1:00}", m, s);
	}

	// 지금(초) + add. 게임 시간으로 흐른다.
	public static int TimeStamp(int add = 0)
	{
		// The wall-clock stamp is read once and cached; later values advance with
		// realtimeSinceStartup, so changing the device clock afterwards does not move them.
		if (sStartStamp == 0) sStartStamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		return (int)(sStartStamp + (long)Time.realtimeSinceStartup) + add;
	}

	public static float RandRange(float min, float max) { return UnityEngine.Random.Range(min, max); }
	/// <summary>
	/// Unity's int Range excludes max, so RandPolar returns 0 or 1 and RandBool is true half the
	/// time.
	/// </summary>
	public static int RandRange(int min, int max) { return UnityEngine.Random.Range(min, max); }
	public static int RandPolar() { return UnityEngine.Random.Range(0, 2); }
	public static bool RandBool() { return UnityEngine.Random.Range(0, 2) == 0; }

	/// <summary>
	/// Lower-case "[rrggbb]", the colour tag form NGUI labels read; alpha is dropped.
	/// </summary>
	public static string HexColor(Color32 c) { return "[" + c.r.ToString("x2") + c.g.ToString("x2") + c.b.ToString("x2") + "]"; }
	public static string GradeHexColor(int grade) { return HexColor(EventManager.Color_Grade(grade)); }

	public static void SetLayerRecursively(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform) SetLayerRecursively(child.gameObject, layer);
	}

	public static string WritableDataPath(string fileName) { return Path.Combine(Application.persistentDataPath, fileName); }
	public static void WriteFile(string fileName, string text) { File.WriteAllText(WritableDataPath(fileName), text); }
	public static string ReadFile(string fileName)
	{
		string path = WritableDataPath(fileName);
		// A missing file gives null rather than throwing; DeleteFile likewise does nothing when
		// the file is missing.
		return File.Exists(path) ? File.ReadAllText(path) : null;
	}
	public static void DeleteFile(string fileName)
	{
		string path = WritableDataPath(fileName);
		if (File.Exists(path)) File.Delete(path);
	}
}
