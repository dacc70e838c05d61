// Part of the stand-in for the Unity engine: AndroidJavaObject and AndroidJavaClass (no Java VM: calls do nothing
// and answer plainly: an empty string, a stand-in object for an object, default values otherwise; the device's
// getUUID answers a new random UUID, which the game keeps). A system-font texture's canvas keeps the strings drawn on
// it, and what it shows once copied to the texture (ShownText). The activity's applicationDialogue shows the device's own
// dialog (DeviceDialog), which answers the game when a button of it is pressed. A static call goes to a plug-in's stand-in
// where one has that method: the class of the Java class's simple name in the namespace AndroidPlugins.
using System;
using System.Collections.Generic;
using System.Reflection;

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
			else if (methodName == "applicationDialogue") DeviceDialog.Show(args);
		}
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Plain<ReturnType>(methodName); }
		public void CallStatic(string methodName, params object[] args) { }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			var plugin = PluginMethod(methodName);
			return plugin != null ? (ReturnType)plugin.Invoke(null, args) : Plain<ReturnType>(methodName);
		}
		public FieldType Get<FieldType>(string fieldName) { return Plain<FieldType>(fieldName); }
		public void Set<FieldType>(string fieldName, FieldType val) { }
		public FieldType GetStatic<FieldType>(string fieldName) { return Plain<FieldType>(fieldName); }
		public void SetStatic<FieldType>(string fieldName, FieldType val) { }

		// The stand-in's static method of that name, in whichever assembly holds AndroidPlugins.SIMPLENAME; else null.
		MethodInfo PluginMethod(string methodName)
		{
			string name = "AndroidPlugins." + m_className.Substring(m_className.LastIndexOf('.') + 1);
			foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				var type = assembly.GetType(name);
				if (type != null) return type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static);
			}
			return null;
		}

		static T Plain<T>(string name)
		{
			if (typeof(T) == typeof(string)) return (T)(object)(name == "getUUID" ? Guid.NewGuid().ToString() : string.Empty);
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name);
			return default(T);
		}

		public void Dispose() { GC.SuppressFinalize(this); }
	}

	/// <summary>
	/// The device's own dialog (title, message, a positive and a negative button), shown over the game until a button is
	/// pressed: then it closes and the device sends the button's label to the method of the game object named (as
	/// UnitySendMessage does). The back key closes it without an answer.
	/// </summary>
	public sealed class DeviceDialog
	{
		string m_receiver, m_method;

		/// <summary>The dialog shown now, or null.</summary>
		public static DeviceDialog Shown { get; internal set; }
		public string Title { get; private set; }
		public string Message { get; private set; }
		public string[] Buttons { get; private set; }

		// applicationDialogue(title, message, positive, negative, object, method)
		internal static void Show(object[] args)
		{
			Shown = new DeviceDialog { Title = (string)args[0], Message = (string)args[1], Buttons = new[] { (string)args[2], (string)args[3] },
				m_receiver = (string)args[4], m_method = (string)args[5] };
			Debug.Log("[device] dialog: " + Shown.Message + " [" + string.Join("] [", Shown.Buttons) + "]");
		}

		/// <summary>Presses the button of that label: false when the dialog has none.</summary>
		public bool Press(string button)
		{
			if (Array.IndexOf(Buttons, button) < 0) return false;
			Shown = null;
			var receiver = GameObject.Find(m_receiver);
			if (receiver != null) receiver.SendMessage(m_method, button, SendMessageOptions.DontRequireReceiver);
			else Debug.Log("[device] no object " + m_receiver + " to answer");
			return true;
		}

		public void Cancel() { if (Shown == this) Shown = null; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
