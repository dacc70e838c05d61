/*
 * Turns the decoded reply for one join board thread page into a SIM_AllianceJoinBbsThread held in
 * data. The one-argument Parse reads the thread's own fields, then passes each entry of the
 * messages list to the two-argument Parse, which fills one array slot.
 */
using System;
using System.Collections.Generic;

public class SimAllianceJoinBbsThreadResponse : CIResponse
{
    public SIM_AllianceJoinBbsThread data;

    public
    SimAllianceJoinBbsThreadResponse()
    {
        res_code = 0;
        error = string.Empty;
    }

    /// <summary>
    /// Builds one message. Each message also names the poster's alliance; all keys are required.
    /// </summary>
    public
    void Parse( Dictionary<string, Object> dict, out SIM_AllianceJoinBbsThread.Message message )
    {
        message = new SIM_AllianceJoinBbsThread.Message();

        // Convert.ToInt32 and ToInt64 accept boxed numbers or numeric strings from the decoded
        // reply. A missing key throws KeyNotFoundException, which ends the whole outer Parse.
        message.msg_id = Convert.ToInt32( dict["msg_id"] );
        message.seq = Convert.ToInt32( dict["seq"] );
        message.body = Convert.ToString( dict["body"] );
        message.create_tm = Convert.ToInt64( dict["create_tm"] );
        message.create_user_id = Convert.ToInt32( dict["create_user_id"] );
        message.create_user_name = Convert.ToString( dict["create_user_name"] );
        message.create_alliance_id = Convert.ToInt32( dict["create_alliance_id"] );
        message.create_alliance_name = Convert.ToString( dict["create_alliance_name"] );
        message.alliance_enable_flg = Convert.ToInt32( dict["alliance_enable_flg"] );
        message.del_enable_flg = Convert.ToInt32( dict["del_enable_flg"] );
    }

    public
    void Parse( Dictionary<string, Object> dict )
    {
        // A new object on each call, so a second Parse keeps no messages from the page before.
        data = new SIM_AllianceJoinBbsThread();

        data.thread_id = Convert.ToInt32( dict["thread_id"] );
        data.subject = Convert.ToString( dict["subject"] );
        data.page_current = Convert.ToInt32( dict["page_current"] );
        data.page_max = Convert.ToInt32( dict["page_max"] );
        data.del_enable_flg = Convert.ToInt32( dict["del_enable_flg"] );
        // messages must be present and a list, and each entry a dictionary. The array is sized
        // from it, so an empty list gives a zero-length messages array.
        List<Object> messages = dict["messages"] as List<Object>;
        int count = messages.Count;

        data.messages = new SIM_AllianceJoinBbsThread.Message[ count ];

        for( int i = 0; i < count; i++ )
        {
            Dictionary<string, Object> message_dict = messages[ i ] as Dictionary<string, Object>;

            Parse( message_dict, out data.messages[ i ] );
        }
    }

}
