// Stand-in for the game's own Android plug-in class BundleInfo (Java, not in the repo), which the game's BundleInfo calls
// through AndroidJavaClass: only its three date calls, answered as the device does: the seconds given as a date (and time)
// in the time zone and locale given, in a java.text.DateFormat style (0 FULL, 1 LONG, 2 MEDIUM, 3 SHORT; the FULL and LONG
// times without the zone's name) or a SimpleDateFormat pattern, through .NET's time zones and cultures (ICU).
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace AndroidPlugins
{
	public static class BundleInfo
	{
		public static string getSystemDateTime(long sec, string loc, string tz, int style)
		{
			var f = Culture(loc).DateTimeFormat;
			return Format(sec, DatePattern(f, style) + " " + (style == 3 ? f.ShortTimePattern : f.LongTimePattern), loc, tz);
		}

		public static string getSystemDate(long sec, string loc, string tz, int style)
		{
			return Format(sec, DatePattern(Culture(loc).DateTimeFormat, style), loc, tz);
		}

		public static string getSystemDateTimeFmt(long sec, string fmt, string loc, string tz)
		{
			// The callers' letters (H, m, s) mean the same in .NET's patterns; every other character is literal, as in Java's.
			var pattern = new StringBuilder();
			foreach (char ch in fmt) pattern.Append(char.IsLetter(ch) ? ch.ToString() : "\\" + ch);
			return Format(sec, pattern.ToString(), loc, tz);
		}

		// FULL: the long date with the weekday; LONG: without it; MEDIUM: the short date that names the month, if the
		// culture has one; SHORT: the short date.
		static string DatePattern(DateTimeFormatInfo f, int style)
		{
			if (style == 0) return f.LongDatePattern;
			if (style == 1) return f.GetAllDateTimePatterns('D').Last();
			if (style == 2) return f.GetAllDateTimePatterns('d').FirstOrDefault(p => p.Contains("MMM")) ?? f.ShortDatePattern;
			return f.ShortDatePattern;
		}

		static CultureInfo Culture(string loc) { return CultureInfo.GetCultureInfo(loc.Replace('_', '-')); }

		static string Format(long sec, string pattern, string loc, string tz)
		{
			var time = TimeZoneInfo.ConvertTime(DateTimeOffset.FromUnixTimeSeconds(sec), TimeZoneInfo.FindSystemTimeZoneById(tz));
			return time.ToString(pattern, Culture(loc));
		}
	}
}
