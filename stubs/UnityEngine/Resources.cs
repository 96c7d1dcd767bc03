// Stand-in for the Unity engine's Resources: the game's prefabs are not here, so a load gives
// a blank prefab named and tagged after the path's last part (kept, as Unity keeps its assets);
// a Texture2D or AudioClip load gives a blank of that type; a TextAsset comes from the data
// file of that path under Resources.Root (the game ships its data files there).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> sLoaded = new Dictionary<string, Object>();

		// The folder of the shipped data files: "Resources" beside the running program.
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		// Host side: runs once for each prefab made, so that the host can give it the values the
		// prefab file would hold (tags, inspector fields).
		public static Action<string, GameObject> PrefabMade;

		internal static void Reset() { sLoaded.Clear(); }

		static string DataFile(string path)
		{
			if (!Directory.Exists(Root)) return null;
			string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			string[] files = Directory.GetFiles(dir, Path.GetFileName(path) + ".*");
			return files.Length > 0 ? files[0] : null;
		}

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			string key = type.FullName + ":" + path;
			Object o;
			if (sLoaded.TryGetValue(key, out o) && o != null) return o;
			string name = Path.GetFileName(path);
			string file = DataFile(path);
			if (type == typeof(TextAsset) || (file != null && (type == typeof(Object) || type == typeof(GameObject))))
				o = new TextAsset(file == null ? null : File.ReadAllBytes(file)) { name = name };
			else if (typeof(Texture).IsAssignableFrom(type) || type == typeof(AudioClip) || type == typeof(Material))
			{
				o = (Object)Activator.CreateInstance(type == typeof(Texture) ? typeof(Texture2D) : type);
				o.name = name;
			}
			else
			{
				var go = new GameObject(name, false) { tag = name, mIsAsset = true, mAutoMake = true };
				go.mIsRoot = false;
				if (PrefabMade != null) PrefabMade(path, go);
				o = typeof(Component).IsAssignableFrom(type) ? (Object)go.GetComponent(type) : go;
			}
			sLoaded[key] = o;
			return o;
		}

		public static void UnloadUnusedAssets() { }
	}

	public class TextAsset : Object
	{
		readonly byte[] mBytes;
		public TextAsset() : this(null) { }
		internal TextAsset(byte[] bytes) { mBytes = bytes ?? new byte[0]; }
		public byte[] bytes { get { return mBytes; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(mBytes); } }
	}
}
