/*
 * Requests the alliance board's thread list from AllianceBbs.do and turns the reply into a
 * SIM_AllianceBbs holding an is_leader value and one Thread per entry. The one-argument Parse
 * reads the top level and sizes the array from the "threads" list. It then hands each element to
 * the two-argument Parse, which fills a fresh Thread through its out parameter.
 */
using System;
using System.Collections.Generic;

public class SimAllianceBbs
{
    public
    SimAllianceBbs() {}

    public static
    ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt )
    {
        string _url = ServerComWork.stBaseURL + "AllianceBbs.do";

        // No fields are added, so the endpoint URL and the shared header are all that identify
        // this request.
        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
                
        ServerWebRequest web = new ServerWebRequest( _url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceBbs, isTerminator );
        return web;
    }

}

public class SIM_AllianceBbs
{
    public class Thread
    {
        public int thread_id;
        public string subject;
        public int response_count;
        public long update_tm;
        public string update_user_name;
        public long create_tm;
        public string create_user_name;
        public int del_enable_flg;
    }

    public SIM_AllianceBbs.Thread[] threads;
    public int is_leader;
}

public class SimAllianceBbsResponse : CIResponse
{
    public SIM_AllianceBbs data;

    public
    SimAllianceBbsResponse()
    {
        res_code = 0;
        error = string.Empty;
    }

    public
    void Parse( Dictionary<string, Object> dict, out SIM_AllianceBbs.Thread threads )
    {
        threads = new SIM_AllianceBbs.Thread();
        // Every key is read by indexer, so any missing key throws KeyNotFoundException; a null
        // value becomes 0 or the empty string through Convert.
        threads.thread_id = Convert.ToInt32( dict["thread_id"] );
        threads.subject = Convert.ToString( dict["subject"] );
        threads.response_count = Convert.ToInt32( dict["response_count"] );
        threads.update_tm = Convert.ToInt64( dict["update_tm"] );
        threads.update_user_name = Convert.ToString( dict["update_user_name"] );
        threads.create_tm = Convert.ToInt64( dict["create_tm"] );
        threads.create_user_name = Convert.ToString( dict["create_user_name"] );
        threads.del_enable_flg = Convert.ToInt32( dict["del_enable_flg"] );
    }
	
    public
    void Parse( Dictionary<string, Object> dict )
    {
        data = new SIM_AllianceBbs();

        data.is_leader = Convert.ToInt32( dict["is_leader"] );
        // A missing "threads" key throws; a value that is not a List<Object> leaves threads null,
        // so Count throws; an empty list gives a zero-length array.
        List<Object> threads = dict["threads"] as List<Object>;
        int count = threads.Count;

        data.threads = new SIM_AllianceBbs.Thread[ count ];

        for( int i = 0; i < count; i++ )
        {
            Dictionary<string, Object> thread_dict = threads[ i ] as Dictionary<string, Object>;

            // Passing the array slot as the out argument lets the helper write each new Thread
            // straight into data.threads[i].
            Parse( thread_dict, out data.threads[ i ] );
        }
    }

}
