// Part of the stand-in for the Unity engine: AndroidJavaObject and AndroidJavaClass (no Java VM: calls do nothing
// and answer plainly: an empty string, a stand-in object for an object, default values otherwise; the device's
// getUUID answers a new random UUID, which the game keeps). A system-font texture's canvas keeps the strings drawn on
// it, and what it shows once copied to the texture (ShownText).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string m_className;

		public AndroidJavaObject(string className, params object[] args) { m_className = className; }
		protected AndroidJavaObject() { }

		internal string ClassName { get { return m_className; } }

		readonly List<string> m_canvas = new List<string>();
		/// <summary>The strings drawn on the canvas when it was last copied to its texture, a line each.</summary>
		public string ShownText { get; private set; } = string.Empty;

		public void Call(string methodName, params object[] args)
		{
			if (methodName == "clearCanvas") m_canvas.Clear();
			else if (methodName == "drawString") m_canvas.Add(args[0] as string);
			else if (methodName == "copyCanvasToGLTexture") ShownText = string.Join("\n", m_canvas);
		}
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
