using System.Collections.Generic;
using UnityEngine;

namespace AllianceNS
{
	/// <summary>
	/// Asks to leave the player's alliance; state is the alliance state the request is made in.
	/// The reply carries no payload.
	/// </summary>
	public class CNetLeaveReqRequest : Shop.INetAccessRequest
	{
		protected CIResponse m_Response = new CIResponse();
		protected int m_state;

		public void Init(int state)
		{
			m_state = state;
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return callDelegate(true, dlgt, m_state);
		}

		/// <summary>
		/// Sends a leave request made while the alliance is in state.
		/// </summary>
		public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int state)
		{
			string url = ServerComWork.stBaseURL + "AllianceLeaveReq.do";
			WWWForm form = new WWWForm();
			form.AddField("state", state);
			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceLeaveReq, isTerminator);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			// The reply carries no payload; success is judged from res_code alone.
		}
	}
}
