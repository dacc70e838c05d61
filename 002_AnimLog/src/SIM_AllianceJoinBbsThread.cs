/// <summary>
/// One page of a join board thread. Unlike the alliance board, each message names the poster's
/// alliance, and the message id is msg_id.
/// </summary>
public class SIM_AllianceJoinBbsThread
{
    public class Message
    {
        public int msg_id;
        public int seq;
        public string body;
        public long create_tm;
        public int create_user_id;
        public string create_user_name;
        public int create_alliance_id;
        public string create_alliance_name;
        /// <summary>
        /// 1 when the poster's alliance name may be shown.
        /// </summary>
        public int alliance_enable_flg;
        public int del_enable_flg;
    }

    public int thread_id;
    public string subject;
    public int page_current;
    public int page_max;
    public int del_enable_flg;
    public SIM_AllianceJoinBbsThread.Message[] messages;
}
