/*
 * Init stores a thread id and a message id, and CreateRequest sends them in that order in the
 * report call; Parse fills m_Response, which GetCIResponse returns.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AllianceWorldBBS
{
	/// <summary>
	/// Reports one world board message to the operators as improper.
	/// </summary>
	public class CNetBBSReportRequest : Shop.INetAccessRequest
	{
		protected SimAllianceWorldBbsReportResponse m_Response = new SimAllianceWorldBbsReportResponse();
		/// <summary>
		/// Both ids stay 0 until Init runs, so Init belongs before each send.
		/// </summary>
		protected int m_thread_id;
		protected int m_message_id;

		public void Init(int thread_id, int message_id)
		{
			m_thread_id = thread_id;
			m_message_id = message_id;
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceWorldBbsReport.callDelegate(true, dlgt, m_thread_id, m_message_id);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
