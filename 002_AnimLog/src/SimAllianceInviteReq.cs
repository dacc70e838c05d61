/*
 * Builds the AllianceInviteReq.do request carrying an alliance id, a state value and a comment,
 * wrapped in a ServerWebRequest. The response class skips the payload and returns true.
 */
using System;
using System.Collections.Generic;

public class SimAllianceInviteReq
{
    public
    SimAllianceInviteReq() {}

    public static
    ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int alliance_id, int state, string comment )
    {
        string _url = ServerComWork.stBaseURL + "AllianceInviteReq.do";

        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        form.AddField( "alliance_id", alliance_id );
        // state is passed through as a plain integer; this code attaches no meaning to its values.
        form.AddField( "state", state );
        form.AddField( "comment", comment );
        ServerWebRequest web = new ServerWebRequest( _url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceInviteReq, isTerminator );
        return web;
    }

}

public class SimAllianceInviteReqResponse : CIResponse
{
    public
    SimAllianceInviteReqResponse()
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
