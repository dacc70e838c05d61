/*
 * Builds the AllianceInviteReqAccept.do request, whose form holds a single id rather than an
 * alliance id, and wraps it in a ServerWebRequest tagged SimAllianceInviteReqAccept. Its response
 * Parse returns true without reading the dictionary.
 */
using System;
using System.Collections.Generic;

public class SimAllianceInviteReqAccept
{
    public
    SimAllianceInviteReqAccept() {}

    public static
    ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt,  int id )
    {
        string _url = ServerComWork.stBaseURL + "AllianceInviteReqAccept.do";

        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        // The form key is "id", unlike the "alliance_id" key used by the invite and cancel
        // requests.
        form.AddField( "id", id );
        ServerWebRequest web = new ServerWebRequest( _url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceInviteReqAccept, isTerminator );
        return web;
    }

}

public class SimAllianceInviteReqAcceptResponse : CIResponse
{
    public
    SimAllianceInviteReqAcceptResponse()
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
