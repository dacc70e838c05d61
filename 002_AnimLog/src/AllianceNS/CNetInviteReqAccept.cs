/*
 * Stores the request id in Init and sends it through SimAllianceInviteReqAccept.callDelegate when
 * CreateRequest is called; the reply is parsed into the response object that GetCIResponse
 * returns.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AllianceNS
{
	/// <summary>
	/// Accepts the invitation with the given request id.
	/// </summary>
	public class CNetInviteReqAccept : Shop.INetAccessRequest
	{
		protected SimAllianceInviteReqAcceptResponse m_Response = new SimAllianceInviteReqAcceptResponse();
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
			return SimAllianceInviteReqAccept.callDelegate(true, dlgt, m_id);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
