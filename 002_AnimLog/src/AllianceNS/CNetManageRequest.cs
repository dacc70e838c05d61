/*
 * Init sets the alliance id that CreateRequest passes to SimAllianceManage.callDelegate. Parse
 * fills the response object, which callers read through ResponseData with its concrete type, while
 * GetCIResponse returns the same object as its base type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AllianceNS
{
	/// <summary>
	/// Loads the management page of one alliance: authority flags and the pending requests.
	/// </summary>
	public class CNetManageRequest : Shop.INetAccessRequest
	{
		protected SimAllianceManageResponse m_Response = new SimAllianceManageResponse();
		public SimAllianceManageResponse ResponseData { get { return m_Response; } }
		protected int m_alliance_id;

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
			return SimAllianceManage.callDelegate(true, dlgt, m_alliance_id);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
