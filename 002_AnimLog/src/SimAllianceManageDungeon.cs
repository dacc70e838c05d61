using UnityEngine;

public class SimAllianceManageDungeon
{
    public SimAllianceManageDungeon()
    {

    }

    /// <summary>
    /// Requests one page of the towers an alliance holds. A negative alliance_id leaves the field
    /// out of the form, so the server answers for the viewer's own alliance.
    /// </summary>
    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int alliance_id, int page)
    {
        string stURL = ServerComWork.stBaseURL + "AllianceManageDungeon.do";

        WWWForm wwwForm = new WWWForm();
		if (alliance_id >= 0) {
        wwwForm.AddField("alliance_id", alliance_id);
		}

        wwwForm.AddField("page", page);

        ServerWebRequest sendData = new ServerWebRequest(stURL, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceManageDungeon, isTerminator);
        return sendData;
    }
}
