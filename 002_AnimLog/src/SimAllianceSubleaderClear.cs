/*
 * Builds a request with an empty form for AllianceSubleaderClear.do, tags it with its response
 * type, and returns it to the caller.
 */
using UnityEngine;

public class SimAllianceSubleaderClear
{
    public SimAllianceSubleaderClear()
    {

    }

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
    {
        string stURL = ServerComWork.stBaseURL + "AllianceSubleaderClear.do";

        WWWForm wwwForm = new WWWForm();        

        ServerWebRequest sendData = new ServerWebRequest(stURL, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceSubleaderClear, isTerminator);
        return sendData;
    }
}
