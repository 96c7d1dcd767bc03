// The start: does the Unity host's part for the game. It makes the scene's root objects that
// the code finds but never makes, with the inspector values the code reads and never sets,
// stores the --url setting, runs the frame loop and reads commands, one a line, from stdin:
//   wait S          run S seconds of frames
//   show            the current page's name, then every active text under the current page,
//                   its bars and the open popups, one "path = text" a line, and its buttons ("path [button]")
//   tap PATH        press the tk2dButton at PATH (a name or a/b path) under the open popup or page
//   send METHOD [A] send METHOD (with A) to the open popup, else the current page, else its bars
//   type TEXT       type TEXT into the open keyboard and close it
//   press PATH [DX] put a finger down on the object at PATH (DX to the right of its middle) and hold it
//   move PATH [DX]  move the held finger onto the object at PATH
//   release         lift the finger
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
			string[] tags;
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
			GameObject blackGuide = EngineLoop.SceneObject("BlackGuide");

			GameObject go = EngineLoop.SceneObject("GM", "MainCamera");
			GM gm = go.AddComponent<GM>();
			gm.mStartPage = startPage;
			gm.mBlackGuide = blackGuide;
			// The effects and damage numbers (ActionManager.play...) sit beside GM's 99_LockAll_0, under 98_Buffer_Action.
			go.AddComponent<ActionManager>();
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
				case "press": Point(arg, true); break;
				case "move": Point(arg, false); break;
				case "release": Release(); break;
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

		static List<GameObject> Screen()
		{
			var l = new List<GameObject>();
			GameObject page = NowPage();
			if (page != null && page.activeInHierarchy) l.Add(page);
			foreach (string bar in new[] { PageName.PageTopHeroProperityInfo, PageName.PageDisplayHeroState, PageName.PageBottomHeroMenu })
			{
				PageManager pm = GMPage.Get(bar, false);
				if (pm != null && OnScreen(pm.gameObject)) l.Add(pm.gameObject);
			}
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

		// The object at PATH in the open popups, then the page; with a button when one is asked for.
		static Transform OnScreenAt(string path, bool button)
		{
			var roots = OpenPopups();
			if (NowPage() != null) roots.Add(NowPage());
			foreach (GameObject root in roots)
			{
				Transform t = Find(root.transform, path.Split('/'), 0);
				if (t != null && (!button || t.GetComponents<tk2dButton>().Length > 0)) return t;
			}
			return null;
		}

		static void Tap(string path)
		{
			Transform t = OnScreenAt(path, true);
			if (t == null) Console.WriteLine("! no button " + path);
			else t.GetComponents<tk2dButton>()[0].Press();
		}

		static tk2dButton sHeld;

		// The finger on the object at PATH: where the mouse is and what a ray from it hits.
		static void Point(string arg, bool down)
		{
			string[] a = arg.Split(' ');
			Transform t = OnScreenAt(a[0], false);
			if (t == null) { Console.WriteLine("! nothing at " + a[0]); return; }
			float dx = a.Length > 1 ? float.Parse(a[1], CultureInfo.InvariantCulture) : 0f;
			Input.mousePosition = t.position + new Vector3(dx, 0f, 0f);
			Physics.Pointed = t.GetComponent<Collider>();
			if (down)
			{
				Input.SetMouseButton(0, true);
				tk2dButton[] buttons = t.GetComponents<tk2dButton>();
				sHeld = buttons.Length > 0 ? buttons[0] : null;
				if (sHeld != null) sHeld.Down();
			}
			EngineLoop.Frame();
		}

		static void Release()
		{
			Input.SetMouseButton(0, false);
			if (sHeld != null) sHeld.Up();
			sHeld = null;
			EngineLoop.Frame();
		}

		static void Send(string arg)
		{
			int sp = arg.IndexOf(' ');
			string method = sp < 0 ? arg : arg.Substring(0, sp);
			string value = sp < 0 ? null : arg.Substring(sp + 1);
			// The open popup takes the touches; without one, the page, then its bars.
			List<GameObject> targets = OpenPopups();
			if (targets.Count > 1) targets.RemoveRange(1, targets.Count - 1);
			if (targets.Count == 0) targets = Screen().FindAll(g => g.GetComponents<PageManager>().Length > 0);
			foreach (GameObject target in targets)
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
						return;
					}
			Console.WriteLine("! no method " + method + " on " + (targets.Count > 0 ? targets[0].tag : "the screen"));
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
