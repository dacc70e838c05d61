/*
 * Builds a request with an empty form for AllianceSubleaderMenu.do, tags it with its response
 * type, and returns it to the caller.
 */
using UnityEngine;

public class SimAllianceSubleaderMenu
{
    public SimAllianceSubleaderMenu()
    {

    }

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
    {
        string stURL = ServerComWork.stBaseURL + "AllianceSubleaderMenu.do";

        WWWForm wwwForm = new WWWForm();        

        ServerWebRequest sendData = new ServerWebRequest(stURL, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceSubleaderMenu, isTerminator);
        return sendData;
    }
}
