using UnityEngine;

/// <summary>
/// The text colours the windows and system-font texts use by name.
/// </summary>
public static class AppDef
{
	public static readonly Color COLOR_WHITE	= Color.white;
	public static readonly Color COLOR_RED		= Color.red;
	public static readonly Color COLOR_GREEN	= Color.green;
	public static readonly Color COLOR_GRAY		= Color.gray;
	public static readonly Color COLOR_YELLOW	= Color.yellow;
	public static readonly Color COLOR_AQUA		= Color.cyan;
}
