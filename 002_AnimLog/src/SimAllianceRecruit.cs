/*
 * Builds a request that posts the given integer as flag to AllianceRecruit.do, tags it with the
 * recruit response type, and returns it to the caller.
 */
using UnityEngine;

public class SimAllianceRecruit
{
    public SimAllianceRecruit()
    {

    }

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int flag)
    {
        string stURL = ServerComWork.stBaseURL + "AllianceRecruit.do";

        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("flag", flag);       

        ServerWebRequest sendData = new ServerWebRequest(stURL, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceRecruit, isTerminator);
        return sendData;
    }
}
