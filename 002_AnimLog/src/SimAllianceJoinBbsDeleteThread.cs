/*
 * Builds the JoinBbsDeleteThread.do request from a single thread_id and returns it as a
 * ServerWebRequest tagged SimAllianceJoinBbsDeleteThread, passing isTerminator and the delegate
 * through. The response class resets its status fields, and its Parse accepts the reply without
 * reading it.
 */
using System;
using System.Collections.Generic;

public class SimAllianceJoinBbsDeleteThread
{
    public
    SimAllianceJoinBbsDeleteThread() {}

    public static
    ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int thread_id )
    {
        string _url = ServerComWork.stBaseURL + "JoinBbsDeleteThread.do";

        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        form.AddField( "thread_id", thread_id );
        ServerWebRequest web = new ServerWebRequest( _url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceJoinBbsDeleteThread, isTerminator );
        return web;
    }

}

public class SimAllianceJoinBbsDeleteThreadResponse : CIResponse
{
    public
    SimAllianceJoinBbsDeleteThreadResponse()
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
