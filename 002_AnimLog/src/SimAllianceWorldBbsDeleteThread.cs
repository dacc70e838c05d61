/*
 * Builds a request that posts thread_id to WorldBbsDeleteThread.do with the shared header, tags it
 * with its response type, and returns it to the caller.
 */
using UnityEngine;

public class SimAllianceWorldBbsDeleteThread
{
    public SimAllianceWorldBbsDeleteThread()
    {

    }

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int thread_id)
    {
        string stURL = ServerComWork.stBaseURL + "WorldBbsDeleteThread.do";

        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("thread_id", thread_id);       

        ServerWebRequest sendData = new ServerWebRequest(stURL, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceWorldBbsDeleteThread, isTerminator);
        return sendData;
    }
}
