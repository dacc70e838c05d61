using System.Collections.Generic;
using UnityEngine;

namespace AllianceNS
{
	/// <summary>
	/// Loads the member list of the alliance being shown (AllianceContextScript.s_SIMAlliance).
	/// </summary>
	public class CNetMemberRequest : Shop.INetAccessRequest
	{
		protected SimAllianceMemberResponse m_Response = new SimAllianceMemberResponse();

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			// Same alliance as the member prefetch asks for.
			return SimAllianceMember.callDelegate(true, dlgt, AllianceContextScript.s_SIMAlliance.alliance_id);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
