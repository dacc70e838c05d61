/*
 * Keeps the latest ruins-list result in one static slot that other code reads. Call starts the
 * request through RuinNetAccessScript.callDelegate. Parse and Error each replace s_Result with a
 * new response object, so readers should check res_code. Reset clears it to null.
 */
using System.Collections.Generic;
using UnityEngine;


public static class CRuinListPrefetch
{
    public static RuinNetAccessScript.RuinsListResponse s_Result = null;

    public static void Reset()
    {
        s_Result = null;
    }
    public static ServerWebRequest Call( ServerWebRequest.ResponseDelegate RecvWebResponseRoot )
    {
        ServerWebRequest wr = RuinNetAccessScript.callDelegate(
                true, RecvWebResponseRoot, 0, 1);
        return wr;
    }
	    
	public static CIResponse Parse( Dictionary<string,object> dict )
	{
        s_Result = new RuinNetAccessScript.RuinsListResponse();

		RuinNetAccessScript.RuinsListParse (dict, s_Result);
		return s_Result;
	}

	public static void Error( ServerConst.RESPONSE_TYPE type, bool isFatal )
	{
        // On failure a new response is built instead of reusing an earlier parsed result, so stale
        // data never stays in s_Result.
        s_Result = new RuinNetAccessScript.RuinsListResponse();
		s_Result.res_code = isFatal ? -1 : 1; // レスポンスのエラーとサーバ通信中の失敗(起動中をタップなど)
		s_Result.error = ServerConst.GetUnknownErrorMessage();
	}
}
