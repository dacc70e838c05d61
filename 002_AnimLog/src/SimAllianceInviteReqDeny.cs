/*
 * Builds the AllianceInviteReqDeny.do request, keyed by a single id, and wraps it in a
 * ServerWebRequest tagged SimAllianceInviteReqDeny. The response class only clears its status
 * fields, and its Parse returns true.
 */
using System;
using System.Collections.Generic;

public class SimAllianceInviteReqDeny
{
    public
    SimAllianceInviteReqDeny() {}

    public static
    ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt,  int id )
    {
        string _url = ServerComWork.stBaseURL + "AllianceInviteReqDeny.do";

        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        // As with accept, the deny form uses the key "id" rather than "alliance_id".
        form.AddField( "id", id );
        ServerWebRequest web = new ServerWebRequest( _url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceInviteReqDeny, isTerminator );
        return web;
    }

}

public class SimAllianceInviteReqDenyResponse : CIResponse
{
    public
    SimAllianceInviteReqDenyResponse()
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
