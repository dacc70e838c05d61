/*
 * Wraps the alliance board's translation call as a network request. Init stores the thread, the
 * message and both language codes, and CreateRequest sends them through SimAllianceBbsTranslate.
 * Parse then fills the single response object that both GetCIResponse and ResponseData return, so
 * a caller reads the translated text from that same instance once the access has ended.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AllianceBBS
{
	/// <summary>
	/// Translates one message of the alliance board from lang_from to lang_to; the text is in
	/// ResponseData.data.body.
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
			return SimAllianceBbsTranslate.callDelegate(true, dlgt, m_thread_id, m_message_id, m_lang_from, m_lang_to);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
