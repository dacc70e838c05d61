/*
 * Builds a request that posts alliance_id to AllianceMember.do with the shared header, tags it
 * with the member response type, and returns it to the caller.
 */
using UnityEngine;

public class SimAllianceMember
{
    public SimAllianceMember()
    {

    }

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int alliance_id)
    {
        string stURL = ServerComWork.stBaseURL + "AllianceMember.do";

        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("alliance_id", alliance_id);

        ServerWebRequest sendData = new ServerWebRequest(stURL, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceMember, isTerminator);
        return sendData;
    }
}
