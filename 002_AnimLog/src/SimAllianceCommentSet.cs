/*
 * Builds the AllianceCommentSet.do request, whose form carries a single comment string, and wraps
 * it in a ServerWebRequest tagged SimAllianceCommentSet with the shared header. The response class
 * clears res_code and error, and its Parse returns true without reading the reply.
 */
using System;
using System.Collections.Generic;

public class SimAllianceCommentSet
{
    public
    SimAllianceCommentSet() {}

    public static
    ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, string comment )
    {
        string _url = ServerComWork.stBaseURL + "AllianceCommentSet.do";

        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        form.AddField( "comment", comment );
        ServerWebRequest web = new ServerWebRequest( _url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceCommentSet, isTerminator );
        return web;
    }

}

public class SimAllianceCommentSetResponse : CIResponse
{
    public
    SimAllianceCommentSetResponse()
    {
        res_code = 0;
        error = string.Empty;
    }

    public
    bool Parse( Dictionary<string, Object> dict )
    {
        return true;
    }
}
