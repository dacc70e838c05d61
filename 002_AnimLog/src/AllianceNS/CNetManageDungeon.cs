using System.Collections.Generic;
using UnityEngine;

namespace AllianceNS
{
	/// <summary>
	/// Loads one page of the towers an alliance holds; a negative id asks for the viewer's own.
	/// </summary>
	public class CNetManageDungeon : Shop.INetAccessRequest
	{
		protected SimAllianceManageDungeonResponse m_Response = new SimAllianceManageDungeonResponse();
		public SimAllianceManageDungeonResponse ResponseData { get { return m_Response; } }
		protected int m_alliance_id = -1;
		protected int m_page = 1;

		public void Init(int alliance_id, int page)
		{
			m_alliance_id = alliance_id;
			m_page = page;
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceManageDungeon.callDelegate(true, dlgt, m_alliance_id, m_page);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
