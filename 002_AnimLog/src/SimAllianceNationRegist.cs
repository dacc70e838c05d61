using UnityEngine;

public class SimAllianceNationRegist
{
    public SimAllianceNationRegist()
    {

    }

    /// <summary>
    /// Sets the nation of the viewer's alliance. The reply carries no payload.
    /// </summary>
    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int nation_id)
    {
        string stURL = ServerComWork.stBaseURL + "AllianceNationRegist.do";

        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("nation_id", nation_id);

        ServerWebRequest sendData = new ServerWebRequest(stURL, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceNationRegist, isTerminator);
        return sendData;
    }
}
