// Stand-in for the Unity engine (UnityEngine.GameObject): an object of the scene with its
// transform and components. Scene objects made by the host and loaded prefabs (with their
// children and copies) make a missing child or component when the code asks for it, standing
// in for the scene and prefab files that are not here; objects the code makes itself don't.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;
		internal bool mAutoMake;
		internal bool mIsAsset;
		internal bool mIsRoot;
		Transform mTransform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { EngineLoop.AddRoot(this); }
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool unused)
		{
			this.name = name;
			mTransform = new Transform();
			mTransform.Attach(this);
			mComponents.Add(mTransform);
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return mActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (!mActiveSelf || mDestroyed) return false;
				Transform p = mTransform.parent;
				return p == null ? mIsRoot && !mIsAsset : p.gameObject.activeInHierarchy;
			}
		}
		internal bool InScene
		{
			get { Transform r = mTransform.root; return r.gameObject.mIsRoot && !r.gameObject.mIsAsset && !mDestroyed; }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			mActiveSelf = value;
			EngineLoop.Refresh(this);
		}
		public void SetActiveRecursively(bool state)
		{
			SetFlags(this, state);
			EngineLoop.Refresh(this);
		}
		static void SetFlags(GameObject go, bool state)
		{
			go.mActiveSelf = state;
			foreach (Transform c in go.mTransform.mChildren) SetFlags(c.gameObject, state);
		}
		internal void WakeTree() { EngineLoop.Refresh(this); }

		public bool CompareTag(string t) { return tag == t; }

		// ---- components
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className)
		{
			Type t = FindType(className);
			if (t == null) { Debug.LogError("AddComponent: no type " + className); return null; }
			return AddComponent(t);
		}
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return mTransform;
			var c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			mComponents.Add(c);
			EngineLoop.Refresh(this, c);
			return c;
		}

		internal Component GetComponentNoMake(Type type)
		{
			foreach (Component c in mComponents)
				if (type.IsInstanceOfType(c) && !c.mDestroyed) return c;
			return null;
		}
		public Component GetComponent(Type type)
		{
			Component c = GetComponentNoMake(type);
			// When nothing matches, Unity's GetComponent returns null, but here an object with
			// mAutoMake adds and returns a new component of any concrete type other than
			// Component, Behaviour and MonoBehaviour; the renderer, collider and similar
			// properties below go through this too.
			if (c == null && mAutoMake && !type.IsAbstract && !type.IsInterface && typeof(Component).IsAssignableFrom(type)
				&& type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour))
				c = AddComponent(type);
			return c;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			Type t = FindType(type);
			return t == null ? null : GetComponent(t);
		}
		public T[] GetComponents<T>() where T : Component
		{
			var l = new List<T>();
			foreach (Component c in mComponents) if (c is T && !c.mDestroyed) l.Add((T)c);
			return l.ToArray();
		}
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		public Component GetComponentInChildren(Type type)
		{
			if (!mActiveSelf) return null;
			Component c = GetComponentNoMake(type);
			if (c != null) return c;
			foreach (Transform child in mTransform.mChildren)
			{
				c = child.gameObject.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			var l = new List<T>();
			Collect(this, l, includeInactive);
			return l.ToArray();
		}
		static void Collect<T>(GameObject go, List<T> l, bool inactive) where T : Component
		{
			if (!inactive && !go.mActiveSelf) return;
			foreach (Component c in go.mComponents) if (c is T && !c.mDestroyed) l.Add((T)c);
			foreach (Transform child in go.mTransform.mChildren) Collect(child.gameObject, l, inactive);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		// ---- messages
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy || mIsAsset)
				foreach (Component c in mComponents.ToArray())
					if (c is MonoBehaviour && !c.mDestroyed) received |= Call(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		internal static bool Call(object target, string methodName, object value)
		{
			MethodInfo best = null;
			for (Type t = target.GetType(); t != null && best == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != methodName) continue;
					int n = m.GetParameters().Length;
					if (n == 1 && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value))) { best = m; break; }
					if (n == 0 && best == null) best = m;
				}
			if (best == null) return false;
			object[] args = best.GetParameters().Length == 0 ? null : new object[] { value };
			object r;
			try { r = best.Invoke(target, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (r is System.Collections.IEnumerator && target is MonoBehaviour)
				((MonoBehaviour)target).StartCoroutine((System.Collections.IEnumerator)r);
			return true;
		}

		// ---- finding
		public static GameObject Find(string name)
		{
			bool fromRoot = name.StartsWith("/");
			string[] parts = name.TrimStart('/').Split('/');
			string rest = string.Join("/", parts, 1, parts.Length - 1);
			foreach (GameObject go in EngineLoop.AllSceneObjects())
			{
				if (!go.activeInHierarchy || go.name != parts[0]) continue;
				if (fromRoot && go.transform.parent != null) continue;
				if (parts.Length == 1) return go;
				Transform t = go.transform.FindNoMake(rest);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in EngineLoop.AllSceneObjects())
				if (go.activeInHierarchy && go.tag == tag) return go;
			// A tag that matches nothing, defined or not, gives null here; Unity throws a
			// UnityException when the tag is not defined in the project.
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		static readonly Dictionary<string, Type> sTypes = new Dictionary<string, Type>();
		internal static Type FindType(string name)
		{
			Type found;
			if (sTypes.TryGetValue(name, out found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false);
				if (t == null)
					foreach (Type x in SafeTypes(a))
						if (x.Name == name && typeof(Component).IsAssignableFrom(x)) { t = x; break; }
				if (t != null && typeof(Component).IsAssignableFrom(t)) { found = t; break; }
			}
			sTypes[name] = found;
			return found;
		}
		static Type[] SafeTypes(Assembly a)
		{
			try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return Array.FindAll(e.Types, x => x != null); }
		}
	}
}
