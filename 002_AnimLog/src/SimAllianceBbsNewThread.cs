/*
 * Builds the AllianceBbsNewThread.do request that posts a new board thread with a subject and a
 * body, and wraps it in a ServerWebRequest. The response class accepts any reply by returning
 * true.
 */
using System;
using System.Collections.Generic;

public class SimAllianceBbsNewThread
{
    public
    SimAllianceBbsNewThread() {}

    public static
    ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, string subject, string body, int report_id )
    {
        string _url = ServerComWork.stBaseURL + "AllianceBbsNewThread.do";

        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        form.AddField( "subject", subject );
        form.AddField( "body", body );
        // report_id is sent only when it is positive; for example, report_id 0 leaves the form
        // with just subject and body, and the thread is posted with no report attached.
        if (report_id > 0) {
            form.AddField( "report_id", report_id );
        }
        ServerWebRequest web = new ServerWebRequest( _url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceBbsNewThread, isTerminator );
        return web;
    }

}

public class SimAllianceBbsNewThreadResponse : CIResponse
{
    public
    SimAllianceBbsNewThreadResponse()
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
