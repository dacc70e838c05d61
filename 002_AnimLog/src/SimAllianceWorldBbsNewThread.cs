/*
 * Builds a request that posts subject and body as two form fields to WorldBbsNewThread.do, tags it
 * with its response type, and returns it to the caller.
 */
using UnityEngine;

public class SimAllianceWorldBbsNewThread
{
    public SimAllianceWorldBbsNewThread()
    {

    }

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, string subject, string body)
    {
        string stURL = ServerComWork.stBaseURL + "WorldBbsNewThread.do";

        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("subject", subject);       
        wwwForm.AddField("body", body);       

        ServerWebRequest sendData = new ServerWebRequest(stURL, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceWorldBbsNewThread, isTerminator);
        return sendData;
    }
}
