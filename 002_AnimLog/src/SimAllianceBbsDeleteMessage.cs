/*
 * Builds the AllianceBbsDeleteMessage.do request, which identifies the message by a single msg_id,
 * and wraps it in a ServerWebRequest tagged SimAllianceBbsDeleteMessage. The response class resets
 * its status fields, and its Parse returns true without looking at the dictionary it is given.
 */
using System;
using System.Collections.Generic;

public class SimAllianceBbsDeleteMessage
{
    public
    SimAllianceBbsDeleteMessage() {}

    public static
    ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int msg_id )
    {
        string _url = ServerComWork.stBaseURL + "AllianceBbsDeleteMessage.do";

        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        form.AddField( "msg_id", msg_id );
        ServerWebRequest web = new ServerWebRequest( _url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceBbsDeleteMessage, isTerminator );
        return web;
    }

}

public class SimAllianceBbsDeleteMessageResponse : CIResponse
{
    public
    SimAllianceBbsDeleteMessageResponse()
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
