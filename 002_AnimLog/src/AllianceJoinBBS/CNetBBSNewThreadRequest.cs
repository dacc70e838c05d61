using System.Collections.Generic;
using UnityEngine;

namespace AllianceJoinBBS
{
	/// <summary>
	/// Opens a thread on the join board; m_OnErrorHandler hears of a refused post.
	/// </summary>
	public class CNetBBSNewThreadRequest : Shop.INetAccessRequest
	{
		protected SimAllianceJoinBbsNewThreadResponse m_Response = new SimAllianceJoinBbsNewThreadResponse();
		protected string m_subject;
		protected string m_body;

		/// <summary>
		/// Called when the server answers with an error, before the error dialog opens.
		/// </summary>
		public System.Action m_OnErrorHandler;

		public void Init(string subject, string body)
		{
			m_subject = subject;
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
			return SimAllianceJoinBbsNewThread.callDelegate(true, recv, m_subject, m_body);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
