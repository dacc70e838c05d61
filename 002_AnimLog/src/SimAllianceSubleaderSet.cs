/*
 * Builds a request that posts the chosen user_id to AllianceSubleaderSet.do, tags it with its
 * response type, and returns it to the caller.
 */
using UnityEngine;

public class SimAllianceSubleaderSet
{
    public SimAllianceSubleaderSet()
    {

    }

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int user_id)
    {
        string stURL = ServerComWork.stBaseURL + "AllianceSubleaderSet.do";

        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("user_id", user_id);       

        ServerWebRequest sendData = new ServerWebRequest(stURL, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceSubleaderSet, isTerminator);
        return sendData;
    }
}
