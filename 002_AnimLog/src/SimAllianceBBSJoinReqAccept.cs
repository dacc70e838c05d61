/*
 * Builds the BbsJoinReqAccept.do request, which carries only an alliance id, and wraps it in a
 * ServerWebRequest with the shared base URL, header, delegate and the SimAllianceBBSJoinReqAccept
 * tag. Its response type starts with res_code 0 and an empty error, and its Parse accepts any
 * dictionary by returning true.
 */
using System;
using System.Collections.Generic;

public class SimAllianceBBSJoinReqAccept
{
    public
    SimAllianceBBSJoinReqAccept() {}

    public static
    ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int alliance_id )
    {
        string _url = ServerComWork.stBaseURL + "BbsJoinReqAccept.do";

        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        form.AddField( "alliance_id", alliance_id );
        ServerWebRequest web = new ServerWebRequest( _url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceBBSJoinReqAccept, isTerminator );
        return web;
    }

}

public class SimAllianceBBSJoinReqAcceptResponse : CIResponse
{
    public
    SimAllianceBBSJoinReqAcceptResponse()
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
