/*
 * Builds a request that posts dungeon_id to AllianceManageDungeonRelease.do on the shared base URL
 * with the shared header, tags it with its response type, and returns it to the caller.
 */
using UnityEngine;

public class SimAllianceManageDungeonRelease
{
    public SimAllianceManageDungeonRelease()
    {

    }

    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int dungeon_id)
    {
        string stURL = ServerComWork.stBaseURL + "AllianceManageDungeonRelease.do";

        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("dungeon_id", dungeon_id);       

        ServerWebRequest sendData = new ServerWebRequest(stURL, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceManageDungeonRelease, isTerminator);
        return sendData;
    }
}
