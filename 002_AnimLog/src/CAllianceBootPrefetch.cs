/*
 * Prefetch for the alliance boot scene. Call sends the request, Parse stores the result, and
 * AllianceBootScript.WaitPrefetch reads it. Error stores an error result in its place.
 */
using System.Collections.Generic;
using AllianceNS;

public static class CAllianceBootPrefetch
{
	public static CNetAllianceRequest	s_Result = null;

	public static void Reset()
	{
		s_Result = null;
	}

	public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
	{
		int allianceID = 0;
		string sceneFrom = string.Empty;
		// Reads the alliance ID that AppGlobal holds; unlike AllianceBootScript, it does not clear
		// it afterwards.
		AppGlobal.RecvAllianceID(ref allianceID, ref sceneFrom);

		// A negative ID calls SimAlliance without an ID argument.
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
