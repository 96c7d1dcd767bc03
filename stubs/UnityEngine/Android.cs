// Stand-in for the Unity engine's Java bridge (AndroidJavaObject, AndroidJavaClass). There is
// no Java device here: an object keeps what "setX" calls and Set give it, and "getX" calls and
// Get give it back; every other call does nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly Dictionary<string, object> mValues = new Dictionary<string, object>();
		public string ClassName { get; private set; }

		public AndroidJavaObject(string className, params object[] args) { ClassName = className; }

		public void Call(string methodName, params object[] args)
		{
			if (methodName.StartsWith("set") && args.Length == 1) mValues[methodName.Substring(3)] = args[0];
		}
		public T Call<T>(string methodName, params object[] args)
		{
			object v;
			if (methodName.StartsWith("get") && mValues.TryGetValue(methodName.Substring(3), out v) && v is T) return (T)v;
			return default(T);
		}
		public void Set<T>(string fieldName, T value) { mValues[fieldName] = value; }
		public T Get<T>(string fieldName)
		{
			object v;
			return mValues.TryGetValue(fieldName, out v) && v is T ? (T)v : default(T);
		}
		public T GetStatic<T>(string fieldName)
		{
			object v;
			if (!mValues.TryGetValue(fieldName, out v) && typeof(T) == typeof(AndroidJavaObject))
				mValues[fieldName] = v = new AndroidJavaObject(ClassName + "$" + fieldName);
			return v is T ? (T)v : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
