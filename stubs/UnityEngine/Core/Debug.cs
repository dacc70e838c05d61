// Stand-in for the Unity engine: Debug, printing to the console.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>Where the log goes; the console unless a player or test sets it.</summary>
		public static TextWriter Output = Console.Out;

		public static void Log(object message) { Output.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Output.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Output.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Output.WriteLine("Exception: " + exception); }
		/// <summary>
		/// DrawLine and DrawRay do nothing in this stub, unlike Unity, which draws them in the
		/// Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
