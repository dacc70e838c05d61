/*
 * Unlike the other requests here, the alliance id is a public field that is set directly before
 * sending rather than through Init. CreateRequest reads it at send time, and Parse fills the
 * response that both ResponseData and GetCIResponse return.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AllianceNS
{
	/// <summary>
	/// Lists the alliances related to alliance_id, one list per relation kind.
	/// </summary>
	public class CNetManageRelation : Shop.INetAccessRequest
	{
		protected SimAllianceManageRelationResponse m_Response = new SimAllianceManageRelationResponse();
		public SimAllianceManageRelationResponse ResponseData { get { return m_Response; } }
		public int alliance_id;

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceManageRelation.callDelegate(true, dlgt, alliance_id);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
