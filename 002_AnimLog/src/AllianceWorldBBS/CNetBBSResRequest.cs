using System.Collections.Generic;
using UnityEngine;

namespace AllianceWorldBBS
{
	/// <summary>
	/// Posts a reply to a world board thread; m_OnErrorHandler hears of a refused post.
	/// </summary>
	public class CNetBBSResRequest : Shop.INetAccessRequest
	{
		protected SimAllianceWorldBbsResResponse m_Response = new SimAllianceWorldBbsResResponse();
		protected int m_thread_id;
		protected string m_body;

		/// <summary>
		/// Called when the server answers with an error, before the error dialog opens.
		/// </summary>
		public System.Action m_OnErrorHandler;

		public void Init(int thread_id, string body)
		{
			m_thread_id = thread_id;
			m_body = body;
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			// The reply is checked on its way back so that the screen hears of a refused post before
			// the error dialog covers it.
			ServerWebRequest.ResponseDelegate recv = null;
			if (dlgt != null) {
				recv = (ServerWebRequest req) => {
					CIResponse resp = dlgt(req);
					if (resp != null && resp.res_code != ServerConst.COMPLETE_CODE && m_OnErrorHandler != null) {
						m_OnErrorHandler();
					}
					return resp;
				};
			}
			return SimAllianceWorldBbsRes.callDelegate(true, recv, m_thread_id, m_body);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
