/*
 * Init stores the alliance id, CreateRequest hands it to SimAllianceBBSJoinReqAccept.callDelegate,
 * and Parse fills the same response object that GetCIResponse returns, so the result is read from
 * that one object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AllianceNS
{
	/// <summary>
	/// Accepts the board join request of alliance_id.
	/// </summary>
	public class CNetBBSJoinReqAccept : Shop.INetAccessRequest
	{
		protected SimAllianceBBSJoinReqAcceptResponse m_Response = new SimAllianceBBSJoinReqAcceptResponse();
		protected int m_alliance_id;

		public void Init(int alliance_id)
		{
			m_alliance_id = alliance_id;
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceBBSJoinReqAccept.callDelegate(true, dlgt, m_alliance_id);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
