/*
 * Requests one page of a board thread and turns the reply into a thread object with its messages.
 * callDelegate posts thread_id and page as form fields to the WorldBbsThread endpoint, using the
 * base URL and the shared header. The one-argument Parse fills the thread fields, then walks the
 * "messages" list and calls its out-parameter overload once per element to build each Message.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 連合掲示板スレッド詳細
/// </summary>
public class SimAllianceWorldBbsThread
{
	/// <summary>
	/// Builds the request only: isTerminator and dlgt go unchanged into ServerWebRequest, along
	/// with the fixed SimAllianceWorldBbsThread response type.
	/// </summary>
	public static ServerWebRequest callDelegate(  Boolean isTerminator, ServerWebRequest.ResponseDelegate dlgt
	                                            , int thread_id, int page )
	{
		//----------------------------------------
		//	URLとヘッダーを作成
		//----------------------------------------
		String url  = ServerComWork.stBaseURL + "WorldBbsThread.do";
		
		UnityEngine.WWWForm form    = new UnityEngine.WWWForm();
		// Both values use the int overload of AddField, and neither is range-checked here.
		form.AddField( "thread_id", thread_id );
		form.AddField( "page", page );
		
		ServerWebRequest www = new ServerWebRequest( url,
	                                                  				form,
		                                             				ServerComWork.hsHeader,
		                                             				dlgt,
		                                             				ServerConst.RESPONSE_TYPE.SimAllianceWorldBbsThread,
		                                             				isTerminator );
		return( www );
	}
}

///=====================================================================================================================
/// 連合掲示板詳細返答データ型
///=====================================================================================================================
public class SIM_AllianceWorldBbsThread
{
	public int    thread_id;
	public string subject;
	public int    page_current;
	public int    page_max;
	public int    del_enable_flg;
	public Message[] messages;

	public class Message
	{
		/// <summary>
		/// Filled from the "msg_id" key, not from a key named msg_idt.
		/// </summary>
		public int    msg_idt;
		public int    seq;
		public string body;
		/// <summary>
		/// Read with Convert.ToInt64, so it can hold values beyond the int range, unlike the int
		/// fields around it.
		/// </summary>
		public long   create_tm;
		public int    create_user_id;
		public string create_user_name;
		public int    del_enable_flg;
	}
};

///=====================================================================================================================
/// 連合掲示板詳細 レスポンス
///=====================================================================================================================
public class SimAllianceWorldBbsThreadResponse : CIResponse
{
	public SIM_AllianceWorldBbsThread data;

	public SimAllianceWorldBbsThreadResponse ()
	{
		res_code = 0;
		error = string.Empty;
	}

	///---------------------------------------------------------------------------------------------
	/// 連合掲示板詳細返答
	///---------------------------------------------------------------------------------------------
	public void Parse(Dictionary<string, object> dict, out SIM_AllianceWorldBbsThread.Message message )
	{
		// An out parameter must be assigned, so every call creates a fresh Message. Each listed
		// key must exist or the indexer throws KeyNotFoundException. A null value becomes 0 or an
		// empty string through Convert.
		message = new SIM_AllianceWorldBbsThread.Message();

		message.msg_idt          = System.Convert.ToInt32(dict["msg_id"]);
		message.seq              = System.Convert.ToInt32(dict["seq"]);
		message.body             = System.Convert.ToString(dict["body"]);
		message.create_tm        = System.Convert.ToInt64(dict["create_tm"]);
		message.create_user_id   = System.Convert.ToInt32(dict["create_user_id"]);
		message.create_user_name = System.Convert.ToString(dict["create_user_name"]);
		message.del_enable_flg   = System.Convert.ToInt32(dict["del_enable_flg"]);
	}

	///---------------------------------------------------------------------------------------------
	/// 連合掲示板詳細返答
	///---------------------------------------------------------------------------------------------
	public void Parse(Dictionary<string, object> dict )
	{
		// Replaces any earlier data object, so parsing twice keeps only the latest reply.
		data = new SIM_AllianceWorldBbsThread();

		data.thread_id      = System.Convert.ToInt32(dict["thread_id"]);
		data.subject        = System.Convert.ToString(dict["subject"]);
		data.page_current   = System.Convert.ToInt32(dict["page_current"]);
		data.page_max       = System.Convert.ToInt32(dict["page_max"]);
		data.del_enable_flg = System.Convert.ToInt32(dict["del_enable_flg"]);

		// The "messages" entry must be a List<object>; with any other type the as cast yields null
		// and reading Count throws.
		List<object> list = dict["messages"] as List<object>;
		int          num  = list.Count;

		// The array length equals the list count, so an empty list gives a zero-length array
		// rather than null.
		data.messages = new SIM_AllianceWorldBbsThread.Message[ num ];
		for( int cnt = 0; cnt < num ; ++cnt ) 
		{
			Dictionary<string, object> dictMsg = list[cnt] as Dictionary<string, object>;
			// Passing the array slot as out lets the overload store each new Message straight into
			// data.messages at the same index.
			Parse( dictMsg, out data.messages[ cnt ] );
		}
	}
};
