// Part of the stand-in for the Unity engine: Input, Touch, TouchPhase and KeyCode. There is no device: the
// player gives a touch or a key press for the next frame (Touch, PressKey), or keeps a key held for some frames
// (HoldKey: the arrows and WASD give the "Horizontal" and "Vertical" axes); the mouse follows the touch.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public TouchPhase phase { get; set; }
		public float radius { get; set; }
	}

	public enum DeviceOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, FaceUp = 5, FaceDown = 6 }

	public static class Input
	{
		// The touch and the keys given for one frame (the frame count they hold at).
		static Touch s_touch;
		static int s_touchFrame = -1;
		static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
		static int s_keyFrame = -1;
		// The keys held, each with the frames it is held from and to.
		static readonly Dictionary<KeyCode, (int from, int to)> s_held = new Dictionary<KeyCode, (int, int)>();

		/// <summary>One finger at a screen point in the next frame, in that phase (the player's touch).</summary>
		public static void Touch(Vector2 position, TouchPhase phase)
		{
			s_touch = new Touch { position = position, phase = phase, deltaTime = Time.deltaTime };
			s_touchFrame = Time.frameCount + 1;
		}

		/// <summary>A key pressed down in the next frame (the player's key press).</summary>
		public static void PressKey(KeyCode key)
		{
			if (s_keyFrame != Time.frameCount + 1) s_keys.Clear();
			s_keys.Add(key);
			s_keyFrame = Time.frameCount + 1;
		}

		/// <summary>A key held down from the next frame on, for that many frames (the player's key step).</summary>
		public static void HoldKey(KeyCode key, int frames)
		{
			s_held[key] = (Time.frameCount + 1, Time.frameCount + frames);
		}

		static bool Touching { get { return s_touchFrame == Time.frameCount; } }
		static bool KeyDown(KeyCode key) { return (s_keyFrame == Time.frameCount && s_keys.Contains(key)) || (s_held.TryGetValue(key, out var h) && h.from == Time.frameCount); }
		static bool Held(KeyCode key) { return s_held.TryGetValue(key, out var h) && h.from <= Time.frameCount && Time.frameCount <= h.to; }
		static float Axis(KeyCode plus, KeyCode plus2, KeyCode minus, KeyCode minus2)
		{
			return (Held(plus) || Held(plus2) ? 1f : 0f) - (Held(minus) || Held(minus2) ? 1f : 0f);
		}
		static KeyCode Named(string name) { return Enum.TryParse(name.Replace(" ", ""), true, out KeyCode k) ? k : KeyCode.None; }

		public static int touchCount { get { return Touching ? 1 : 0; } }
		public static Touch[] touches { get { return Touching ? new[] { s_touch } : new Touch[0]; } }
		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= touchCount) throw new ArgumentException("Index out of bounds.");
			return s_touch;
		}
		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 mousePosition { get { return new Vector3(s_touch.position.x, s_touch.position.y, 0f); } }

		public static bool GetMouseButton(int button) { return button == 0 && Touching && s_touch.phase != TouchPhase.Ended; }
		public static bool GetKey(KeyCode key) { return KeyDown(key) || Held(key); }
		public static bool GetKey(string name) { return GetKey(Named(name)); }
		public static bool GetKeyDown(KeyCode key) { return KeyDown(key); }
		public static bool GetKeyDown(string name) { return KeyDown(Named(name)); }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetKeyUp(string name) { return false; }
		public static bool GetButton(string buttonName) { return false; }
		public static float GetAxis(string axisName)
		{
			if (axisName == "Horizontal") return Axis(KeyCode.RightArrow, KeyCode.D, KeyCode.LeftArrow, KeyCode.A);
			if (axisName == "Vertical") return Axis(KeyCode.UpArrow, KeyCode.W, KeyCode.DownArrow, KeyCode.S);
			return 0f;
		}
	}
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
		Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
		LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Delete = 127,
		Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265,
		KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329,
		Menu = 319,
	}
}
