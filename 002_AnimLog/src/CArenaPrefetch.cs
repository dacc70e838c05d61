/*
 * Keeps one shared arena top result in static state. Call starts the request and Parse replaces
 * the stored result with a newly parsed one, returning its response. Error stores an error result
 * instead, and Reset clears the stored result to null.
 */
using System.Collections.Generic;
using UnityEngine;

public static class CArenaPrefetch
{
    public static ArenaTopApplicationScript.CNetArenaTop s_Result;

    public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
    {
        return SIM_Arena.callDelegate(true, RecvWebResponseRoot);
    }

    public static CIResponse Parse(Dictionary<string, object> dict)
    {
        s_Result = new ArenaTopApplicationScript.CNetArenaTop();
        s_Result.Parse(dict);
        return s_Result.GetCIResponse();
    }

    public static void Reset()
    {
        s_Result = null;
    }

    public static void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
    {
        s_Result = new ArenaTopApplicationScript.CNetArenaTop();
        // A fatal error stores res_code -1 and a non-fatal error stores 1, each with the generic
        // unknown-error message.
        s_Result.res_code = isFatal ? -1 : 1;
        s_Result.error = ServerConst.GetUnknownErrorMessage();
    }
}
