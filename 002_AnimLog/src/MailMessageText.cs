using System.Globalization;
using System.Text.RegularExpressions;

/// <summary>
/// The body text of a mail or a board message as WebText shows it. Map coordinates written in
/// the text as "(x,y)" become links to that point of the field map; WebText answers a tap on one
/// through m_dlgtLocationLink with the two numbers.
/// </summary>
public class MailMessageText
{
	// "(x,y)" with optional spaces around the numbers, as written or as ProcessHTMLSPCharacter
	// turned them into "&nbsp;"; a number may be negative.
	private static readonly Regex s_Coordinates = new Regex(@"\((?:\s|&nbsp;)*(-?\d+)(?:\s|&nbsp;)*,(?:\s|&nbsp;)*(-?\d+)(?:\s|&nbsp;)*\)");

	/// <summary>
	/// Wraps each coordinate pair that lies on the field map in a link
	/// <a href="location:x,y"><font color="COLOR">(x,y)</font></a>, the pair kept as written and
	/// shown in colorTag ("#RRGGBB"). Pairs outside the map and the rest of the text are kept as
	/// they are. Example: "meet at (12,&nbsp;-5)" gives
	/// "meet at <a href="location:12,-5"><font color="#FFFFFF">(12,&nbsp;-5)</font></a>".
	/// </summary>
	public static string GenerateLinkOfCoordinates(string text, string colorTag)
	{
		return s_Coordinates.Replace(text, (Match m) => {
			int x;
			int y;
			if(!int.TryParse(m.Groups[1].Value, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out x)
				|| !int.TryParse(m.Groups[2].Value, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out y)) {
				return m.Value;
			}
			if(x < GameDef.FIELDMAP_XMIN || x > GameDef.FIELDMAP_XMAX || y < GameDef.FIELDMAP_YMIN || y > GameDef.FIELDMAP_YMAX) {
				return m.Value;
			}
			return string.Format("<a href=\"location:{0},{1}\"><font color=\"{2}\">{3}</font></a>", x, y, colorTag, m.Value);
		});
	}
}
