/*
 * Fetches the banishable members with no arguments of its own. Parse fills m_Response, and
 * GetMenuData reads its data field, so the list only holds a reply after a parse.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AllianceNS
{
	/// <summary>
	/// Lists the members that can be banished.
	/// </summary>
	public class CNetMemberBanishMenu : CNetMemberMenuRequest
	{
		protected SimAllianceMemberBanishMenuResponse m_Response = new SimAllianceMemberBanishMenuResponse();

		/// <summary>
		/// Returns the data as last parsed; the caller picks a member from it for the matching exec
		/// request.
		/// </summary>
		public override SIM_AllianceMemberMenu GetMenuData()
		{
			return m_Response.data;
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceMemberBanishMenu.callDelegate(true, dlgt);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
