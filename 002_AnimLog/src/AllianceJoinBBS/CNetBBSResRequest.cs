using System.Collections.Generic;
using UnityEngine;

namespace AllianceJoinBBS
{
	/// <summary>
	/// Posts a reply to a join board thread; m_OnErrorHandler hears of a refused post.
	/// The reply carries no payload, so the base response is enough.
	/// </summary>
	public class CNetBBSResRequest : Shop.INetAccessRequest
	{
		protected CIResponse m_Response = new CIResponse();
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
			return callDelegate(true, recv, m_thread_id, m_body);
		}

		/// <summary>
		/// Posts a reply to thread_id on the join board.
		/// </summary>
		public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int thread_id, string body)
		{
			string url = ServerComWork.stBaseURL + "JoinBbsRes.do";
			WWWForm form = new WWWForm();
			form.AddField("thread_id", thread_id);
			form.AddField("body", body);
			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceJoinBbsRes, isTerminator);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			// The reply carries no payload; success is judged from res_code alone.
		}
	}
}
