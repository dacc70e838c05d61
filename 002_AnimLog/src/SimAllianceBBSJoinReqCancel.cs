/*
 * Builds the BbsJoinReqCancel.do request from a single alliance id and returns it as a
 * ServerWebRequest tagged SimAllianceBBSJoinReqCancel, with isTerminator passed through unchanged.
 * The paired response class clears its status fields on construction, and its Parse ignores the
 * reply and reports success.
 */
using System;
using System.Collections.Generic;

public class SimAllianceBBSJoinReqCancel
{
    public
    SimAllianceBBSJoinReqCancel() {}

    public static
    ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int alliance_id )
    {
        string _url = ServerComWork.stBaseURL + "BbsJoinReqCancel.do";

        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        form.AddField( "alliance_id", alliance_id );
        ServerWebRequest web = new ServerWebRequest( _url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceBBSJoinReqCancel, isTerminator );
        return web;
    }

}

public class SimAllianceBBSJoinReqCancelResponse : CIResponse
{
    public
    SimAllianceBBSJoinReqCancelResponse()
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
