// The start: does the Unity host's part for the game. It makes the scene's root objects that
// the code finds but never makes, with the inspector values the code reads and never sets,
// stores the --url setting, runs the frame loop and reads commands, one a line, from stdin:
//   wait S          run S seconds of frames
//   show            the current page's name, then every active text under the current page, the panels
//                   over it, its bars and the open popups, one "path = text" a line, and its buttons ("path [button]")
//   tap PATH        press the tk2dButton at PATH (a name or a/b path) under the open popup or page
//   send METHOD [A] send METHOD (with A) to the open popup, else the panels over the page, the page, its bars;
//                   send PATH/METHOD [A]: to the nearest object at or above PATH that has METHOD (a row's button)
//   type TEXT       type TEXT into the open keyboard and close it
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		// Inspector values of the prefabs that the code compares and never sets.
		static readonly Dictionary<string, string[]> sPrefabTags = new Dictionary<string, string[]>
		{
			{ "PageLoading", new[] { "PageLogin/01_Button_Login_01", "BUTTON_100", "PageLogin/01_Button_Change_01", "BUTTON_101", "PageLogin/01_Button_Play_01", "BUTTON_102" } },
		};

		// Components the prefabs hold on a child, found by the code with GetComponentInChildren: prefab, child, class.
		static readonly Dictionary<string, string[]> sPrefabComponents = new Dictionary<string, string[]>
		{
			{ "PageCity", new[] { "CitySelectBar", "CitySelectBar" } },
		};

		public static int Main(string[] args)
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

			string url = null, data = Path.Combine(Directory.GetCurrentDirectory(), "player-data"), start = PageName.PageLogo;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
					case "--url": url = args[i + 1]; break;
					case "--data": data = args[i + 1]; break;
					case "--start": start = args[i + 1]; break;
					default: Console.Error.WriteLine("usage: Player [--url HOST:PORT] [--data FOLDER] [--start PAGE] < commands"); return 2;
				}
			}

			Application.SetDataPath(data);
			Resources.PrefabMade = GivePrefabValues;
			MakeScene(start);
			if (url != null) PlayerPrefs.SetString("url", url);
			EngineLoop.Frame();

			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Console.Out.Flush();
				try { Run(line); }
				catch (Exception e) { Console.WriteLine("! " + line + ": " + e.Message); }
			}
			return 0;
		}

		static void GivePrefabValues(string path, GameObject prefab)
		{
			string[] tags, components;
			if (sPrefabComponents.TryGetValue(Path.GetFileName(path), out components))
				for (int i = 0; i + 1 < components.Length; i += 2)
				{
					// Its public lists are the inspector's: empty, never null.
					Component c = prefab.transform.Find(components[i]).gameObject.AddComponent(components[i + 1]);
					foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
						if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(c) == null)
							f.SetValue(c, Activator.CreateInstance(f.FieldType));
				}
			if (!sPrefabTags.TryGetValue(Path.GetFileName(path), out tags)) return;
			for (int i = 0; i + 1 < tags.Length; i += 2) prefab.transform.Find(tags[i]).gameObject.tag = tags[i + 1];
		}

		// The scene: what GM and the pages find by name or tag.
		static void MakeScene(string startPage)
		{
			EngineLoop.SceneObject("TutorialManager");
			EngineLoop.SceneObject("GamePlayViewWindow", "GamePlayViewWindow");
			EngineLoop.SceneObject("LockAll", "LockAll");
			EngineLoop.SceneObject("LockUnderPopup", "LockUnderPopup");
			EngineLoop.SceneObject("00_PanelObj");
			EngineLoop.SceneObject("ActionManager").AddComponent<ActionManager>();
			GameObject blackGuide = EngineLoop.SceneObject("BlackGuide");

			GameObject go = EngineLoop.SceneObject("GM", "MainCamera");
			GM gm = go.AddComponent<GM>();
			gm.mStartPage = startPage;
			gm.mBlackGuide = blackGuide;
		}

		static void Run(string line)
		{
			int sp = line.IndexOf(' ');
			string cmd = sp < 0 ? line : line.Substring(0, sp);
			string arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
			switch (cmd)
			{
				case "wait": EngineLoop.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				case "show": Show(); break;
				case "tap": Tap(arg); break;
				case "send": Send(arg); break;
				case "type": Type(arg); break;
				default: Console.WriteLine("! unknown command: " + line); break;
			}
		}

		// GM keeps the pages and popups it doesn't show far to the right of the screen.
		static bool OnScreen(GameObject go)
		{
			return go.activeInHierarchy && go.transform.position.x < GM.mPosFar.x - 500f;
		}

		// The popups on screen, the topmost (nearest) first.
		static List<GameObject> OpenPopups()
		{
			var l = new List<GameObject>();
			foreach (Transform t in GM.SharedManager.transform)
				if (OnScreen(t.gameObject) && t.GetComponents<PopManager>().Length > 0) l.Add(t.gameObject);
			l.Sort((a, b) => a.transform.position.z.CompareTo(b.transform.position.z));
			return l;
		}

		static GameObject NowPage()
		{
			PageManager pm = GMPage.Get(GM.SharedManager.NowPageName, false);
			return pm == null ? null : pm.gameObject;
		}

		static List<GameObject> Bars()
		{
			var l = new List<GameObject>();
			foreach (string bar in new[] { PageName.PageTopHeroProperityInfo, PageName.PageDisplayHeroState, PageName.PageBottomHeroMenu })
			{
				PageManager pm = GMPage.Get(bar, false);
				if (pm != null && OnScreen(pm.gameObject)) l.Add(pm.gameObject);
			}
			return l;
		}

		// The panels a page opens over itself (PageManagers under the camera that are neither pages nor popups).
		static List<GameObject> Panels()
		{
			var l = new List<GameObject>();
			List<GameObject> bars = Bars();
			foreach (Transform t in GM.SharedManager.transform)
				if (OnScreen(t.gameObject) && t.gameObject != NowPage() && !bars.Contains(t.gameObject)
					&& t.GetComponents<PageManager>().Length > 0 && t.GetComponents<PopManager>().Length == 0) l.Add(t.gameObject);
			return l;
		}

		static List<GameObject> Screen()
		{
			var l = new List<GameObject>();
			GameObject page = NowPage();
			if (page != null && page.activeInHierarchy) l.Add(page);
			l.AddRange(Panels());
			l.AddRange(Bars());
			l.AddRange(OpenPopups());
			GameObject tutorial = GameObject.Find("TutorialManager");
			foreach (Transform t in tutorial.transform) if (t.gameObject.activeInHierarchy) l.Add(t.gameObject);
			return l;
		}

		static void Show()
		{
			Console.WriteLine(GM.SharedManager.NowPageName);
			foreach (GameObject root in Screen()) ShowTexts(root.transform, root.tag);
		}

		static void ShowTexts(Transform t, string path)
		{
			if (!t.gameObject.activeInHierarchy) return;
			foreach (tk2dTextMesh m in t.GetComponents<tk2dTextMesh>()) Print(path, m.text);
			foreach (UILabel l in t.GetComponents<UILabel>()) Print(path, l.text);
			if (t.GetComponents<tk2dButton>().Length > 0) Console.WriteLine(path + " [button]");
			foreach (Transform c in t) ShowTexts(c, path + "/" + c.name);
		}

		static void Print(string path, string text)
		{
			Console.WriteLine(path + " = " + (text ?? "").Replace("\r", "").Replace("\n", "\\n"));
		}

		static Transform Find(Transform t, string[] path, int i)
		{
			if (!t.gameObject.activeInHierarchy) return null;
			foreach (Transform c in t)
			{
				if (c.name == path[i] && c.gameObject.activeInHierarchy)
				{
					if (i == path.Length - 1) return c;
					Transform deeper = Find(c, path, i + 1);
					if (deeper != null) return deeper;
				}
				if (i == 0)
				{
					Transform below = Find(c, path, 0);
					if (below != null) return below;
				}
			}
			return null;
		}

		// Where a scene button may be: the open popups, the panels over the page, the page, its bars.
		static List<GameObject> Touchable()
		{
			var roots = OpenPopups();
			roots.AddRange(Panels());
			if (NowPage() != null) roots.Add(NowPage());
			roots.AddRange(Bars());
			return roots;
		}

		static Transform FindOnScreen(string path)
		{
			foreach (GameObject root in Touchable())
			{
				Transform t = Find(root.transform, path.Split('/'), 0);
				if (t != null) return t;
			}
			return null;
		}

		static void Tap(string path)
		{
			var roots = OpenPopups();
			if (NowPage() != null) roots.Add(NowPage());
			foreach (GameObject root in roots)
			{
				Transform t = Find(root.transform, path.Split('/'), 0);
				tk2dButton[] buttons = t == null ? new tk2dButton[0] : t.GetComponents<tk2dButton>();
				if (buttons.Length == 0) continue;
				buttons[0].Press();
				return;
			}
			Console.WriteLine("! no button " + path);
		}

		// send METHOD: to the open popup, else the panels, the page and its bars (their buttons are the scene's too).
		// send PATH/METHOD: the object at PATH (a row's button) sends METHOD to the nearest object at or above it that has it.
		static void Send(string arg)
		{
			int sp = arg.IndexOf(' ');
			string method = sp < 0 ? arg : arg.Substring(0, sp);
			string value = sp < 0 ? null : arg.Substring(sp + 1);
			var targets = new List<GameObject>();
			int slash = method.LastIndexOf('/');
			if (slash >= 0)
			{
				for (Transform t = FindOnScreen(method.Substring(0, slash)); t != null; t = t.parent) targets.Add(t.gameObject);
				method = method.Substring(slash + 1);
			}
			else if (OpenPopups().Count > 0) targets.Add(OpenPopups()[0]);
			else targets = Touchable();
			foreach (GameObject t in targets)
				if (Invoke(t, method, value)) return;
			Console.WriteLine("! no method " + method);
		}

		static bool Invoke(GameObject target, string method, string value)
		{
			foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>())
				for (Type type = b.GetType(); type != null; type = type.BaseType)
				{
					MethodInfo m = null;
					foreach (MethodInfo x in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (x.Name == method && x.GetParameters().Length == (value == null ? 0 : 1)) { m = x; break; }
					if (m == null) continue;
					object[] args = value == null ? null : new[] { Convert.ChangeType(value, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
					try { m.Invoke(b, args); }
					catch (TargetInvocationException e) { EngineLoop.Log(e.InnerException); }
					return true;
				}
			return false;
		}

		static void Type(string text)
		{
			TouchScreenKeyboard k = TouchScreenKeyboard.Opened;
			if (k == null || !k.active) { Console.WriteLine("! no keyboard"); return; }
			k.text = text;
			EngineLoop.Frame();
			k.done = true;
			k.active = false;
			TouchScreenKeyboard.Opened = null;
			EngineLoop.Frame();
		}
	}
}
