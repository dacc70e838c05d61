/*
 * Init must set the comment before the request is created, because CreateRequest sends m_comment
 * as it stands; the reply is parsed into the response object that GetCIResponse returns.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AllianceNS
{
	/// <summary>
	/// Sets the comment of the player's own alliance.
	/// </summary>
	public class CNetCommentSetRequest : Shop.INetAccessRequest
	{
		protected SimAllianceCommentSetResponse m_Response = new SimAllianceCommentSetResponse();
		protected string m_comment;

		public void Init(string comment)
		{
			m_comment = comment;
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceCommentSet.callDelegate(true, dlgt, m_comment);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
