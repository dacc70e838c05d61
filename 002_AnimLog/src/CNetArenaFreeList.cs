/*
 * Builds the free-arena duel list request and holds its parsed result. callDelegate posts to
 * CommonArenaDuelList.do, CreateRequest calls it with m_Page, and Parse fills m_Response for the
 * Data property.
 */
using Shop;
using System.Collections.Generic;
using UnityEngine;

public class CNetArenaFreeList : INetAccessRequest
{
    /// <summary>
    /// Page used by CreateRequest, default 1. A value of 0 or less leaves the page field out.
    /// </summary>
    public int m_Page = 1;
    protected SimArenaFreeListResponse m_Response = new SimArenaFreeListResponse();

    /*==========================================================================================
    	Get/Set 
    ==========================================================================================*/
    public SIM_ArenaFreeList Data
    {
        // Null until Parse has been called.
        get { return m_Response.data; }
    }

    /*==========================================================================================
    	call 
    ==========================================================================================*/
    public static ServerWebRequest callDelegate(bool _is_terminator, ServerWebRequest.ResponseDelegate _delegate, int _page)
    {
        WWWForm form = new WWWForm();
        if (_page > 0)
            form.AddField("page", _page);
        // regulation_id is always sent as the constant 2, whatever page is requested, including
        // when the page field is left out.
        form.AddField("regulation_id", 2);

        // Shares the SimArenaDuelList response type with the rank and event list requests.
        return new ServerWebRequest(ServerComWork.stBaseURL + "CommonArenaDuelList.do", form, ServerComWork.hsHeader, _delegate,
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
        return CNetArenaFreeList.callDelegate(true, _delegate, m_Page);
    }

    /*==========================================================================================
    	CIResponse 
    ==========================================================================================*/
    public override void Parse(Dictionary<string, object> _json)
    {
        // Replaces any earlier data with a newly parsed list.
        m_Response.Parse(_json);
    }
}
