/*
 * Builds a request that posts the target user_id to AllianceMemberBanishExec.do, tags it with its
 * response type, and returns it to the caller.
 */
using UnityEngine;

public class SimAllianceMemberBanishExec
{
    public SimAllianceMemberBanishExec()
    {

    }

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int user_id)
    {
        string stURL = ServerComWork.stBaseURL + "AllianceMemberBanishExec.do";

        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("user_id", user_id);       

        ServerWebRequest sendData = new ServerWebRequest(stURL, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceMemberBanishExec, isTerminator);
        return sendData;
    }
}
