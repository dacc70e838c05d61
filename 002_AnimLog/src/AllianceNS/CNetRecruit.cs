using System.Collections.Generic;
using UnityEngine;

namespace AllianceNS
{
	/// <summary>
	/// Sets the recruitment state (0 wait, 1 recruiting, 2 refusing, 3 invitation only); the reply
	/// gives the state the server kept.
	/// </summary>
	public class CNetRecruit : Shop.INetAccessRequest
	{
		protected SimAllianceRecruitResponse m_Response = new SimAllianceRecruitResponse();
		public SimAllianceRecruitResponse ResponseData { get { return m_Response; } }
		protected int m_flag;

		public void Init(int flag)
		{
			m_flag = flag;
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceRecruit.callDelegate(true, dlgt, m_flag);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
