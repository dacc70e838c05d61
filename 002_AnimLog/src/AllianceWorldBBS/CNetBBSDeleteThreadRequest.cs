/*
 * Init stores the thread id, and CreateRequest passes it as the only argument of the thread delete
 * call; Parse fills m_Response, which GetCIResponse returns.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AllianceWorldBBS
{
	/// <summary>
	/// Deletes a whole thread of the world board.
	/// </summary>
	public class CNetBBSDeleteThreadRequest : Shop.INetAccessRequest
	{
		protected SimAllianceWorldBbsDeleteThreadResponse m_Response = new SimAllianceWorldBbsDeleteThreadResponse();
		/// <summary>
		/// Stays 0 until Init runs; without Init, 0 is what gets sent.
		/// </summary>
		protected int m_thread_id;

		public void Init(int thread_id)
		{
			m_thread_id = thread_id;
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceWorldBbsDeleteThread.callDelegate(true, dlgt, m_thread_id);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
