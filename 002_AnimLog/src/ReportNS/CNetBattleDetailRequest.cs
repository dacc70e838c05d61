using System.Collections.Generic;
using UnityEngine;

namespace ReportNS
{
	/// <summary>
	/// Fetches one battle of a report: its script, result text and both sides. Init(report_id)
	/// asks for the report alone; Init(report_id, list_type, type) also says which list it was
	/// opened from, so the reply can name the previous and next battles of that list.
	/// </summary>
	public class CNetBattleDetailRequest : Shop.INetAccessRequest
	{
		protected int	m_report_id;			// レポートID
		protected int	m_list_type = -1;		// 一覧の種類 (-1:指定なし)
		protected int	m_type = -1;			// レポートの種類 (-1:指定なし)

		protected SimReportBattleDetailResponse m_Response = new SimReportBattleDetailResponse();
		public SimReportBattleDetailResponse ResponseData { get { return m_Response; } }

		public void Init(int report_id)
		{
			Init(report_id, -1, -1);
		}

		public void Init(int report_id, int list_type, int type)
		{
			m_report_id = report_id;
			m_list_type = list_type;
			m_type = type;
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimReportBattleDetail.callDelegate(true, dlgt, m_report_id, m_list_type, m_type);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
