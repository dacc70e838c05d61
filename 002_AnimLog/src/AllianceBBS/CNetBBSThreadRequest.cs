using System.Collections.Generic;
using UnityEngine;

namespace AllianceBBS
{
	/// <summary>
	/// One page of a alliance board thread; Init sets the thread and the 1-based page.
	/// </summary>
	public class CNetBBSThreadRequest : Shop.INetAccessRequest
	{
		protected SimAllianceBbsThreadResponse m_Response = new SimAllianceBbsThreadResponse();
		public SimAllianceBbsThreadResponse ResponseData { get { return m_Response; } }
		protected int m_thread_id;
		protected int m_page;

		public void Init(int thread_id, int page)
		{
			m_thread_id = thread_id;
			m_page = page;
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceBbsThread.callDelegate(true, dlgt, m_thread_id, m_page);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
