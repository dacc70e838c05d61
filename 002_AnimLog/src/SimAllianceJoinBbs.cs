/*
 * Loads the thread list of the join board from JoinBbs.do and parses it into a SIM_AllianceJoinBbs
 * holding an is_leader value and an array of Thread entries. Unlike the alliance board's threads,
 * these also carry an alliance name and an alliance_enable_flg. The outer Parse sizes the array
 * from the "threads" list and calls the per-thread Parse. That Parse builds each Thread and writes
 * it into its slot through the out parameter.
 */
using System;
using System.Collections.Generic;

public class SimAllianceJoinBbs
{
    public
    SimAllianceJoinBbs() {}

    public static
    ServerWebRequest callDelegate( bool isTerminator, ServerWebRequest.ResponseDelegate dlgt )
    {
        string _url = ServerComWork.stBaseURL + "JoinBbs.do";

        // The form stays empty; only the endpoint URL and the shared header describe the request.
        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
                
        ServerWebRequest web = new ServerWebRequest( _url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceJoinBbs, isTerminator );
        return web;
    }

}

public class SIM_AllianceJoinBbs
{
    public class Thread
    {
        public int thread_id;
        public string subject;
        public int response_count;
        public long update_tm;
        public string update_user_name;
        public string alliance_name;
        public long create_tm;
        public string create_user_name;
        public int del_enable_flg;
        public int alliance_enable_flg;
    }

    public SIM_AllianceJoinBbs.Thread[] threads;
    public int is_leader;
}

public class SimAllianceJoinBbsResponse : CIResponse
{
    public SIM_AllianceJoinBbs data;

    public
    SimAllianceJoinBbsResponse()
    {
        res_code = 0;
        error = string.Empty;
    }
    public
    void Parse( Dictionary<string, Object> dict, out SIM_AllianceJoinBbs.Thread threads )
    {
        threads = new SIM_AllianceJoinBbs.Thread();
        // All ten keys are mandatory: the indexer throws KeyNotFoundException on any missing one,
        // while a null value converts to 0 or the empty string.
        threads.thread_id = Convert.ToInt32( dict["thread_id"] );
        threads.subject = Convert.ToString( dict["subject"] );
        threads.response_count = Convert.ToInt32( dict["response_count"] );
        threads.update_tm = Convert.ToInt64( dict["update_tm"] );
        threads.update_user_name = Convert.ToString( dict["update_user_name"] );
        // alliance_name is filled from the key "update_alliance_name", not "alliance_name", so a
        // rename on either side must keep the two in step.
        threads.alliance_name = Convert.ToString( dict["update_alliance_name"] );
        threads.create_tm = Convert.ToInt64( dict["create_tm"] );
        threads.create_user_name = Convert.ToString( dict["create_user_name"] );
        threads.del_enable_flg = Convert.ToInt32( dict["del_enable_flg"] );
        threads.alliance_enable_flg = Convert.ToInt32( dict["alliance_enable_flg"] );
    }
	
    public
    void Parse( Dictionary<string, Object> dict )
    {
        data = new SIM_AllianceJoinBbs();

        data.is_leader = Convert.ToInt32( dict["is_leader"] );
        List<Object> threads = dict["threads"] as List<Object>;
        // A missing "threads" key throws; a non-list value leaves threads null, so Count throws;
        // an empty list gives a zero-length array and no per-thread calls.
        int count = threads.Count;

        data.threads = new SIM_AllianceJoinBbs.Thread[ count ];

        for( int i = 0; i < count; i++ )
        {
            Dictionary<string, Object> thread_dict = threads[ i ] as Dictionary<string, Object>;

            Parse( thread_dict, out data.threads[ i ] );
        }
    }

}
