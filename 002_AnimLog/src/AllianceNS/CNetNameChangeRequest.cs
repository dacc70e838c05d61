/*
 * Init stores the new name, and CreateRequest passes it unchanged to the rename call; Parse fills
 * m_Response, which GetCIResponse returns.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AllianceNS
{
	/// <summary>
	/// Renames the player's own alliance.
	/// </summary>
	public class CNetNameChangeRequest : Shop.INetAccessRequest
	{
		protected SimAllianceNameChangeResponse m_Response = new SimAllianceNameChangeResponse();
		protected string m_name;

		public void Init(string name)
		{
			m_name = name;
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			// Init must run first, or m_name is still null when the call is built.
			return SimAllianceNameChange.callDelegate(true, dlgt, m_name);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
