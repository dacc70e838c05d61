//----------------------------------------------------------------------
// Prefetch オブジェクト
//----------------------------------------------------------------------

using System.Collections.Generic;
// List<> を使う場合に必要
using PresentNS;



/// <summary>
/// Holds the result of the last present-list fetch in static s_Result, so a later reader gets
/// whatever Parse or Error stored.
/// </summary>
public static class CPresentPrefetch
{
	public static CNetPresentListRequest s_Result = null;


	public static void Reset()
	{
		s_Result = null;
	}


	public static ServerWebRequest Call( ServerWebRequest.ResponseDelegate RecvWebResponseRoot )
	{
		// Sends page 0 with sort key 0, sort type 1 and both filters -1, in the same argument
		// order that CNetPresentListRequest uses.
		return SimPresentList.callDelegate(true, RecvWebResponseRoot,
			0, 0, 1, -1, -1
			);
	}


	public static CIResponse Parse( Dictionary<string, object> dict )
	{
		s_Result = new CNetPresentListRequest();
		s_Result.Parse( dict );
		return s_Result.GetCIResponse();
	}

	public static void	Error(ServerConst.RESPONSE_TYPE type, bool isFatal )
	{
		// On error a fresh request object is still stored, with res_code -1 when fatal and 1
		// otherwise, plus the generic unknown-error message.
		s_Result = new CNetPresentListRequest();
		s_Result.res_code = isFatal ? -1 : 1;
		s_Result.error = ServerConst.GetUnknownErrorMessage();
	}
}
