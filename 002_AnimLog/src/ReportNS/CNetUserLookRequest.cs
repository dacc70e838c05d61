using System.Collections.Generic;
using UnityEngine;

namespace ReportNS
{
	/// <summary>
	/// Marks one of the player's reports as read. Init gives the report and the list type and
	/// page it was opened from; the reply carries only the result code.
	/// </summary>
	public class CNetUserLookRequest : Shop.INetAccessRequest
	{
		protected int	m_report_id;	// レポートID
		protected int	m_type;			// 一覧の種類
		protected int	m_page;			// ページ

		protected CIResponse m_Response = new CIResponse();

		public void Init(int report_id, int type, int page)
		{
			m_report_id = report_id;
			m_type = type;
			m_page = page;
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimReportUserReportLook.callDelegate(true, dlgt, m_report_id, m_type, m_page);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response = new CIResponse();
			ServerUtility.CheckResultCode(dict, m_Response);
		}
	}
}
