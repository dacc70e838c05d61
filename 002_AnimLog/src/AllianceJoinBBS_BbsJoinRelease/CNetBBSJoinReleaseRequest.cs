using System.Collections.Generic;
using UnityEngine;

namespace AllianceJoinBBS_BbsJoinRelease
{
	/// <summary>
	/// Ends the sharing of alliance_id's join board with join_alliance_id. The reply carries no payload.
	/// </summary>
	public class CNetBBSJoinReleaseRequest : Shop.INetAccessRequest
	{
		protected CIResponse m_Response = new CIResponse();
		protected int m_alliance_id;
		protected int m_join_alliance_id;

		public void Init(int alliance_id, int join_alliance_id)
		{
			m_alliance_id = alliance_id;
			m_join_alliance_id = join_alliance_id;
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return callDelegate(true, dlgt, m_alliance_id, m_join_alliance_id);
		}

		/// <summary>
		/// Releases join_alliance_id from alliance_id's join board.
		/// </summary>
		public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int alliance_id, int join_alliance_id)
		{
			string url = ServerComWork.stBaseURL + "BbsJoinRelease.do";
			WWWForm form = new WWWForm();
			form.AddField("alliance_id", alliance_id);
			form.AddField("join_alliance_id", join_alliance_id);
			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceJoinBbs_BbsJoinRelease, isTerminator);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			// The reply carries no payload; success is judged from res_code alone.
		}
	}
}
