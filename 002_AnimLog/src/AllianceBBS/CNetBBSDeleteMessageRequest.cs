/*
 * Wraps the alliance board's delete-message call as a network request: Init stores the message id,
 * CreateRequest sends it, and Parse fills the response that GetCIResponse returns.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AllianceBBS
{
	/// <summary>
	/// Deletes one message of the alliance board, named by its message id.
	/// </summary>
	public class CNetBBSDeleteMessageRequest : Shop.INetAccessRequest
	{
		protected SimAllianceBbsDeleteMessageResponse m_Response = new SimAllianceBbsDeleteMessageResponse();
		protected int m_msg_id;

		/// <summary>
		/// Must run before CreateRequest, since the stored id is sent as given.
		/// </summary>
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
			return SimAllianceBbsDeleteMessage.callDelegate(true, dlgt, m_msg_id);
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
