/*
 * Prefetch for the alliance member list. Call asks SimAllianceMember for the alliance in
 * AllianceContextScript.s_SIMAlliance, Parse stores the result, and Error stores an error result
 * instead.
 */
using System.Collections.Generic;
using AllianceNS;

public static class CAllianceMemberPrefetch
{
	public static CNetMemberRequest	s_Result = null;

	public static void Reset()
	{
		s_Result = null;
	}

	public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
	{
		// s_SIMAlliance must already be set, as AllianceBootScript does after a successful load.
		int	allianceID	= AllianceContextScript.s_SIMAlliance.alliance_id;
		return SimAllianceMember.callDelegate(true, RecvWebResponseRoot, allianceID);
	}

	public static CIResponse Parse(System.Collections.Generic.Dictionary<string, object> dict)
	{
		s_Result = new CNetMemberRequest();
		s_Result.Parse(dict);
		return s_Result.GetCIResponse();
	}

	public static void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		// res_code -1 marks a fatal error and 1 a non-fatal one.
		s_Result		= new CNetMemberRequest();
		s_Result.res_code = isFatal ? -1 : 1;
		s_Result.error	= ServerConst.GetUnknownErrorMessage();
	}
}
