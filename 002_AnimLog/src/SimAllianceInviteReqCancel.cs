/*
 * Builds the AllianceInviteReqCancel.do request from one alliance_id and returns it as a
 * ServerWebRequest tagged SimAllianceInviteReqCancel, with the shared base URL and header. The
 * response class resets res_code and error, and its Parse treats any reply as success.
 */
using System;
using System.Collections.Generic;

public class SimAllianceInviteReqCancel
{
    public
    SimAllianceInviteReqCancel() {}

    public static
    ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt,  int alliance_id )
    {
        string _url = ServerComWork.stBaseURL + "AllianceInviteReqCancel.do";

        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        form.AddField( "alliance_id", alliance_id );
        ServerWebRequest web = new ServerWebRequest( _url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceInviteReqCancel, isTerminator );
        return web;
    }

}

public class SimAllianceInviteReqCancelResponse : CIResponse
{
    public
    SimAllianceInviteReqCancelResponse()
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
