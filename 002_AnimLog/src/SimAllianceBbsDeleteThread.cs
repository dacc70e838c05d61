/*
 * Builds the AllianceBbsDeleteThread.do request from one thread_id and returns it as a
 * ServerWebRequest tagged SimAllianceBbsDeleteThread, with the shared base URL and header. The
 * response class starts with res_code 0 and an empty error, and its Parse accepts any reply as
 * success.
 */
using System;
using System.Collections.Generic;

public class SimAllianceBbsDeleteThread
{
    public
    SimAllianceBbsDeleteThread() {}

    public static
    ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int thread_id )
    {
        string _url = ServerComWork.stBaseURL + "AllianceBbsDeleteThread.do";

        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        form.AddField( "thread_id", thread_id );
        ServerWebRequest web = new ServerWebRequest( _url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceBbsDeleteThread, isTerminator );
        return web;
    }

}

public class SimAllianceBbsDeleteThreadResponse : CIResponse
{
    public
    SimAllianceBbsDeleteThreadResponse()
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
