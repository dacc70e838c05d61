using System.Collections.Generic;
using UnityEngine;

namespace AllianceNS
{
	/// <summary>
	/// Refuses the leave request with the given request id. The reply carries no payload.
	/// </summary>
	public class CNetLeaveReqDeny : Shop.INetAccessRequest
	{
		protected CIResponse m_Response = new CIResponse();
		protected int m_id;

		public void Init(int id)
		{
			m_id = id;
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return callDelegate(true, dlgt, m_id);
		}

		/// <summary>
		/// Refuses the leave request id.
		/// </summary>
		public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int id)
		{
			string url = ServerComWork.stBaseURL + "AllianceLeaveReqDeny.do";
			WWWForm form = new WWWForm();
			form.AddField("id", id);
			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceLeaveReqDeny, isTerminator);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			// The reply carries no payload; success is judged from res_code alone.
		}
	}
}
