/// <summary>
/// The East Asian Width property of a character (Unicode 14): wide (W) and fullwidth (F)
/// characters take two columns of a line, the others (narrow, halfwidth, ambiguous, neutral)
/// one. Used to count the length of a typed text, a wide character counting 2.
/// </summary>
public class EasternAsianWidth
{
	// The first and last character of each run of wide or fullwidth characters, in code order.
	// Unassigned code points of the CJK ideograph blocks count as wide, as the property's default.
	private static readonly char[] s_WideRanges = new char[] {
		'\u1100', '\u115F',	// Hangul Choseong Kiyeok .. Hangul Choseong Filler
		'\u231A', '\u231B',	// Watch .. Hourglass
		'\u2329', '\u232A',	// Left-Pointing Angle Bracket .. Right-Pointing Angle Bracket
		'\u23E9', '\u23EC',	// Black Right-Pointing Double Triangle .. Black Down-Pointing Double Triangle
		'\u23F0', '\u23F0',	// Alarm Clock .. Alarm Clock
		'\u23F3', '\u23F3',	// Hourglass With Flowing Sand .. Hourglass With Flowing Sand
		'\u25FD', '\u25FE',	// White Medium Small Square .. Black Medium Small Square
		'\u2614', '\u2615',	// Umbrella With Rain Drops .. Hot Beverage
		'\u2648', '\u2653',	// Aries .. Pisces
		'\u267F', '\u267F',	// Wheelchair Symbol .. Wheelchair Symbol
		'\u2693', '\u2693',	// Anchor .. Anchor
		'\u26A1', '\u26A1',	// High Voltage Sign .. High Voltage Sign
		'\u26AA', '\u26AB',	// Medium White Circle .. Medium Black Circle
		'\u26BD', '\u26BE',	// Soccer Ball .. Baseball
		'\u26C4', '\u26C5',	// Snowman Without Snow .. Sun Behind Cloud
		'\u26CE', '\u26CE',	// Ophiuchus .. Ophiuchus
		'\u26D4', '\u26D4',	// No Entry .. No Entry
		'\u26EA', '\u26EA',	// Church .. Church
		'\u26F2', '\u26F3',	// Fountain .. Flag In Hole
		'\u26F5', '\u26F5',	// Sailboat .. Sailboat
		'\u26FA', '\u26FA',	// Tent .. Tent
		'\u26FD', '\u26FD',	// Fuel Pump .. Fuel Pump
		'\u2705', '\u2705',	// White Heavy Check Mark .. White Heavy Check Mark
		'\u270A', '\u270B',	// Raised Fist .. Raised Hand
		'\u2728', '\u2728',	// Sparkles .. Sparkles
		'\u274C', '\u274C',	// Cross Mark .. Cross Mark
		'\u274E', '\u274E',	// Negative Squared Cross Mark .. Negative Squared Cross Mark
		'\u2753', '\u2755',	// Black Question Mark Ornament .. White Exclamation Mark Ornament
		'\u2757', '\u2757',	// Heavy Exclamation Mark Symbol .. Heavy Exclamation Mark Symbol
		'\u2795', '\u2797',	// Heavy Plus Sign .. Heavy Division Sign
		'\u27B0', '\u27B0',	// Curly Loop .. Curly Loop
		'\u27BF', '\u27BF',	// Double Curly Loop .. Double Curly Loop
		'\u2B1B', '\u2B1C',	// Black Large Square .. White Large Square
		'\u2B50', '\u2B50',	// White Medium Star .. White Medium Star
		'\u2B55', '\u2B55',	// Heavy Large Circle .. Heavy Large Circle
		'\u2E80', '\u2E99',	// Cjk Radical Repeat .. Cjk Radical Rap
		'\u2E9B', '\u2EF3',	// Cjk Radical Choke .. Cjk Radical C-Simplified Turtle
		'\u2F00', '\u2FD5',	// Kangxi Radical One .. Kangxi Radical Flute
		'\u2FF0', '\u2FFB',	// Ideographic Description Character Left To Right .. Ideographic Description Character Overlaid
		'\u3000', '\u303E',	// Ideographic Space .. Ideographic Variation Indicator
		'\u3041', '\u3096',	// Hiragana Letter Small A .. Hiragana Letter Small Ke
		'\u3099', '\u30FF',	// Combining Katakana-Hiragana Voiced Sound Mark .. Katakana Digraph Koto
		'\u3105', '\u312F',	// Bopomofo Letter B .. Bopomofo Letter Nn
		'\u3131', '\u318E',	// Hangul Letter Kiyeok .. Hangul Letter Araeae
		'\u3190', '\u31E3',	// Ideographic Annotation Linking Mark .. Cjk Stroke Q
		'\u31F0', '\u321E',	// Katakana Letter Small Ku .. Parenthesized Korean Character O Hu
		'\u3220', '\u3247',	// Parenthesized Ideograph One .. Circled Ideograph Koto
		'\u3250', '\u4DBF',	// Partnership Sign .. Cjk Unified Ideograph-4Dbf
		'\u4E00', '\uA48C',	// Cjk Unified Ideograph-4E00 .. Yi Syllable Yyr
		'\uA490', '\uA4C6',	// Yi Radical Qot .. Yi Radical Ke
		'\uA960', '\uA97C',	// Hangul Choseong Tikeut-Mieum .. Hangul Choseong Ssangyeorinhieuh
		'\uAC00', '\uD7A3',	// Hangul Syllable Ga .. Hangul Syllable Hih
		'\uF900', '\uFAFF',	// Cjk Compatibility Ideograph-F900 .. Cjk Compatibility Ideograph-Faff
		'\uFE10', '\uFE19',	// Presentation Form For Vertical Comma .. Presentation Form For Vertical Horizontal Ellipsis
		'\uFE30', '\uFE52',	// Presentation Form For Vertical Two Dot Leader .. Small Full Stop
		'\uFE54', '\uFE66',	// Small Semicolon .. Small Equals Sign
		'\uFE68', '\uFE6B',	// Small Reverse Solidus .. Small Commercial At
		'\uFF01', '\uFF60',	// Fullwidth Exclamation Mark .. Fullwidth Right White Parenthesis
		'\uFFE0', '\uFFE6',	// Fullwidth Cent Sign .. Fullwidth Won Sign
	};

	/// <summary>
	/// True for a wide or fullwidth character, e.g. kana, kanji, hangul and the fullwidth forms;
	/// false for the halfwidth forms (halfwidth katakana) and every other character.
	/// </summary>
	public static bool IsWide(char c)
	{
		// Binary search over the runs.
		int low = 0;
		int high = s_WideRanges.Length / 2 - 1;
		while(low <= high)
		{
			int mid = (low + high) / 2;
			if(c < s_WideRanges[mid * 2])
			{
				high = mid - 1;
			}
			else if(c > s_WideRanges[mid * 2 + 1])
			{
				low = mid + 1;
			}
			else
			{
				return true;
			}
		}
		return false;
	}
}
