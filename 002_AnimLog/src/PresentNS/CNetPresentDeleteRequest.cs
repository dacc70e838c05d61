/*
 * Request object for deleting presents by id. Init stores the id array, and CreateRequest sends it
 * with the caller's response delegate. Parse fills the one response instance that both
 * GetCIResponse and ResponseData return. LoadResponseFile gives an empty string, so no bundled
 * response text is used.
 */
using System.Collections.Generic;

namespace PresentNS
{
	public class CNetPresentDeleteRequest : Shop.INetAccessRequest
	{
		// -------------------------------------------------------
		// Protected member variables

		protected int[] m_present_id;
		protected SimPresentDeleteResponse m_Response = new SimPresentDeleteResponse();

		// -------------------------------------------------------
		// Properties

		public SimPresentDeleteResponse ResponseData { get { return m_Response; } }

		public void Init( int[] id )
		{
			m_present_id = id;
		}

		// -------------------------------------------------------
		// INetAccessRequest methods

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt )
		{
			return SimPresentDelete.callDelegate( true, dlgt, m_present_id );
		}

		public override string LoadResponseFile()
		{
			return string.Empty;
		}

		public override void Parse( Dictionary<string, object> dict )
		{
			m_Response.Parse( dict );
		}
	}
}
