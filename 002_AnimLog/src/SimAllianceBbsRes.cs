/*
 * Builds the AllianceBbsRes.do request that adds a reply with body text to the thread named by
 * thread_id, and wraps it in a ServerWebRequest. Its response class ignores the payload and always
 * reports success.
 */
using System;
using System.Collections.Generic;

public class SimAllianceBbsRes
{
    public
    SimAllianceBbsRes() {}

    public static
    ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int thread_id, string body, int report_id )
    {
        string _url = ServerComWork.stBaseURL + "AllianceBbsRes.do";

        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        form.AddField( "thread_id", thread_id );
        form.AddField( "body", body );
        // As for new threads, report_id goes into the form only when it is greater than zero; 0 or
        // -1 leaves the field out entirely.
        if (report_id > 0) {
            form.AddField( "report_id", report_id );
        }
        ServerWebRequest web = new ServerWebRequest( _url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceBbsRes, isTerminator );
        return web;
    }

}

public class SimAllianceBbsResResponse : CIResponse
{
    public
    SimAllianceBbsResResponse()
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
