using System.Collections.Generic;
using UnityEngine;

namespace AllianceJoinBBS
{
	/// <summary>
	/// Translates one message of the join board from lang_from to lang_to; the reply has the
	/// same shape as the alliance board translation, so its response class reads it.
	/// </summary>
	public class CNetBBSTranslateRequest : Shop.INetAccessRequest
	{
		protected SimAllianceBbsTranslateResponse m_Response = new SimAllianceBbsTranslateResponse();
		public SimAllianceBbsTranslateResponse ResponseData { get { return m_Response; } }
		protected int m_thread_id;
		protected int m_message_id;
		protected int m_lang_from;
		protected int m_lang_to;

		public void Init(int thread_id, int message_id, int lang_from, int lang_to)
		{
			m_thread_id = thread_id;
			m_message_id = message_id;
			m_lang_from = lang_from;
			m_lang_to = lang_to;
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return callDelegate(true, dlgt, m_thread_id, m_message_id, m_lang_from, m_lang_to);
		}

		/// <summary>
		/// Asks for the translation of one join board message; the language codes are sent as given.
		/// </summary>
		public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int thread_id, int message_id, int lang_from, int lang_to)
		{
			string url = ServerComWork.stBaseURL + "JoinBbsTranslate.do";
			WWWForm form = new WWWForm();
			form.AddField("thread_id", thread_id);
			form.AddField("message_id", message_id);
			form.AddField("lang_from", lang_from);
			form.AddField("lang_to", lang_to);
			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceJoinBbsTranslate, isTerminator);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
