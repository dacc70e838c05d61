/*
 * Builds a request that posts thread_id and message_id to WorldBbsNotice.do, tags it with the
 * SimAllianceWorldBbsReport response type, and returns it to the caller.
 */
using UnityEngine;

public class SimAllianceWorldBbsReport
{
    public SimAllianceWorldBbsReport()
    {

    }

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int thread_id, int message_id)
    {
        string stURL = ServerComWork.stBaseURL + "WorldBbsNotice.do";

        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("thread_id", thread_id);       
        wwwForm.AddField("message_id", message_id);       

        ServerWebRequest sendData = new ServerWebRequest(stURL, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceWorldBbsReport, isTerminator);
        return sendData;
    }
}
