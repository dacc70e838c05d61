/*
 * Builds a request that posts msg_id to WorldBbsDeleteMessage.do with the shared header, tags it
 * with its response type, and returns it to the caller.
 */
using UnityEngine;

public class SimAllianceWorldBbsDeleteMessage
{
    public SimAllianceWorldBbsDeleteMessage()
    {

    }

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int msg_id)
    {
        string stURL = ServerComWork.stBaseURL + "WorldBbsDeleteMessage.do";

        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("msg_id", msg_id);       

        ServerWebRequest sendData = new ServerWebRequest(stURL, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceWorldBbsDeleteMessage, isTerminator);
        return sendData;
    }
}
