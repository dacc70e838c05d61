/*
 * Builds the JoinBbsNewThread.do request that posts a thread with a subject and a body, and wraps
 * it in a ServerWebRequest. The response class accepts any reply.
 */
using System;
using System.Collections.Generic;

public class SimAllianceJoinBbsNewThread
{
    public
    SimAllianceJoinBbsNewThread() {}

    public static
    ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, string subject, string body )
    {
        string _url = ServerComWork.stBaseURL + "JoinBbsNewThread.do";

        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        // This board takes no report_id, unlike AllianceBbsNewThread, so the form always holds
        // exactly these two fields.
        form.AddField( "subject", subject );
        form.AddField( "body", body );
        ServerWebRequest web = new ServerWebRequest( _url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceJoinBbsNewThread, isTerminator );
        return web;
    }

}

public class SimAllianceJoinBbsNewThreadResponse : CIResponse
{
    public
    SimAllianceJoinBbsNewThreadResponse()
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
