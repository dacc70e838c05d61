/*
 * Prefetch that reloads alliance data using the ID kept in AllianceContextScript rather than the
 * one held by AppGlobal. Parse stores the result and Error stores an error result instead.
 */
using System.Collections.Generic;
using AllianceNS;

public static class CAllianceRebootPrefetch
{
	public static CNetAllianceRequest	s_Result = null;

	public static void Reset()
	{
		s_Result = null;
	}

	public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
	{
		// AllianceBootScript.coStart copies this ID out of AppGlobal.
		int	allianceID	= AllianceContextScript.s_AllianceID;

		// A negative ID, such as the initial -1, calls SimAlliance without an ID.
		if (allianceID < 0) {
			return SimAlliance.callDelegate(true, RecvWebResponseRoot);
		}
		return SimAlliance.callDelegate(true, RecvWebResponseRoot, allianceID);
	}

	public static CIResponse Parse(System.Collections.Generic.Dictionary<string, object> dict)
	{
		s_Result = new CNetAllianceRequest();
		s_Result.Parse(dict);
		return s_Result.GetCIResponse();
	}

	public static void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		// res_code -1 marks a fatal error and 1 a non-fatal one.
		s_Result		= new CNetAllianceRequest();
		s_Result.res_code = isFatal ? -1 : 1;
		s_Result.error	= ServerConst.GetUnknownErrorMessage();
	}
}
