using System.Collections.Generic;
using ReportNS;

/// <summary>
/// Prefetch of one battle's detail for the ReportBattle and AnimationLog scenes. The report is
/// chosen from ReportContextScript as those scenes choose it, with the alliance mode that is set
/// while Prefetch is called.
/// </summary>
public static class CReportBattlePrefetch
{
	public static CNetBattleDetailRequest s_Result = null;

	public static void Reset()
	{
		s_Result = null;
	}

	/// <summary>
	/// With no current report, a stored report id asks for that report alone; otherwise the
	/// current report (or id 0) is asked for with its list type and report type.
	/// </summary>
	public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
	{
		s_Result = new CNetBattleDetailRequest();
		if (ReportContextScript.Current == null && ReportContextScript.ReportID > 0)
		{
			s_Result.Init((int)(ReportContextScript.ReportID));
		}
		else
		{
			int report_id = (ReportContextScript.Current != null) ? ReportContextScript.Current.report_id : 0;
			s_Result.Init(report_id, ReportContextScript.ListType(ReportContextScript.GetAllianceMode()), ReportContextScript.Type);
		}
		return s_Result.CreateRequest(RecvWebResponseRoot);
	}

	public static CIResponse Parse(Dictionary<string, object> dict)
	{
		if (s_Result == null)
		{
			s_Result = new CNetBattleDetailRequest();
		}
		s_Result.Parse(dict);
		return s_Result.GetCIResponse();
	}

	/// <summary>
	/// -1 marks a fatal error, 1 a recoverable one.
	/// </summary>
	public static void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		if (s_Result == null)
		{
			s_Result = new CNetBattleDetailRequest();
		}
		s_Result.res_code	= isFatal ? -1 : 1;
		s_Result.error		= ServerConst.GetUnknownErrorMessage();
	}
}
