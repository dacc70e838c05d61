/*
 * Builds a request that posts the new alliance name to AllianceNameChange.do, tags it with its
 * response type, and returns it to the caller.
 */
using UnityEngine;

public class SimAllianceNameChange
{
    public SimAllianceNameChange()
    {

    }

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, string name)
    {
        string stURL = ServerComWork.stBaseURL + "AllianceNameChange.do";

        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("name", name);  

        ServerWebRequest sendData = new ServerWebRequest(stURL, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceNameChange, isTerminator);
        return sendData;
    }
}
