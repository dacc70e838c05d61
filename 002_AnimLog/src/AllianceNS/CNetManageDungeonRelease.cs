using System.Collections.Generic;
using UnityEngine;

namespace AllianceNS
{
	/// <summary>
	/// Gives up the tower with the given dungeon id. The reply carries no payload.
	/// </summary>
	public class CNetManageDungeonRelease : Shop.INetAccessRequest
	{
		protected SimAllianceManageDungeonReleaseResponse m_Response = new SimAllianceManageDungeonReleaseResponse();
		protected int m_dungeon_id;

		public void Init(int dungeon_id)
		{
			m_dungeon_id = dungeon_id;
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceManageDungeonRelease.callDelegate(true, dlgt, m_dungeon_id);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
