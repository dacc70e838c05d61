/*
 * Sends the banish call for the user id stored by the base class's Init; Parse fills m_Response,
 * which GetCIResponse returns.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AllianceNS
{
	/// <summary>
	/// Banishes the member chosen in the banish menu.
	/// </summary>
	public class CNetMemberBanishExec : CNetMemberExeRequest
	{
		protected SimAllianceMemberBanishExecResponse m_Response = new SimAllianceMemberBanishExecResponse();

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			// Without Init, m_user_id keeps the base default of -1, and -1 is sent.
			return SimAllianceMemberBanishExec.callDelegate(true, dlgt, m_user_id);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
