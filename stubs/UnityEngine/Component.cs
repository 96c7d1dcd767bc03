// Stand-in for the Unity engine: Component, Transform, Behaviour and MonoBehaviour.
// MonoBehaviour's Invoke, InvokeRepeating and coroutines are run by EngineLoop's frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		GameObject mGameObject;
		internal void Attach(GameObject go) { mGameObject = go; }

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }
		public bool active { get { return mGameObject.active; } set { mGameObject.active = value; } }
		public bool CompareTag(string t) { return mGameObject.tag == t; }

		public T GetComponent<T>() where T : Component { return mGameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }
		public Component GetComponent(string type) { return mGameObject.GetComponent(type); }
		public T[] GetComponents<T>() where T : Component { return mGameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return mGameObject.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type type) { return mGameObject.GetComponentInChildren(type); }
		public T[] GetComponentsInChildren<T>() where T : Component { return mGameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return mGameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { mGameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { mGameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { mGameObject.SendMessage(methodName, value, options); }

		public Renderer renderer { get { return mGameObject.renderer; } }
		public Collider collider { get { return mGameObject.collider; } }
		public Camera camera { get { return mGameObject.camera; } }
		public AudioSource audio { get { return mGameObject.audio; } }
		public Animation animation { get { return mGameObject.animation; } }
		public GUIText guiText { get { return mGameObject.guiText; } }
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> mChildren = new List<Transform>();
		Transform mParent;
		Vector3 mLocalPosition = Vector3.zero;
		Vector3 mLocalScale = Vector3.one;
		Quaternion mLocalRotation = Quaternion.identity;

		public Transform parent
		{
			get { return mParent; }
			set { SetParent(value); }
		}
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			AttachTo(p);
			if (worldPositionStays) position = pos;
			EngineLoop.Refresh(gameObject);
		}
		internal void Detach()
		{
			if (mParent != null) mParent.mChildren.Remove(this);
			mParent = null;
		}
		internal void AttachTo(Transform p)
		{
			if (mParent != null) mParent.mChildren.Remove(this);
			else EngineLoop.RemoveRoot(gameObject);
			mParent = p;
			if (p != null) p.mChildren.Add(this);
			else EngineLoop.AddRoot(gameObject);
		}

		public Transform root { get { Transform t = this; while (t.mParent != null) t = t.mParent; return t; } }
		public int childCount { get { return mChildren.Count; } }
		public Transform GetChild(int index) { return mChildren[index]; }
		public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }

		public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
		public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }
		public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }
		public Vector3 localEulerAngles { get { return mLocalRotation.eulerAngles; } set { mLocalRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale
		{
			get { return mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); }
		}
		public Vector3 position
		{
			// World position adds up the parents' positions and scales only, leaving out their
			// rotation, unlike Unity, where a rotated parent also turns the child's offset.
			get { return mParent == null ? mLocalPosition : mParent.position + Vector3.Scale(mParent.lossyScale, mLocalPosition); }
			set
			{
				if (mParent == null) { mLocalPosition = value; return; }
				Vector3 s = mParent.lossyScale, d = value - mParent.position;
				mLocalPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
			}
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
		public Quaternion rotation
		{
			get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
			set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		/// <summary>
		/// Adds v straight to localPosition, so it ignores this object's rotation and is scaled by
		/// the parent; Unity's Translate(v) moves v world units along the object's own axes.
		/// </summary>
		public void Translate(Vector3 v) { localPosition += v; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		/// <summary>
		/// relativeTo is ignored and v is always added in world space, while Unity moves along the
		/// object's own axes for Space.Self.
		/// </summary>
		public void Translate(Vector3 v, Space relativeTo) { position += v; }

		// Finds a child by name or "a/b" path; on scene objects and prefabs a missing one is made.
		public Transform Find(string name)
		{
			// Unity returns null for a missing child; here that happens only when this object
			// lacks mAutoMake, otherwise each missing path part becomes a new child that can
			// itself make more.
			Transform t = FindNoMake(name);
			if (t != null || !gameObject.mAutoMake) return t;
			t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = t.FindNoMake(part);
				if (next == null)
				{
					var go = new GameObject(part, false);
					go.mAutoMake = true;
					next = go.transform;
					next.AttachTo(t);
					EngineLoop.Refresh(go);
				}
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
		internal Transform FindNoMake(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.mChildren) if (c.name == part && !c.mDestroyed) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}
	}

	public enum Space { World, Self }

	public class Behaviour : Component
	{
		internal bool mEnabled = true;
		public bool enabled
		{
			get { return mEnabled; }
			set { mEnabled = value; EngineLoop.Refresh(gameObject, this); }
		}
		public bool isActiveAndEnabled { get { return mEnabled && gameObject.activeInHierarchy; } }
	}

	public class Coroutine : YieldInstruction
	{
		internal IEnumerator mRoutine;
		internal MonoBehaviour mOwner;
		internal bool mDone;
		internal object mWaitFor;
		internal int mFrame;
		internal bool mStepped;
	}
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}
	/// <summary>
	/// A coroutine yielding either of these resumes at its step in a later frame, as with any other
	/// unhandled value, whereas Unity resumes it at the end of the same frame or after the next
	/// physics step.
	/// </summary>
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken, mOnEnabled, mStarted;
		internal readonly List<Coroutine> mCoroutines = new List<Coroutine>();
		internal readonly List<EngineLoop.Invocation> mInvokes = new List<EngineLoop.Invocation>();

		public bool useGUILayout { get; set; }
		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			mInvokes.Add(new EngineLoop.Invocation { method = methodName, at = Time.time + time, rate = repeatRate });
		}
		public void CancelInvoke() { mInvokes.Clear(); }
		public void CancelInvoke(string methodName) { mInvokes.RemoveAll(i => i.method == methodName); }
		public bool IsInvoking() { return mInvokes.Count > 0; }
		public bool IsInvoking(string methodName) { return mInvokes.Exists(i => i.method == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { mRoutine = routine, mOwner = this };
			mCoroutines.Add(c);
			EngineLoop.Step(c);
			return c;
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
			var r = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
			return r == null ? null : StartCoroutine(r);	// a method that is no coroutine just runs, as in Unity
		}
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in mCoroutines.ToArray())
				if (c.mRoutine.GetType().Name.Contains("<" + methodName + ">")) { c.mDone = true; mCoroutines.Remove(c); }
		}
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in mCoroutines.ToArray()) if (c.mRoutine == routine) { c.mDone = true; mCoroutines.Remove(c); }
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.mDone = true; mCoroutines.Remove(routine); } }
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in mCoroutines) c.mDone = true;
			mCoroutines.Clear();
		}
	}
}
