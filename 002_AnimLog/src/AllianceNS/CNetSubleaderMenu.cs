/*
 * Fetches the members who can be made sub-leader, with no arguments of its own. Parse fills
 * m_Response, and GetMenuData reads its data field, so the list only holds a reply after a parse.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AllianceNS
{
	/// <summary>
	/// Lists the members that can be made sub-leader.
	/// </summary>
	public class CNetSubleaderMenu : CNetMemberMenuRequest
	{
		protected SimAllianceSubleaderMenuResponse m_Response = new SimAllianceSubleaderMenuResponse();

		/// <summary>
		/// Returns the data as last parsed; a member picked from it is what CNetSubleaderSet.Init
		/// receives.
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
			return SimAllianceSubleaderMenu.callDelegate(true, dlgt);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
