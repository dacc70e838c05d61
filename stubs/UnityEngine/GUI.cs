// Part of the stand-in for the Unity engine: the immediate-mode GUI (GUI, GUILayout, GUIStyle, GUIContent, GUISkin) and Gizmos; they draw
// nothing. A button remembers its label for the frame; the player presses one by its label (Press), and it answers true at the next OnGUI.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Buttons add their labels to a drawing list during a pass; EndPass moves that list into the
	/// drawn list that Press checks and clears the pressed label, so a label must be drawn in one
	/// pass to be pressed, and the press answers in the next pass only. GUI.Button and
	/// GUILayout.Button share the same Drawn helper.
	/// </summary>
	public class GUIContent
	{
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
		public string text { get; set; } = string.Empty;
		public Texture image { get; set; }
		public string tooltip { get; set; } = string.Empty;
		public static GUIContent none { get { return new GUIContent(); } }
	}

	public class GUIStyle
	{
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { if (other != null) { name = other.name; fontSize = other.fontSize; wordWrap = other.wordWrap; richText = other.richText; } }
		public string name { get; set; } = string.Empty;
		public int fontSize { get; set; }
		public bool wordWrap { get; set; }
		public bool richText { get; set; }
		public static GUIStyle none { get { return new GUIStyle(); } }
	}

	public sealed class GUISkin : Object
	{
		public GUIStyle label { get; set; } = new GUIStyle();
		public GUIStyle button { get; set; } = new GUIStyle();
		public GUIStyle box { get; set; } = new GUIStyle();
		public GUIStyle window { get; set; } = new GUIStyle();
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static int depth { get; set; }
		public static bool changed { get; set; }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Label(Rect position, Texture image) { }
		public static void Label(Rect position, GUIContent content) { }
		public static void Box(Rect position, string text) { }
		public static void Box(Rect position, string text, GUIStyle style) { }
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
		// The labels of the buttons drawn by the last OnGUI pass, and the one the player pressed.
		static readonly List<string> s_drawn = new List<string>();
		static readonly List<string> s_drawing = new List<string>();
		static string s_pressed;

		/// <summary>The labels of the buttons drawn in the last frame.</summary>
		public static IList<string> DrawnButtons { get { return s_drawn; } }

		/// <summary>Presses the button of that label at the next OnGUI; false when none was drawn in the last frame.</summary>
		public static bool Press(string label)
		{
			if (!s_drawn.Contains(label)) return false;
			s_pressed = label;
			return true;
		}

		// Called by the engine around each frame's OnGUI pass.
		internal static void EndPass()
		{
			s_drawn.Clear();
			s_drawn.AddRange(s_drawing);
			s_drawing.Clear();
			s_pressed = null;
		}

		internal static bool Drawn(string text)
		{
			s_drawing.Add(text);
			return text != null && text == s_pressed;
		}

		public static bool Button(Rect position, string text) { return Drawn(text); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Drawn(text); }
		/// <summary>
		/// Never reports a press, unlike Unity, because only text labels can be pressed here.
		/// </summary>
		public static bool Button(Rect position, Texture image) { return false; }
		public static bool Button(Rect position, GUIContent content) { return Drawn(content.text); }
		public static bool RepeatButton(Rect position, string text) { return false; }
		/// <summary>
		/// Hands the value back unchanged; no click can flip it as in Unity.
		/// </summary>
		public static bool Toggle(Rect position, bool value, string text) { return value; }
		/// <summary>
		/// Returns the text unchanged, since no typing reaches the field as it would in Unity.
		/// </summary>
		public static string TextField(Rect position, string text) { return text; }
		public static string TextField(Rect position, string text, int maxLength) { return text; }
		public static string TextArea(Rect position, string text) { return text; }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
		public static void EndScrollView() { }
	}

	public enum ScaleMode { StretchToFill = 0, ScaleAndCrop = 1, ScaleToFit = 2 }

	public sealed class GUILayoutOption { }

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static void Box(string text, params GUILayoutOption[] options) { }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Drawn(text); }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return value; }
		public static string TextField(string text, params GUILayoutOption[] options) { return text; }
		public static void Space(float pixels) { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawRay(Ray r) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
