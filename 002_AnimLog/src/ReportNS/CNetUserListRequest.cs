using System.Collections.Generic;
using UnityEngine;

namespace ReportNS
{
	/// <summary>
	/// One page of reports. In USER mode it asks for the player's own reports, in ALLIANCE mode
	/// for the alliance's; Init gives the list type, the page and the search filters. The
	/// subclasses ask for other lists with type and page only.
	/// </summary>
	public class CNetUserListRequest : Shop.INetAccessRequest
	{
		/// <summary>
		/// Whose reports are listed.
		/// </summary>
		public enum MODE
		{
			USER,		// 自分のレポート
			ALLIANCE,	// 同盟のレポート
		}

		protected int		m_type;					// 一覧の種類
		protected int		m_page;					// ページ
		protected int		m_filter_name_type;		// 名前検索の種類 (0:なし)
		protected string	m_filter_name = string.Empty;	// 検索する名前
		protected int		m_filter_coord_type;	// 座標検索の種類 (0:なし)
		protected int		m_filter_coord_x;		// 検索するX座標
		protected int		m_filter_coord_y;		// 検索するY座標

		protected SimReportListResponse m_Response = new SimReportListResponse();
		public SimReportListResponse ResponseData { get { return m_Response; } }

		public MODE Mode { get; set; }

		public void Init(int type, int page, int filter_name_type, string filter_name, int filter_coord_type, int filter_coord_x, int filter_coord_y)
		{
			m_type = type;
			m_page = page;
			m_filter_name_type = filter_name_type;
			m_filter_name = (filter_name != null) ? filter_name : string.Empty;
			m_filter_coord_type = filter_coord_type;
			m_filter_coord_x = filter_coord_x;
			m_filter_coord_y = filter_coord_y;
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			if (Mode == MODE.ALLIANCE)
			{
				return SimReportAllianceReportList.callDelegate(true, dlgt, m_type, m_page,
					m_filter_name_type, m_filter_name, m_filter_coord_type, m_filter_coord_x, m_filter_coord_y);
			}
			return SimReportUserReportList.callDelegate(true, dlgt, m_type, m_page,
				m_filter_name_type, m_filter_name, m_filter_coord_type, m_filter_coord_x, m_filter_coord_y);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
