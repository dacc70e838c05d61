/*
 * Sends the sub-leader dismissal with no arguments of its own, so the same instance can be sent
 * again as is; Parse fills m_Response, which GetCIResponse returns.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AllianceNS
{
	/// <summary>
	/// Dismisses the sub-leader of the player's alliance.
	/// </summary>
	public class CNetSubleaderClear : Shop.INetAccessRequest
	{
		protected SimAllianceSubleaderClearResponse m_Response = new SimAllianceSubleaderClearResponse();

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceSubleaderClear.callDelegate(true, dlgt);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
