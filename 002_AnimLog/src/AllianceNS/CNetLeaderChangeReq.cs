using System.Collections.Generic;
using UnityEngine;

namespace AllianceNS
{
	/// <summary>
	/// Asks to hand the leadership to the chosen member. The reply carries no payload.
	/// </summary>
	public class CNetLeaderChangeReq : CNetMemberExeRequest
	{
		protected CIResponse m_Response = new CIResponse();

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return callDelegate(true, dlgt, m_user_id);
		}

		/// <summary>
		/// Requests the handover of the leadership to user_id.
		/// </summary>
		public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int user_id)
		{
			string url = ServerComWork.stBaseURL + "AllianceLeaderChangeReq.do";
			WWWForm form = new WWWForm();
			form.AddField("user_id", user_id);
			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceLeaderChangeReq, isTerminator);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			// The reply carries no payload; success is judged from res_code alone.
		}
	}
}
