/*
 * Builds the rank-arena duel list request and holds its parsed result. Unlike the event and free
 * lists it keeps no page state, so every request posts the same empty form to
 * RankArenaDuelList.do.
 */
using UnityEngine;
using Shop;
using System.Collections.Generic;

public class CNetArenaRankList : INetAccessRequest
{
    protected SimArenaRankListResponse m_Response = new SimArenaRankListResponse();

    /*==========================================================================================
    	Get/Set 
    ==========================================================================================*/
    public SIM_ArenaRankList Data
    {
        // Null until Parse runs.
        get { return m_Response.data; }
    }

    /*==========================================================================================
    	call 
    ==========================================================================================*/
    public static ServerWebRequest callDelegate(bool _is_terminator, ServerWebRequest.ResponseDelegate _delegate, int _page)
    {
        // _page is accepted so the signature matches the other list builders, but it is never
        // added to the form.
        WWWForm form = new WWWForm();

        return new ServerWebRequest(ServerComWork.stBaseURL + "RankArenaDuelList.do", form, ServerComWork.hsHeader, _delegate,
            ServerConst.RESPONSE_TYPE.SimArenaDuelList, _is_terminator, null);
    }

    /*==========================================================================================
    	CIResponse 
    ==========================================================================================*/
    public override CIResponse GetCIResponse()
    {
        return m_Response;
    }

    /*==========================================================================================
    	Request
    ==========================================================================================*/
    public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate _delegate)
    {
        // Passes 0 for the page, which has no effect on this builder.
        return CNetArenaRankList.callDelegate(true, _delegate, 0);
    }

    /*==========================================================================================
    	CIResponse 
    ==========================================================================================*/
    public override void Parse(Dictionary<string, object> _json)
    {
        // Replaces m_Response.data with a new rank list built from _json.
        m_Response.Parse(_json);
    }
}
