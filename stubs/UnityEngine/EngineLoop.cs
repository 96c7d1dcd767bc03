// Stand-in for the Unity engine's player loop (not a Unity type: the host drives it).
// Awake/OnEnable/OnDisable follow activation; each frame runs Start, Update, due invokes,
// coroutines, LateUpdate and the pending Destroy calls, then moves Time on by a fixed 1/40 s.
// An exception in a script is logged and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal class Invocation { public string method; public float at; public float rate; }
		class Pending { public Object obj; public float at; }

		static readonly List<GameObject> sRoots = new List<GameObject>();
		static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		static readonly List<Pending> sDestroy = new List<Pending>();
		static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();

		public static readonly List<Exception> Errors = new List<Exception>();
		public static int FrameCount { get; private set; }

		// Forgets the scene and the clock: a new run of the program.
		public static void Reset()
		{
			sRoots.Clear(); sBehaviours.Clear(); sDestroy.Clear(); Errors.Clear();
			FrameCount = 0;
			Time.time = 0f;
			Time.away = 0f;
			Input.Reset();
			Resources.Reset();
			PlayerPrefs.Reload();
			Random.seed = 0;
		}

		// Host side: an object of the scene file (which is not here); like a loaded prefab, it
		// makes a missing child or component when the code asks for it.
		public static GameObject SceneObject(string name, string tag = "Untagged")
		{
			var go = new GameObject(name, false) { tag = tag, mAutoMake = true };
			AddRoot(go);
			return go;
		}

		// Host side: a scene object or prefab whose children and components the host has given in
		// full; like an object the code makes itself, it no longer makes a missing one.
		public static void Given(GameObject go)
		{
			go.mAutoMake = false;
			foreach (Transform c in go.transform.mChildren) Given(c.gameObject);
		}

		internal static void AddRoot(GameObject go)
		{
			if (!go.mIsRoot) { go.mIsRoot = true; sRoots.Add(go); }
			Refresh(go);
		}
		internal static void RemoveRoot(GameObject go)
		{
			if (go.mIsRoot) { go.mIsRoot = false; sRoots.Remove(go); }
		}

		public static List<GameObject> AllSceneObjects()
		{
			var l = new List<GameObject>();
			foreach (GameObject r in sRoots.ToArray()) if (!r.mIsAsset && !r.mDestroyed) Walk(r, l);
			return l;
		}
		static void Walk(GameObject go, List<GameObject> l)
		{
			l.Add(go);
			foreach (Transform c in go.transform.mChildren) Walk(c.gameObject, l);
		}

		// Runs Awake, OnEnable and OnDisable where activation or enabling changed.
		internal static void Refresh(GameObject go, Component only = null)
		{
			if (only != null) { Update(only as MonoBehaviour); return; }
			var l = new List<GameObject>();
			Walk(go, l);
			foreach (GameObject g in l)
				foreach (Component c in g.mComponents.ToArray()) Update(c as MonoBehaviour);
		}
		static void Update(MonoBehaviour b)
		{
			if (b == null || b.mDestroyed) return;
			bool live = b.gameObject.activeInHierarchy;
			if (live && !b.mAwoken)
			{
				b.mAwoken = true;
				sBehaviours.Add(b);
				Send(b, "Awake");
			}
			live = b.gameObject.activeInHierarchy;
			if (live && b.mEnabled && !b.mOnEnabled && !b.mDestroyed)
			{
				b.mOnEnabled = true;
				Send(b, "OnEnable");
			}
			else if ((!live || !b.mEnabled) && b.mOnEnabled)
			{
				b.mOnEnabled = false;
				if (!live) b.StopAllCoroutines();
				Send(b, "OnDisable");
			}
		}

		static MethodInfo Method(Type t, string name)
		{
			string key = t.FullName + ":" + name;
			MethodInfo m;
			if (sMethods.TryGetValue(key, out m)) return m;
			for (Type x = t; x != null && x != typeof(MonoBehaviour) && m == null; x = x.BaseType)
				m = x.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			sMethods[key] = m;
			return m;
		}
		static void Send(MonoBehaviour b, string name)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return;
			try
			{
				object r = m.Invoke(b, null);
				if (r is IEnumerator) b.StartCoroutine((IEnumerator)r);
			}
			catch (TargetInvocationException e) { Log(e.InnerException); }
		}
		public static void Log(Exception e)
		{
			Errors.Add(e);
			Debug.LogException(e);
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / Time.deltaTime);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Frame()
		{
			// Start, also for what a Start makes, before the first Update
			MonoBehaviour[] all;
			int started, passes = 0;
			do
			{
				all = sBehaviours.ToArray();
				started = 0;
				foreach (MonoBehaviour b in all)
					if (!b.mDestroyed && !b.mStarted && b.isActiveAndEnabled) { b.mStarted = true; started++; Send(b, "Start"); }
			} while (started > 0 && ++passes < 10);
			foreach (MonoBehaviour b in all)
				if (!b.mDestroyed && b.mStarted && b.isActiveAndEnabled) Send(b, "Update");
			foreach (MonoBehaviour b in sBehaviours.ToArray())
			{
				if (b.mDestroyed) continue;
				foreach (Invocation i in b.mInvokes.ToArray())
				{
					if (i.at > Time.time + 1e-4f || !b.mInvokes.Contains(i)) continue;
					if (i.rate < 0f) b.mInvokes.Remove(i); else i.at += Math.Max(i.rate, Time.deltaTime);
					try { GameObject.Call(b, i.method, null); } catch (Exception e) { Log(e); }
				}
				foreach (Coroutine c in b.mCoroutines.ToArray()) Step(c);
			}
			foreach (MonoBehaviour b in all)
				if (!b.mDestroyed && b.mStarted && b.isActiveAndEnabled) Send(b, "LateUpdate");
			foreach (MonoBehaviour b in all)
				if (!b.mDestroyed && b.mStarted && b.isActiveAndEnabled) Send(b, "OnGUI");
			foreach (Pending p in sDestroy.ToArray())
				if (p.at <= Time.time + 1e-4f) { sDestroy.Remove(p); DestroyNow(p.obj); }
			sBehaviours.RemoveAll(b => b.mDestroyed);
			Input.EndFrame();
			FrameCount++;
			Time.time += Time.deltaTime;
		}

		class Wait { public float until; }

		internal static void Step(Coroutine c)
		{
			if (c.mDone || c.mFrame == FrameCount && c.mStepped) return;
			object w = c.mWaitFor;
			if (w is Wait && ((Wait)w).until > Time.time + 1e-4f) return;
			if (w is Coroutine && !((Coroutine)w).mDone) return;
			if (w is WWW && !((WWW)w).isDone) return;
			c.mStepped = true;
			c.mFrame = FrameCount;
			bool more;
			try { more = c.mRoutine.MoveNext(); }
			catch (Exception e) { Log(e); more = false; }
			if (!more)
			{
				c.mDone = true;
				c.mOwner.mCoroutines.Remove(c);
				return;
			}
			object y = c.mRoutine.Current;
			if (y is WaitForSeconds) y = new Wait { until = Time.time + ((WaitForSeconds)y).mSeconds };
			else if (y is IEnumerator) y = c.mOwner.StartCoroutine((IEnumerator)y);
			c.mWaitFor = y;
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			sDestroy.Add(new Pending { obj = obj, at = Time.time + t });
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject)
			{
				var go = (GameObject)obj;
				foreach (Transform c in go.transform.mChildren.ToArray()) DestroyNow(c.gameObject);
				foreach (Component c in go.mComponents.ToArray()) Gone(c);
				go.transform.Detach();
				RemoveRoot(go);
				go.mDestroyed = true;
			}
			else if (obj is Transform) DestroyNow(((Transform)obj).gameObject);
			else if (obj is Component)
			{
				Gone((Component)obj);
				((Component)obj).gameObject.mComponents.Remove((Component)obj);
			}
			else obj.mDestroyed = true;
		}
		static void Gone(Component c)
		{
			var b = c as MonoBehaviour;
			if (b != null)
			{
				if (b.mOnEnabled) { b.mOnEnabled = false; Send(b, "OnDisable"); }
				if (b.mAwoken) Send(b, "OnDestroy");
				b.StopAllCoroutines();
				b.CancelInvoke();
			}
			c.mDestroyed = true;
		}
	}
}
