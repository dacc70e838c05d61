/*
 * Requests a translation of one board message from AllianceBbsTranslate.do, naming the thread and
 * message ids and the source and target language codes. The returned text is stored as the body of
 * a SIM_AllianceBbsTranslate.
 */
using System;
using System.Collections.Generic;

public class SimAllianceBbsTranslate
{
    public
    SimAllianceBbsTranslate() {}

    public static
    ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int thread_id, int message_id, int lang_from, int lang_to )
    {
        string _url = ServerComWork.stBaseURL + "AllianceBbsTranslate.do";

        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        form.AddField( "thread_id", thread_id );
        form.AddField( "message_id", message_id );
        // lang_from and lang_to are sent as the integers given; this code does no mapping or range
        // check on them.
        form.AddField( "lang_from", lang_from );
        form.AddField( "lang_to", lang_to );
        ServerWebRequest web = new ServerWebRequest( _url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceBbsTranslate, isTerminator );
        return web;
    }

}

public class SIM_AllianceBbsTranslate
{
    public string body;
}

public class SimAllianceBbsTranslateResponse : CIResponse
{
    public SIM_AllianceBbsTranslate data;
    public
    SimAllianceBbsTranslateResponse()
    {
        res_code = 0;
        error = string.Empty;
    }

    public
    void Parse( Dictionary<string, Object> dict )
    {
        data = new SIM_AllianceBbsTranslate();

        // Only the "body" key is read: a missing key throws, and a null value becomes the empty
        // string.
        data.body = Convert.ToString( dict["body"] );
    }

}
