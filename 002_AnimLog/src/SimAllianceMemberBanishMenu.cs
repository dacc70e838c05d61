/*
 * Builds a request with an empty form for AllianceMemberBanishMenu.do, tags it with its response
 * type, and returns it to the caller.
 */
using UnityEngine;

public class SimAllianceMemberBanishMenu
{
    public SimAllianceMemberBanishMenu()
    {

    }

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
    {
        string stURL = ServerComWork.stBaseURL + "AllianceMemberBanishMenu.do";

        WWWForm wwwForm = new WWWForm();

        ServerWebRequest sendData = new ServerWebRequest(stURL, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceMemberBanishMenu, isTerminator);
        return sendData;
    }
}
