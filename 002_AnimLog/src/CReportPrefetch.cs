using System.Collections.Generic;
using ReportNS;

/// <summary>
/// Prefetch of the first page of the report list for the Report scene: the player's own reports,
/// or the alliance's in ReportContextScript's alliance mode, with its list type, page and filters.
/// </summary>
public static class CReportPrefetch
{
	public static CNetUserListRequest s_Result = null;

	public static void Reset()
	{
		s_Result = null;
	}

	/// <summary>
	/// List types other than all (0), attack (1), defense (2) and ancient (27) ask for all, as the
	/// window's tabs do.
	/// </summary>
	public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
	{
		int type = ReportContextScript.Type;
		if (type != 1 && type != 2 && type != 27)
		{
			type = 0;
		}

		s_Result = new CNetUserListRequest();
		s_Result.Mode = ReportContextScript.GetAllianceMode() ? CNetUserListRequest.MODE.ALLIANCE : CNetUserListRequest.MODE.USER;
		s_Result.Init(type, ReportContextScript.Page
			, ReportContextScript.m_FilterNameType
			, ReportContextScript.m_FilterName
			, ReportContextScript.m_FilterCoordType
			, ReportContextScript.m_FilterCoordX
			, ReportContextScript.m_FilterCoordY
			);
		return s_Result.CreateRequest(RecvWebResponseRoot);
	}

	public static CIResponse Parse(Dictionary<string, object> dict)
	{
		if (s_Result == null)
		{
			s_Result = new CNetUserListRequest();
			s_Result.Mode = CNetUserListRequest.MODE.ALLIANCE;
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
			s_Result = new CNetUserListRequest();
			s_Result.Mode = CNetUserListRequest.MODE.ALLIANCE;
		}
		s_Result.res_code	= isFatal ? -1 : 1;
		s_Result.error		= ServerConst.GetUnknownErrorMessage();
	}
}
