/*
 * Starts the duel-list request for the current arena transition, then turns its JSON into the
 * matching list object, keeping both in static fields. Call reads AppGlobal.GetArenaTransition
 * once and stores the result in s_ResultType. Parse and Error both branch on that stored value, so
 * they must run after Call, and a transition changed in between is not noticed. Parse and Error
 * each replace s_Result with a fresh list object, and Reset clears it but leaves s_ResultType
 * unchanged.
 */
using System.Collections.Generic;
using Shop;

static public class CDuelListPrefetch
{
    /// <summary>
    /// Holds the list object built by the last Parse or Error. It is null before either runs, after
    /// Reset, or when the stored transition matched no branch.
    /// </summary>
    static public INetAccessRequest s_Result = null;
    static public AppGlobal.ArenaTransition s_ResultType = AppGlobal.ArenaTransition.Free;

    /*==========================================================================================
    	Call 
    ==========================================================================================*/
    static public ServerWebRequest Call(ServerWebRequest.ResponseDelegate _delegate)
    {
        // Stored here so that Parse and Error later build the same list type the request was sent
        // for.
        s_ResultType = AppGlobal.GetArenaTransition();

        if (s_ResultType == AppGlobal.ArenaTransition.Rank)
        {
            // Page 0 is passed in every branch. The event and free builders then leave out the
            // page field, and the rank builder never sends one.
            return CNetArenaRankList.callDelegate(true, _delegate, 0);
        }
        else if (s_ResultType == AppGlobal.ArenaTransition.Event)
        {
            return CNetArenaEventList.callDelegate(true, _delegate, 0);
        }
        else if (s_ResultType == AppGlobal.ArenaTransition.Free)
        {
            return CNetArenaFreeList.callDelegate(true, _delegate, 0);
        }

        // Any other transition value gets no request, and Parse and Error then leave s_Result
        // null.
        return null;
    }

    /*==========================================================================================
    	Parse 
    ==========================================================================================*/
    static public CIResponse Parse(Dictionary<string, object> _json)
    {
        if (s_ResultType == AppGlobal.ArenaTransition.Rank)
        {
            s_Result = new CNetArenaRankList();
        }
        else if (s_ResultType == AppGlobal.ArenaTransition.Event)
        {
            s_Result = new CNetArenaEventList();
        }
        else if (s_ResultType == AppGlobal.ArenaTransition.Free)
        {
            s_Result = new CNetArenaFreeList();
        }
        else
        {
            s_Result = null;
        }

        if (s_Result != null)
        {
            s_Result.Parse(_json);

            return s_Result.GetCIResponse();
        }

        return null;
    }
    static public void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
    {
        if (s_ResultType == AppGlobal.ArenaTransition.Rank)
        {
            s_Result = new CNetArenaRankList();
        }
        else if (s_ResultType == AppGlobal.ArenaTransition.Event)
        {
            s_Result = new CNetArenaEventList();
        }
        else if (s_ResultType == AppGlobal.ArenaTransition.Free)
        {
            s_Result = new CNetArenaFreeList();
        }
        else
        {
            s_Result = null;
        }


        if (s_Result != null)
        {
            // A fatal error sets res_code to -1 and a non-fatal one sets it to 1. The error text
            // is the generic unknown-error message in both cases.
            s_Result.res_code = isFatal ? -1 : 1;
            s_Result.error = ServerConst.GetUnknownErrorMessage();
        }
    }
    static public void Reset()
    {
        s_Result = null;
    }
}
