// Part of the stand-in for the Unity engine: TouchScreenKeyboard and TouchScreenKeyboardType (no on-screen keyboard: Open gives an object
// that holds the text; the player types into the one opened last, which is then done).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchScreenKeyboardType
	{
		Default = 0, ASCIICapable = 1, NumbersAndPunctuation = 2, URL = 3, NumberPad = 4, PhonePad = 5,
		NamePhonePad = 6, EmailAddress = 7,
	}

	// The keyboard is never shown (visible is false); an opened one stays active and not done until
	// something sets active to false, or the player types into it (Type), which sets its text and done.
	public sealed class TouchScreenKeyboard
	{
		static readonly List<TouchScreenKeyboard> s_opened = new List<TouchScreenKeyboard>();

		TouchScreenKeyboard(string text, TouchScreenKeyboardType type)
		{
			this.text = text ?? string.Empty;
			this.type = type;
			active = true;
		}

		public string text { get; set; }
		public bool active { get; set; }
		public bool done { get; private set; }
		public bool wasCanceled { get; private set; }
		public TouchScreenKeyboardType type { get; private set; }

		public static bool visible { get { return false; } }
		public static bool hideInput { get; set; }
		public static Rect area { get { return new Rect(0f, 0f, 0f, 0f); } }
		public static bool isSupported { get { return true; } }

		public static TouchScreenKeyboard Open(string text) { return Open(text, TouchScreenKeyboardType.Default, true, false, false, false, string.Empty); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType) { return Open(text, keyboardType, true, false, false, false, string.Empty); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection) { return Open(text, keyboardType, autocorrection, false, false, false, string.Empty); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline) { return Open(text, keyboardType, autocorrection, multiline, false, false, string.Empty); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure) { return Open(text, keyboardType, autocorrection, multiline, secure, false, string.Empty); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert) { return Open(text, keyboardType, autocorrection, multiline, secure, alert, string.Empty); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			var keyboard = new TouchScreenKeyboard(text, keyboardType);
			s_opened.Add(keyboard);
			return keyboard;
		}

		/// <summary>Types the text into the keyboard opened last that is still active, and closes it with Done; false when none is open.</summary>
		public static bool Type(string text)
		{
			s_opened.RemoveAll(k => !k.active || k.done);
			if (s_opened.Count == 0) return false;
			var keyboard = s_opened[s_opened.Count - 1];
			keyboard.text = text;
			keyboard.done = true;
			return true;
		}
	}
}
