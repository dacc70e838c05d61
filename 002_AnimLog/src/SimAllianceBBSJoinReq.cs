/*
 * Builds a form-encoded request to BbsJoinReq.do carrying an alliance id and a free-text comment.
 * It wraps the form in a ServerWebRequest along with the shared header, the caller's delegate and
 * the SimAllianceBBSJoinReq response type. The matching response class resets res_code and error,
 * and its Parse returns true without reading the payload.
 */
using System;
using System.Collections.Generic;

public class SimAllianceBBSJoinReq
{
    public
    SimAllianceBBSJoinReq() {}

    public static
    ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt,  int alliance_id, string comment )
    {
        string _url = ServerComWork.stBaseURL + "BbsJoinReq.do";

        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        form.AddField( "alliance_id", alliance_id );
        form.AddField("comment", comment);
        ServerWebRequest web = new ServerWebRequest( _url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceBBSJoinReq, isTerminator );
        return web;
    }

}

public class SimAllianceBBSJoinReqResponse : CIResponse
{
    public
    SimAllianceBBSJoinReqResponse()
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
