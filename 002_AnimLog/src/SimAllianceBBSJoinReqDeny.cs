/*
 * Builds the BbsJoinReqDeny.do request with one alliance_id field and wraps it in a
 * ServerWebRequest tagged SimAllianceBBSJoinReqDeny, using the shared base URL and header. The
 * response class only resets res_code and error, and its Parse returns true for any input, null
 * included.
 */
using System;
using System.Collections.Generic;

public class SimAllianceBBSJoinReqDeny
{
    public
    SimAllianceBBSJoinReqDeny() {}

    public static
    ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int alliance_id )
    {
        string _url = ServerComWork.stBaseURL + "BbsJoinReqDeny.do";

        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        form.AddField( "alliance_id", alliance_id );
        ServerWebRequest web = new ServerWebRequest( _url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceBBSJoinReqDeny, isTerminator );
        return web;
    }

}

public class SimAllianceBBSJoinReqDenyResponse : CIResponse
{
    public
    SimAllianceBBSJoinReqDenyResponse()
    {
        res_code = 0;
        error = string.Empty;
    }

    public
    bool Parse( Dictionary<string, Object> dict )
    {
        return true;
    }
}
