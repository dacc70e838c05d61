// Part of the stand-in for the Unity engine: AndroidJavaObject and AndroidJavaClass (no Java VM: calls do nothing
// and answer plainly: an empty string, a stand-in object for an object, default values otherwise; the device's
// getUUID answers a new random UUID, which the game keeps).
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string m_className;

		public AndroidJavaObject(string className, params object[] args) { m_className = className; }
		protected AndroidJavaObject() { }

		internal string ClassName { get { return m_className; } }

		public void Call(string methodName, params object[] args) { }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Plain<ReturnType>(methodName); }
		public void CallStatic(string methodName, params object[] args) { }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Plain<ReturnType>(methodName); }
		public FieldType Get<FieldType>(string fieldName) { return Plain<FieldType>(fieldName); }
		public void Set<FieldType>(string fieldName, FieldType val) { }
		public FieldType GetStatic<FieldType>(string fieldName) { return Plain<FieldType>(fieldName); }
		public void SetStatic<FieldType>(string fieldName, FieldType val) { }

		static T Plain<T>(string name)
		{
			if (typeof(T) == typeof(string)) return (T)(object)(name == "getUUID" ? Guid.NewGuid().ToString() : string.Empty);
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name);
			return default(T);
		}

		public void Dispose() { GC.SuppressFinalize(this); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
