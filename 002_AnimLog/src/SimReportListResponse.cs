using System;
using System.Collections.Generic;

/// <summary>
/// Reads a report list reply (one page of reports with its page count and unread counts) into
/// data, and one report object of a report reply (for example the "report" of an arena battle)
/// into a SIM_ReportList.SIM_Report.
/// </summary>
public class SimReportListResponse : CIResponse
{
	public SIM_ReportList data;

	public SimReportListResponse()
	{
		data = new SIM_ReportList();
		data.reports = new SIM_ReportList.SIM_Report[0];
		res_code = 0;
		error = string.Empty;
	}

	/// <summary>
	/// Reads the list reply: the list type, the page and the last page, the two unread counts and
	/// the "reports" array, each read by the static Parse below. On an error code data is left as
	/// it was; a missing array gives an empty list.
	/// </summary>
	public void Parse(Dictionary<string, object> dict)
	{
		if (ServerUtility.CheckResultCode(dict, this) != ServerConst.COMPLETE_CODE)
		{
			return;
		}

		SIM_ReportList list = new SIM_ReportList();
		list.type				= ServerUtility.ToInt32(dict, "type", 0);
		list.page				= ServerUtility.ToInt32(dict, "page", 0);
		list.page_max			= ServerUtility.ToInt32(dict, "page_max", 0);
		list.no_read_num_all	= ServerUtility.ToInt32(dict, "no_read_num_all", 0);
		list.no_read_num_other	= ServerUtility.ToInt32(dict, "no_read_num_other", 0);

		List<SIM_ReportList.SIM_Report> reports = new List<SIM_ReportList.SIM_Report>();
		object obj;
		if (dict.TryGetValue("reports", out obj) && obj is List<object>)
		{
			foreach (object item in (List<object>)obj)
			{
				Dictionary<string, object> src = item as Dictionary<string, object>;
				if (src == null) continue;
				SIM_ReportList.SIM_Report report;
				Parse(src, out report);
				reports.Add(report);
			}
		}
		list.reports = reports.ToArray();
		data = list;
	}

	/*==========================================================================================
		Parse 
	==========================================================================================*/
	/// <summary>
	/// Every key is optional: a missing number reads as 0 and a missing text as an empty string.
	/// "battle" and "alliance" are objects; when one is absent the report still gets an empty
	/// one, so callers can read its fields. A null dictionary gives an empty report.
	/// </summary>
	public static void Parse(Dictionary<string, object> _json, out SIM_ReportList.SIM_Report report)
	{
		report = new SIM_ReportList.SIM_Report();
		report.report_id	= toInt(_json, "report_id");
		report.type			= toInt(_json, "type");
		report.sub_type		= toInt(_json, "sub_type");
		report.open_flg		= toInt(_json, "open_flg");
		report.timestamp	= toLong(_json, "timestamp");

		report.battle		= new SIM_ReportList.SIM_Report.SIM_Battle();
		Dictionary<string, object> battle = getObject(_json, "battle");
		if (battle != null) {
			parsePlayer(getObject(battle, "attack"), report.battle.attack);
			parsePlayer(getObject(battle, "defense"), report.battle.defense);
			report.battle.battle_result	= toInt(battle, "battle_result");
			report.battle.battle_draw	= toInt(battle, "battle_draw");
			report.battle.caption		= toText(battle, "caption");
			report.battle._string		= toText(battle, "string");
		}

		report.alliance		= new SIM_ReportList.SIM_Report.SIM_Alliance();
		Dictionary<string, object> alliance = getObject(_json, "alliance");
		if (alliance != null) {
			report.alliance.from_user_name		= toText(alliance, "from_user_name");
			report.alliance.from_alliance_name	= toText(alliance, "from_alliance_name");
			report.alliance.to_alliance_name	= toText(alliance, "to_alliance_name");
			report.alliance.caption				= toText(alliance, "caption");
			report.alliance._string				= toText(alliance, "string");
		}
	}

	private static void parsePlayer(Dictionary<string, object> src, SIM_ReportList.SIM_Report.SIM_Battle.SIM_Player dst)
	{
		if (src == null) return;
		dst.user_id			= toInt(src, "user_id");
		dst.user_name		= toText(src, "user_name");
		dst.alliance_id		= toInt(src, "alliance_id");
		dst.alliance_name	= toText(src, "alliance_name");
		dst.field_name		= toText(src, "field_name");
		dst.lx				= toInt(src, "lx");
		dst.ly				= toInt(src, "ly");
	}

	private static Dictionary<string, object> getObject(Dictionary<string, object> src, string key)
	{
		object obj;
		if (src == null || !src.TryGetValue(key, out obj)) return null;
		return obj as Dictionary<string, object>;
	}

	private static int toInt(Dictionary<string, object> src, string key)
	{
		object obj;
		if (src == null || !src.TryGetValue(key, out obj) || obj == null) return 0;
		return Convert.ToInt32(obj);
	}

	private static long toLong(Dictionary<string, object> src, string key)
	{
		object obj;
		if (src == null || !src.TryGetValue(key, out obj) || obj == null) return 0;
		return Convert.ToInt64(obj);
	}

	private static string toText(Dictionary<string, object> src, string key)
	{
		object obj;
		if (src == null || !src.TryGetValue(key, out obj) || obj == null) return string.Empty;
		return Convert.ToString(obj);
	}
}
