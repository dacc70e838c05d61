/*
 * Builds a request with an empty form for AllianceNationRegionList.do, tags it with the
 * SimAllianceRegionList response type, and returns it to the caller.
 */
using UnityEngine;

public class SimAllianceNationRegionList
{
    public SimAllianceNationRegionList()
    {

    }

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
    {
        string stURL = ServerComWork.stBaseURL + "AllianceNationRegionList.do";

        WWWForm wwwForm = new WWWForm();        

        ServerWebRequest sendData = new ServerWebRequest(stURL, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceRegionList, isTerminator);
        return sendData;
    }
}
