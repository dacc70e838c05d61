/*
 * Builds a request that posts thread_id and a reply body to WorldBbsRes.do, tags it with its
 * response type, and returns it to the caller.
 */
using UnityEngine;

public class SimAllianceWorldBbsRes
{
    public SimAllianceWorldBbsRes()
    {

    }

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int thread_id, string body)
    {
        string stURL = ServerComWork.stBaseURL + "WorldBbsRes.do";

        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("thread_id", thread_id);       
        wwwForm.AddField("body", body);       

        ServerWebRequest sendData = new ServerWebRequest(stURL, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceWorldBbsRes, isTerminator);
        return sendData;
    }
}
