/*
 * Builds the JoinBbsDeleteMessage.do request, which names the message by msg_id, and wraps it in a
 * ServerWebRequest tagged SimAllianceJoinBbsDeleteMessage with the shared header. The response
 * class starts with res_code 0 and an empty error, and its Parse returns true for any dictionary.
 */
using System;
using System.Collections.Generic;

public class SimAllianceJoinBbsDeleteMessage
{
    public
    SimAllianceJoinBbsDeleteMessage() {}

    public static
    ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int msg_id )
    {
        string _url = ServerComWork.stBaseURL + "JoinBbsDeleteMessage.do";

        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        form.AddField( "msg_id", msg_id );
        ServerWebRequest web = new ServerWebRequest( _url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceJoinBbsDeleteMessage, isTerminator );
        return web;
    }

}

public class SimAllianceJoinBbsDeleteMessageResponse : CIResponse
{
    public
    SimAllianceJoinBbsDeleteMessageResponse()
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
