/*
 * Sends the sub-leader appointment for the user id stored by the base class's Init; Parse fills
 * m_Response, which GetCIResponse returns.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AllianceNS
{
	/// <summary>
	/// Makes the chosen member the sub-leader.
	/// </summary>
	public class CNetSubleaderSet : CNetMemberExeRequest
	{
		protected SimAllianceSubleaderSetResponse m_Response = new SimAllianceSubleaderSetResponse();

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			// Without Init, the base default of -1 is sent.
			return SimAllianceSubleaderSet.callDelegate(true, dlgt, m_user_id);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
