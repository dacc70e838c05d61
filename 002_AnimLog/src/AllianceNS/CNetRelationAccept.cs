/*
 * The caller assigns the public fields alliance_id and relation_type, which are read only when
 * CreateRequest builds the call; Parse fills m_Response, which GetCIResponse returns.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AllianceNS
{
	/// <summary>
	/// Sets the relation type toward alliance_id (0 none, 1 friendship, 2 non-aggression,
	/// 3 hostility).
	/// </summary>
	public class CNetRelationAccept : Shop.INetAccessRequest
	{
		protected SimAllianceRelationAcceptResponse m_Response = new SimAllianceRelationAcceptResponse();
		/// <summary>
		/// Left unset, both fields stay 0, so alliance 0 is sent with relation type 0, which the
		/// summary lists as none.
		/// </summary>
		public int alliance_id;
		public int relation_type;

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceRelationAccept.callDelegate(true, dlgt, alliance_id, relation_type);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
