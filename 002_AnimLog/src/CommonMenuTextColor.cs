using UnityEngine;

/// <summary>
/// The text colours of the menu lists by name.
/// </summary>
public static class CommonMenuTextColor
{
	public enum FONT_COLOR
	{
		WHITE,
		BLUE,
		YELLOW,
		RED,
		GRAY,
	}

	public static Color GetColor( FONT_COLOR color )
	{
		switch( color )
		{
		case FONT_COLOR.BLUE:	return Color.blue;
		case FONT_COLOR.YELLOW:	return AppDef.COLOR_YELLOW;
		case FONT_COLOR.RED:	return AppDef.COLOR_RED;
		case FONT_COLOR.GRAY:	return AppDef.COLOR_GRAY;
		}
		return AppDef.COLOR_WHITE;
	}
}
