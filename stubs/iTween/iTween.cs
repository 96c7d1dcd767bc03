// Stand-in for the iTween asset package: tweens that run on the engine's frames. Each call adds
// an iTween component to the object; after its delay it moves, scales, shakes the object or
// eases a value over its time, sends "onupdate" each frame and "oncomplete" at the end, then
// removes itself. A looping tween ("loop" restarts, "pingPong" turns back) never completes.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	// Families of three (in, out, in-out) after linear: Ease relies on the order.
	public enum EaseType
	{
		/// <summary>
		/// This stub's EaseType has no spring or punch entries, unlike iTween's. An "easetype"
		/// string that names one of them fails to parse here, so Parse falls back to the
		/// easeOutExpo default.
		/// </summary>
		linear,
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc, easeInBounce, easeOutBounce, easeInOutBounce,
		easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic
	}
	public enum LoopType { none, loop, pingPong }

	Hashtable mArgs;
	string mType, mMethod;
	float mTime, mStartAt, mRun;
	EaseType mEase;
	LoopType mLoop;
	bool mLocal, mRunning, mReverse, mDone, mShakeStart;
	object mFrom, mTo;
	Vector3 mMoved;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "move", "by"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to"); }
	public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, args, "scale", "by"); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shake", "position"); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, "value", "to"); }

	// Removes the object's tweens (those whose type and method begin with type, e.g. "move").
	public static void Stop(GameObject target) { Stop(target, ""); }
	public static void Stop(GameObject target, string type)
	{
		if (target == null) return;
		foreach (iTween t in target.GetComponents<iTween>())
			if ((t.mType + t.mMethod).StartsWith(type ?? "", StringComparison.OrdinalIgnoreCase)) t.Dispose();
	}

	static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		iTween t = target.AddComponent<iTween>();
		t.mArgs = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		t.mType = type;
		t.mMethod = method;
		// This stub always takes the time from "time" (default one second) and ignores a "speed"
		// argument, unlike iTween, which works the time out from the distance and the speed when
		// "speed" is given.
		t.mTime = t.Float("time", 1f);
		t.mStartAt = Time.time + t.Float("delay", 0f);
		t.mEase = t.Parse("easetype", EaseType.easeOutExpo);
		t.mLoop = t.Parse("looptype", LoopType.none);
		t.mLocal = t.mArgs["islocal"] is bool && (bool)t.mArgs["islocal"];
	}

	float Float(string key, float value) { return mArgs[key] == null ? value : Convert.ToSingle(mArgs[key]); }
	T Parse<T>(string key, T value) where T : struct
	{
		object v = mArgs[key];
		T parsed;
		if (v is T) return (T)v;
		return v is string && Enum.TryParse((string)v, true, out parsed) ? parsed : value;
	}
	// Vector3 from "amount" or from "x", "y", "z" over the given one.
	Vector3 Axes(Vector3 v, string key)
	{
		if (mArgs[key] is Vector3) return (Vector3)mArgs[key];
		return new Vector3(Float("x", v.x), Float("y", v.y), Float("z", v.z));
	}

	Vector3 Position
	{
		get { return mLocal ? transform.localPosition : transform.position; }
		set { if (mLocal) transform.localPosition = value; else transform.position = value; }
	}

	void Dispose()
	{
		mDone = true;
		Destroy(this);
	}

	void Update()
	{
		if (mDone || mArgs == null) return;
		if (!mRunning)
		{
			if (Time.time < mStartAt - 1e-4f) return;
			Begin();
			if (mDone) return;
		}
		mRun += Time.deltaTime;
		bool end = !(mRun < mTime - 1e-4f); // a time of NaN ends at once, as in iTween
		float p = end ? 1f : mRun / mTime;
		Apply(mReverse ? 1f - p : p);
		if (!end) return;
		mRun = 0f;
		if (mLoop == LoopType.pingPong) mReverse = !mReverse;
		else if (mLoop == LoopType.none)
		{
			Dispose();
			Callback("oncomplete");
		}
	}

	void Begin()
	{
		mRunning = true;
		if (mType != "value")
			foreach (iTween t in GetComponents<iTween>())
			{
				if (t == this || t.mDone || !t.mRunning || t.mType != mType || t.mMethod != mMethod) continue;
				// The same tween again leaves the running one alone; another one replaces it.
				if (SameArgs(t.mArgs)) { Dispose(); return; }
				t.Dispose();
			}
		switch (mType + mMethod)
		{
			case "moveto":
				mFrom = Position;
				mTo = mArgs["position"] is Transform ? ((Transform)mArgs["position"]).position : Axes(Position, "position");
				break;
			case "moveby": mTo = Axes(Vector3.zero, "amount"); break;
			case "scaleto":
				mFrom = transform.localScale;
				mTo = mArgs["scale"] is Transform ? ((Transform)mArgs["scale"]).localScale : Axes(transform.localScale, "scale");
				break;
			case "scaleby":
				mFrom = transform.localScale;
				mTo = Vector3.Scale(transform.localScale, Axes(Vector3.one, "amount"));
				break;
			case "shakeposition":
				mFrom = Position;
				mTo = Axes(Vector3.zero, "amount");
				mShakeStart = true;
				break;
			default:
				mFrom = mArgs["from"];
				mTo = mArgs["to"];
				break;
		}
		Callback("onstart");
	}

	bool SameArgs(Hashtable other)
	{
		if (other.Count != mArgs.Count) return false;
		foreach (DictionaryEntry e in mArgs)
			if (!Equals(e.Value, other[e.Key])) return false;
		return true;
	}

	void Apply(float p)
	{
		float e = p >= 1f ? 1f : p <= 0f ? 0f : Ease(mEase, p);
		switch (mType + mMethod)
		{
			case "moveto": Position = (Vector3)Lerp(mFrom, mTo, e); break;
			case "moveby":
				Vector3 moved = (Vector3)mTo * e;
				Position += moved - mMoved;
				mMoved = moved;
				break;
			case "scaleto":
			case "scaleby": transform.localScale = (Vector3)Lerp(mFrom, mTo, e); break;
			case "shakeposition":
				// A full kick first, then random shakes that die away; the object ends where it was.
				Vector3 a = (Vector3)mTo * (mShakeStart ? 1f : 1f - p);
				Position = (Vector3)mFrom + (mShakeStart ? a : new Vector3(Shake(a.x), Shake(a.y), Shake(a.z)));
				mShakeStart = false;
				break;
			default:
				Send("onupdate", Lerp(mFrom, mTo, e));
				return;
		}
		Callback("onupdate");
	}
	static float Shake(float a) { return UnityEngine.Random.Range(-a, a); }

	static object Lerp(object from, object to, float e)
	{
		if (e >= 1f) return to is int || to is double ? Convert.ToSingle(to) : to;
		if (from is Vector3)
		{
			Vector3 a = (Vector3)from, b = (Vector3)to;
			return a + (b - a) * e;
		}
		if (from is Vector2)
		{
			Vector2 a = (Vector2)from, b = (Vector2)to;
			return a + (b - a) * e;
		}
		if (from is Color)
		{
			Color a = (Color)from, b = (Color)to;
			return a + (b - a) * e;
		}
		if (from is Rect)
		{
			Rect a = (Rect)from, b = (Rect)to;
			return new Rect(L(a.x, b.x, e), L(a.y, b.y, e), L(a.width, b.width, e), L(a.height, b.height, e));
		}
		return L(Convert.ToSingle(from), Convert.ToSingle(to), e);
	}
	static float L(float a, float b, float e) { return a + (b - a) * e; }

	void Callback(string key) { Send(key, mArgs[key + "params"]); }
	void Send(string key, object value)
	{
		string message = mArgs[key] as string;
		if (string.IsNullOrEmpty(message)) return;
		GameObject target = mArgs[key + "target"] as GameObject;
		if ((object)target == null) target = gameObject;
		if (target != null) target.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
	}

	static float Ease(EaseType type, float t)
	{
		if (type == EaseType.linear) return t;
		int family = ((int)type - 1) / 3, mode = ((int)type - 1) % 3;
		if (mode == 0) return In(family, t);
		if (mode == 1) return 1f - In(family, 1f - t);
		return t < 0.5f ? In(family, 2f * t) / 2f : 1f - In(family, 2f - 2f * t) / 2f;
	}
	// The "in" curve of each family, in EaseType's order; "out" and "in-out" are made from it.
	static float In(int family, float t)
	{
		switch (family)
		{
			case 0: return t * t;
			case 1: return t * t * t;
			case 2: return t * t * t * t;
			case 3: return t * t * t * t * t;
			case 4: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case 5: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
			case 6: return 1f - Mathf.Sqrt(1f - t * t);
			case 7: return 1f - BounceOut(1f - t);
			case 8: return t * t * (2.70158f * t - 1.70158f);
			default: return t <= 0f || t >= 1f ? t : -Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1.075f) * 2f * Mathf.PI / 0.3f);
		}
	}
	static float BounceOut(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
