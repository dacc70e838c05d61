/*
 * Request object for confirming the receipt of several presents at once. Init stores the type and
 * an array of ids, and CreateRequest sends both. Parse fills the response returned by
 * GetCIResponse and ResponseData. LoadResponseFile returns an empty string.
 */
using System.Collections.Generic;

namespace PresentNS
{
	public class CNetPresentMultiGetConfirmRequest : Shop.INetAccessRequest
	{
		// -------------------------------------------------------
		// Protected member variables

		protected int[] m_present_id;
		protected int m_type;
		protected SimPresentMultiGetConfirmResponse m_Response = new SimPresentMultiGetConfirmResponse();

		// -------------------------------------------------------
		// Properties

		public SimPresentMultiGetConfirmResponse ResponseData { get { return m_Response; } }

		public void Init( int type, int[] id )
		{
			m_type = type;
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
			// The id array is passed as Init stored it.
			return SimPresentMultiGetConfirm.callDelegate( true, dlgt, m_type, m_present_id );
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
