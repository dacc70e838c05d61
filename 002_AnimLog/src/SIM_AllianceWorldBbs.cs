using UnityEngine;

/// <summary>
/// Thread list along with the caller's leader flag.
/// </summary>
public class SIM_AllianceWorldBbs
{
	public class Thread
	{
		public int thread_id;			//スレッド ID
		public string subject;			//件名
		public int response_count;		//応答文数
		/// <summary>
		/// Both timestamps are 64-bit values taken from the server without conversion.
		/// </summary>
		public long update_tm;			//最終更新日時
		public string update_user_name;	//最終更新者名
		public long create_tm;			//書き込み日時
		public string create_user_name;	//書き込み者名
		public int del_enable_flg;		//0:削除不可 1:削除可能
	}
	
	public Thread[] threads;

	public int	is_leader;
}
