using System.Collections.Generic;
using UnityEngine;

namespace AllianceBBSJoinManage
{
	/// <summary>
	/// One page of the alliances sharing this alliance's join board thread; Init sets the alliance and
	/// the 1-based page.
	/// </summary>
	public class CNetBBSJoinManageRequest : Shop.INetAccessRequest
	{
		protected SimAllianceJoinBbs_BbsJoinManageResponse m_Response = new SimAllianceJoinBbs_BbsJoinManageResponse();
		public SimAllianceJoinBbs_BbsJoinManageResponse ResponseData { get { return m_Response; } }
		protected int m_alliance_id;
		protected int m_page;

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
			return callDelegate(true, dlgt, m_alliance_id, m_page);
		}

		/// <summary>
		/// Fetches one page of the alliances joined to alliance_id's board.
		/// </summary>
		public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int alliance_id, int page)
		{
			string url = ServerComWork.stBaseURL + "BbsJoinManage.do";
			WWWForm form = new WWWForm();
			form.AddField("alliance_id", alliance_id);
			form.AddField("page", page);
			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceJoinBbs_BbsJoinManage, isTerminator);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
