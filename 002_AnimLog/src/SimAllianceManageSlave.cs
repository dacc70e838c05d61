/*
 * Builds a paged request to AllianceManageSlave.do that posts page and, when given, alliance_id,
 * and returns it tagged with the slave-manage response type.
 */
using UnityEngine;

public class SimAllianceManageSlave
{
    public SimAllianceManageSlave()
    {

    }

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int alliance_id, int page)
    {
        string stURL = ServerComWork.stBaseURL + "AllianceManageSlave.do";

        WWWForm wwwForm = new WWWForm();
		// A negative alliance_id, for example -1, leaves the field out, so only page is posted.
		if (alliance_id >= 0) {
        wwwForm.AddField("alliance_id", alliance_id);		
		}

        wwwForm.AddField("page", page);       

        ServerWebRequest sendData = new ServerWebRequest(stURL, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceManageSlave, isTerminator);
        return sendData;
    }
}
