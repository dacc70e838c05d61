// Part of the stand-in for the Unity engine: LayerMask and the project's layer names.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		int m_Mask;

		// Unity's built-in layers, plus the user layers this game names (GUI, Character, Yuka).
		static readonly string[] s_names = MakeNames();
		static string[] MakeNames()
		{
			var n = new string[32];
			n[0] = "Default";
			n[1] = "TransparentFX";
			n[2] = "Ignore Raycast";
			n[4] = "Water";
			n[5] = "UI";
			n[8] = "GUI";
			n[9] = "Character";
			n[10] = "Yuka";
			return n;
		}

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

		// The layer index for a name, or -1 if no layer has that name.
		public static int NameToLayer(string layerName)
		{
			if (layerName == null) return -1;
			for (int i = 0; i < s_names.Length; i++) if (s_names[i] == layerName) return i;
			return -1;
		}
	}
}
