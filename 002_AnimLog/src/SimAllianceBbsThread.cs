/*
 * Fetches one page of a board thread from AllianceBbsThread.do by thread id and page number. The
 * reply is parsed into a SIM_AllianceBbsThread holding paging values and an array of Message
 * entries. The outer Parse reads the thread header and paging fields and sizes the messages array
 * from the "messages" list. It then calls the per-message Parse for each element, which creates a
 * Message and writes it into that array slot.
 */
using System;
using System.Collections.Generic;

public class SimAllianceBbsThread
{
    public
    SimAllianceBbsThread() {}

    public static
    ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int thread_id, int page )
    {
        string _url = ServerComWork.stBaseURL + "AllianceBbsThread.do";

        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        form.AddField( "thread_id", thread_id );
        form.AddField( "page", page );
        ServerWebRequest web = new ServerWebRequest( _url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceBbsThread, isTerminator );
        return web;
    }

}

public class SIM_AllianceBbsThread
{
    public class Message
    {
        public int msg_idt;
        public int seq;
        public string body;
        public long create_tm;
        public int create_user_id;
        public string create_user_name;
        public int del_enable_flg;
        public long report_id;
    }

    public int thread_id;
    public string subject;
    public int page_current;
    public int page_max;
    public int del_enable_flg;
    public SIM_AllianceBbsThread.Message[] messages;
}

public class SimAllianceBbsThreadResponse : CIResponse
{
    public SIM_AllianceBbsThread data;
    public
    SimAllianceBbsThreadResponse()
    {
        res_code = 0;
        error = string.Empty;
    }

    public
    void Parse( Dictionary<string, Object> dict, out SIM_AllianceBbsThread.Message message )
    {
        message = new SIM_AllianceBbsThread.Message();

        message.msg_idt = Convert.ToInt32( dict["msg_idt"] );
        message.seq = Convert.ToInt32( dict["seq"] );
        message.body = Convert.ToString( dict["body"] );
        message.create_tm = Convert.ToInt64( dict["create_tm"] );
        message.create_user_id = Convert.ToInt32( dict["create_user_id"] );
        message.create_user_name = Convert.ToString( dict["create_user_name"] );
        message.del_enable_flg = Convert.ToInt32( dict["del_enable_flg"] );
        // report_id is the only optional key in a message, and -1 marks a message that arrives
        // without one. Every other key must be present or the indexer throws, while a null value
        // converts to 0 or the empty string.
        message.report_id = dict.ContainsKey("report_id") ? Convert.ToInt64(dict["report_id"]) : -1;
    }
	
    public
    void Parse( Dictionary<string, Object> dict )
    {
        data = new SIM_AllianceBbsThread();

        data.thread_id = Convert.ToInt32( dict["thread_id"] );
        data.subject = Convert.ToString( dict["subject"] );
        data.page_current = Convert.ToInt32( dict["page_current"] );
        data.page_max = Convert.ToInt32( dict["page_max"] );
        data.del_enable_flg = Convert.ToInt32( dict["del_enable_flg"] );
        // A missing "messages" key throws; a value that is not a List<Object> makes messages null,
        // so Count throws; an empty list yields a zero-length array and no per-message calls.
        List<Object> messages = dict["messages"] as List<Object>;
        int count = messages.Count;

        data.messages = new SIM_AllianceBbsThread.Message[ count ];

        for( int i = 0; i < count; i++ )
        {
            // An element that is not a dictionary becomes null here, and the helper's first
            // indexer access then throws NullReferenceException.
            Dictionary<string, Object> message_dict = messages[ i ] as Dictionary<string, Object>;

            Parse( message_dict, out data.messages[ i ] );
        }
    }

}
