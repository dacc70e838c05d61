/*
 * Wraps the join board's delete-message call as a network request. Init stores the message id,
 * CreateRequest sends it through SimAllianceJoinBbsDeleteMessage, and Parse fills the response
 * that GetCIResponse returns.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AllianceJoinBBS
{
	/// <summary>
	/// Deletes one message of the join board, named by its msg_id.
	/// </summary>
	public class CNetBBSDeleteMessageRequest : Shop.INetAccessRequest
	{
		protected SimAllianceJoinBbsDeleteMessageResponse m_Response = new SimAllianceJoinBbsDeleteMessageResponse();
		protected int m_msg_id;

		public void Init(int msg_id)
		{
			m_msg_id = msg_id;
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			// m_msg_id is read when the request is built, so Init has to run before the access
			// starts.
			return SimAllianceJoinBbsDeleteMessage.callDelegate(true, dlgt, m_msg_id);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
