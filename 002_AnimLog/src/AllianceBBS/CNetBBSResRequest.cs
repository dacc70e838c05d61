using System.Collections.Generic;
using UnityEngine;

namespace AllianceBBS
{
	/// <summary>
	/// Posts a reply to an alliance board thread; a report_id of 0 or less attaches no report.
	/// m_OnErrorHandler hears of a refused post.
	/// </summary>
	public class CNetBBSResRequest : Shop.INetAccessRequest
	{
		protected SimAllianceBbsResResponse m_Response = new SimAllianceBbsResResponse();
		protected int m_thread_id;
		protected string m_body;
		protected int m_report_id;

		/// <summary>
		/// Called when the server answers with an error, before the error dialog opens.
		/// </summary>
		public System.Action m_OnErrorHandler;

		public void Init(int thread_id, string body, int report_id)
		{
			m_thread_id = thread_id;
			m_body = body;
			m_report_id = report_id;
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
			return SimAllianceBbsRes.callDelegate(true, recv, m_thread_id, m_body, m_report_id);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
