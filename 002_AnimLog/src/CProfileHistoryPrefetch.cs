/*
 * Builds the history book detail request from the world and season ids, so ProfileContextScript
 * must hold them before Prefetch runs. The response or the error then lands in s_Result.
 */
using System.Collections.Generic;
using ProfileNS;

/// <summary>
/// Prefetch of the history book entry for the ProfileHistory scene (the world and season in
/// ProfileContextScript).
/// </summary>
public static class CProfileHistoryPrefetch
{
	public static CNetHistoryBookDetailRequest s_Result = null;

	public static void Reset()
	{
		s_Result = null;
	}

	public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
	{
		s_Result = new CNetHistoryBookDetailRequest();
		s_Result.Init(ProfileContextScript.s_WorldID, ProfileContextScript.s_SeasonID);
		return s_Result.CreateRequest(RecvWebResponseRoot);
	}

	public static CIResponse Parse(Dictionary<string, object> dict)
	{
		// After Reset the request is null, so Parse and Error make an empty one to fill.
		if (s_Result == null)
		{
			s_Result = new CNetHistoryBookDetailRequest();
		}
		s_Result.Parse(dict);
		return s_Result.GetCIResponse();
	}

	public static void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		if (s_Result == null)
		{
			s_Result = new CNetHistoryBookDetailRequest();
		}
		// The error type is not looked at: a fatal error gives res_code -1 and any other gives 1.
		s_Result.res_code	= isFatal ? -1 : 1;
		s_Result.error		= ServerConst.GetUnknownErrorMessage();
	}
}
