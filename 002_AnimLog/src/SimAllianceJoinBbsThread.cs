using System;
using System.Collections.Generic;

public class SimAllianceJoinBbsThread
{
    public
    SimAllianceJoinBbsThread() {}

    /// <summary>
    /// Fetches one page of messages from a join board thread; page is sent as given.
    /// </summary>
    public static
    ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int thread_id, int page )
    {
        string _url = ServerComWork.stBaseURL + "JoinBbsThread.do";

        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        form.AddField( "thread_id", thread_id );
        form.AddField( "page", page );
        ServerWebRequest web = new ServerWebRequest( _url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceJoinBbsThread, isTerminator );
        return web;
    }

}
