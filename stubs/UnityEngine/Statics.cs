// Stand-in for the Unity engine's static services: Time (fixed 1/40 s step), Input and the
// on-screen keyboards (they keep what the host feeds them), Screen, Application, SystemInfo,
// Debug and PlayerPrefs (kept in a file under Application.persistentDataPath).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// Fixed in this stub and not scaled by timeScale, whereas Unity's deltaTime is the last
		/// frame's duration scaled by timeScale.
		/// </summary>
		public static float deltaTime { get { return 1f / 40f; } }
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get { return time + away; } }
		internal static float away;
		// Host side: the program spent S seconds in the background: real time passed, no frame ran.
		public static void Away(float s) { away += s; }
		public static int frameCount { get { return EngineLoop.FrameCount; } }
	}

	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, A = 97, D = 100, Menu = 319 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public static class Input
	{
		static readonly bool[] sHeld = new bool[3], sDown = new bool[3], sUp = new bool[3];
		static readonly HashSet<KeyCode> sKeys = new HashSet<KeyCode>(), sKeysDown = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; set; }
		public static bool multiTouchEnabled { get; set; }

		public static bool GetMouseButton(int b) { return sHeld[b]; }
		public static bool GetMouseButtonDown(int b) { return sDown[b]; }
		public static bool GetMouseButtonUp(int b) { return sUp[b]; }
		public static bool GetKey(KeyCode k) { return sKeys.Contains(k); }
		public static bool GetKeyDown(KeyCode k) { return sKeysDown.Contains(k); }

		// Host side: what the player presses, for the frames that follow.
		public static void SetMouseButton(int b, bool down)
		{
			if (down && !sHeld[b]) sDown[b] = true;
			if (!down && sHeld[b]) sUp[b] = true;
			sHeld[b] = down;
		}
		public static void PressKey(KeyCode k) { sKeys.Add(k); sKeysDown.Add(k); }
		internal static void EndFrame()
		{
			for (int i = 0; i < 3; i++) sDown[i] = sUp[i] = false;
			sKeysDown.Clear();
			// Held keys are cleared here too, so GetKey is true only until the next EndFrame after
			// PressKey; Unity keeps it true while the key stays down.
			sKeys.Clear();
		}
		internal static void Reset()
		{
			EndFrame();
			for (int i = 0; i < 3; i++) sHeld[i] = false;
			TouchScreenKeyboard.Opened = null;
		}
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }
	public enum iPhoneKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	public class TouchScreenKeyboard
	{
		// Host side: the keyboard last opened, while it is open.
		public static TouchScreenKeyboard Opened { get; set; }
		public static bool visible { get { return Opened != null && Opened.active; } }

		public string text;
		public bool done;
		public bool wasCanceled;
		public bool active = true;

		/// <summary>
		/// The keyboard type and the flags are ignored in this stub; Unity opens the keyboard they
		/// describe.
		/// </summary>
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type = TouchScreenKeyboardType.Default,
			bool autocorrection = true, bool multiline = false, bool secure = false)
		{
			Opened = new TouchScreenKeyboard { text = text ?? "" };
			return Opened;
		}
	}

	public class iPhoneKeyboard : TouchScreenKeyboard
	{
		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType type, bool autocorrection, bool multiline, bool secure)
		{
			var k = new iPhoneKeyboard { text = text ?? "" };
			Opened = k;
			return k;
		}
	}

	public struct LayerMask
	{
		static readonly System.Collections.Generic.List<string> sNames = new System.Collections.Generic.List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public int value;
		public static int NameToLayer(string layerName)
		{
			// An unknown name is added and given the next index in this stub; Unity returns -1 for
			// a name with no layer.
			if (!sNames.Contains(layerName)) sNames.Add(layerName);
			return sNames.IndexOf(layerName);
		}
		public static string LayerToName(int layer) { return layer >= 0 && layer < sNames.Count ? sNames[layer] : ""; }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 960;
		public static int sleepTimeout { get; set; }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		static string sDataPath;
		public static int targetFrameRate { get; set; }
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool isPlaying { get { return true; } }
		public static string OpenedURL { get; private set; }
		public static bool QuitRequested { get; private set; }

		// The host names the folder; by default one under the system's temporary folder.
		public static string persistentDataPath
		{
			get
			{
				if (sDataPath == null) SetDataPath(Path.Combine(Path.GetTempPath(), "game-player-data"));
				return sDataPath;
			}
		}
		public static void SetDataPath(string path)
		{
			Directory.CreateDirectory(path);
			sDataPath = path;
			PlayerPrefs.Reload();
		}
		public static void OpenURL(string url) { OpenedURL = url; Debug.Log("OpenURL " + url); }
		public static void Quit() { QuitRequested = true; }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Stand-in device"; } }
	}

	public static class Debug
	{
		// Where the engine's log goes; the host may send it elsewhere (null: nowhere).
		public static TextWriter Out = Console.Error;
		public static void Log(object message) { if (Out != null) Out.WriteLine(message); }
		/// <summary>
		/// Warnings and errors come out as plain log lines in this stub, with no level, unlike
		/// Unity's separate log types.
		/// </summary>
		public static void LogWarning(object message) { Log(message); }
		public static void LogError(object message) { Log(message); }
		public static void LogException(Exception e) { Log(e); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> sValues;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (sValues == null)
				{
					sValues = new Dictionary<string, string>();
					if (File.Exists(FilePath))
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int i = line.IndexOf('\t');
							if (i > 0) sValues[Unescape(line.Substring(0, i))] = Unescape(line.Substring(i + 1));
						}
				}
				return sValues;
			}
		}
		internal static void Reload() { sValues = null; }
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

		public static void Save()
		{
			var lines = new List<string>();
			foreach (KeyValuePair<string, string> p in Values) lines.Add(Escape(p.Key) + "\t" + Escape(p.Value));
			File.WriteAllLines(FilePath, lines);
		}
		/// <summary>
		/// Each set rewrites the whole file at once in this stub; Unity writes PlayerPrefs to disk
		/// on Save or on quitting.
		/// </summary>
		static void Set(string key, string value) { Values[key] = value; Save(); }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0)
		{
			string v; int i;
			return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0f)
		{
			string v; float f;
			return Values.TryGetValue(key, out v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f) ? f : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}
	}
}
