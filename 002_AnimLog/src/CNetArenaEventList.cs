/*
 * Builds the event-arena duel list request and holds its parsed result. The static callDelegate
 * posts to ArenaDuelList.do, and CreateRequest reuses it with the instance's m_Page. Parse fills
 * m_Response, whose data the Data property exposes.
 */
using UnityEngine;
using Shop;
using System.Collections.Generic;

public class CNetArenaEventList : INetAccessRequest
{
    /// <summary>
    /// Page sent by CreateRequest. It starts at 1, and a value of 0 or less makes the request leave
    /// out the page field.
    /// </summary>
    public int m_Page = 1;
    protected SimArenaEventListResponse m_Response = new SimArenaEventListResponse();

    /*==========================================================================================
    	Get/Set 
    ==========================================================================================*/

    /// <summary>
    /// Dataの取得
    /// </summary>
    public SIM_ArenaEventList Data
    {
        // Null until Parse has run, because the response object creates its data only then.
        get { return m_Response.data; }
    }

    /*==========================================================================================
    	call 
    ==========================================================================================*/
    public static ServerWebRequest callDelegate(bool _is_terminator, ServerWebRequest.ResponseDelegate _delegate, int _page)
    {
        WWWForm form = new WWWForm();
        // With _page 0, which CDuelListPrefetch.Call passes, the form is posted with no fields at
        // all.
        if (_page > 0)
            form.AddField("page", _page);

        // The response type is SimArenaDuelList, the same value the free and rank list requests
        // use.
        return new ServerWebRequest(ServerComWork.stBaseURL + "ArenaDuelList.do", form, ServerComWork.hsHeader, _delegate,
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
        return CNetArenaEventList.callDelegate(true, _delegate, m_Page);
    }

    /*==========================================================================================
    	CIResponse 
    ==========================================================================================*/
    public override void Parse(Dictionary<string, object> _json)
    {
        // Each call replaces m_Response.data with a new list parsed from _json.
        m_Response.Parse(_json);
    }
}
