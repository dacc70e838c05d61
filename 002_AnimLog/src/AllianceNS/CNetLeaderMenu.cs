using System.Collections.Generic;
using UnityEngine;

namespace AllianceNS
{
	/// <summary>
	/// Lists the members the leadership can be handed to; the reply has the member menu shape.
	/// </summary>
	public class CNetLeaderMenu : CNetMemberMenuRequest
	{
		protected CIResponse m_Response = new CIResponse();
		protected SIM_AllianceMemberMenu m_MenuData;

		public override SIM_AllianceMemberMenu GetMenuData()
		{
			return m_MenuData;
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return callDelegate(true, dlgt);
		}

		/// <summary>
		/// Requests the leader handover menu; the session names the alliance.
		/// </summary>
		public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
		{
			string url = ServerComWork.stBaseURL + "AllianceLeaderMenu.do";
			WWWForm form = new WWWForm();
			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceLeaderMenu, isTerminator);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			AllianceUtility.Parse_SIM_AllianceMenu(dict, out m_MenuData);
		}
	}
}
