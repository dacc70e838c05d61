using System;
using System.Collections.Generic;

public class SimAllianceJoinReq
{
    public
    SimAllianceJoinReq() {}

    /// <summary>
    /// Asks to join alliance_id, with the player's comment. The form always carries both fields.
    /// </summary>
    public static
    ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int alliance_id, string comment )
    {
        string _url = ServerComWork.stBaseURL + "AllianceJoinReq.do";

        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        form.AddField( "alliance_id", alliance_id );
        form.AddField( "comment", comment );
        ServerWebRequest web = new ServerWebRequest( _url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceJoinReq, isTerminator );
        return web;
    }

}
