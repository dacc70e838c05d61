/*
 * Sends a release for one subordinate alliance: Init stores the id, CreateRequest hands it with
 * the reply delegate to SimAllianceManageSlaveRelease, and Parse passes the reply to m_Response.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AllianceNS
{
	/// <summary>
	/// Releases the subordinate alliance with the given id. The reply carries no payload.
	/// </summary>
	public class CNetManageSlaveRelease : Shop.INetAccessRequest
	{
		protected SimAllianceManageSlaveReleaseResponse m_Response = new SimAllianceManageSlaveReleaseResponse();
		protected int m_alliance_id;

		/// <summary>
		/// Call before the request is sent, or the id stays 0.
		/// </summary>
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
			return SimAllianceManageSlaveRelease.callDelegate(true, dlgt, m_alliance_id);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
