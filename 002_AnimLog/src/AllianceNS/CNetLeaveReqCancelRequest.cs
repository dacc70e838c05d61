using System.Collections.Generic;
using UnityEngine;

namespace AllianceNS
{
	/// <summary>
	/// Withdraws the player's pending leave request. The reply carries no payload.
	/// </summary>
	public class CNetLeaveReqCancelRequest : Shop.INetAccessRequest
	{
		protected CIResponse m_Response = new CIResponse();

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return callDelegate(true, dlgt);
		}

		/// <summary>
		/// Cancels the pending leave request; the session names the player.
		/// </summary>
		public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
		{
			string url = ServerComWork.stBaseURL + "AllianceLeaveReqCancel.do";
			WWWForm form = new WWWForm();
			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceLeaveReqCancel, isTerminator);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			// The reply carries no payload; success is judged from res_code alone.
		}
	}
}
