/*
 * Builds a request that posts alliance_id to AllianceManageSlaveRelease.do with the shared header,
 * tags it with its response type, and returns it to the caller.
 */
using UnityEngine;

public class SimAllianceManageSlaveRelease
{
    public SimAllianceManageSlaveRelease()
    {

    }

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int alliance_id)
    {
        string stURL = ServerComWork.stBaseURL + "AllianceManageSlaveRelease.do";

        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("alliance_id", alliance_id);       

        ServerWebRequest sendData = new ServerWebRequest(stURL, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceManageSlaveRelease, isTerminator);
        return sendData;
    }
}
