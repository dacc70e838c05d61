/*
 * Fetches the alliances that share one join board thread. Init stores the thread id, and
 * CreateRequest passes it to the static callDelegate, which builds the form and the
 * ServerWebRequest. Parse fills the response that ResponseData exposes. Because callDelegate is
 * public and static, other code can also send this call without building a request object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AllianceBBSSharingList
{
	/// <summary>
	/// Lists the alliances that share one join board thread, with the time each joined.
	/// </summary>
	public class CNetAllianceBBSSharingListRequest : Shop.INetAccessRequest
	{
		protected SimAllianceJoinBbs_BbsJoinListResponse m_Response = new SimAllianceJoinBbs_BbsJoinListResponse();
		public SimAllianceJoinBbs_BbsJoinListResponse ResponseData { get { return m_Response; } }
		protected int m_thread_id;

		public void Init(int thread_id)
		{
			m_thread_id = thread_id;
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return callDelegate(true, dlgt, m_thread_id);
		}

		/// <summary>
		/// Fetches the alliances sharing thread_id.
		/// </summary>
		public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int thread_id)
		{
			// The endpoint name is appended to the shared base URL, and thread_id is the only form
			// field sent.
			string url = ServerComWork.stBaseURL + "BbsJoinList.do";
			WWWForm form = new WWWForm();
			form.AddField("thread_id", thread_id);
			// The caller's delegate and isTerminator flag are passed straight through;
			// CreateRequest above passes true.
			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceJoinBbs_BbsJoinList, isTerminator);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
