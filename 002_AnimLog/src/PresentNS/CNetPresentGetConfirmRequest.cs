/*
 * Request object for confirming the receipt of one present. Init sets the type and the id before
 * CreateRequest sends them with the caller's delegate. Parse fills the same response instance that
 * ResponseData and GetCIResponse return.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PresentNS
{
	public class CNetPresentGetConfirmRequest : Shop.INetAccessRequest
	{
		// -------------------------------------------------------
		// Protected member variables

		protected int m_present_id;
		protected int m_type;
		protected SimPresentGetConfirmResponse m_Response = new SimPresentGetConfirmResponse();

		// -------------------------------------------------------
		// Properties

		public SimPresentGetConfirmResponse ResponseData { get { return m_Response; } }

		public void Init( int type, int id )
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
			return SimPresentGetConfirm.callDelegate( true, dlgt, m_type, m_present_id );
		}

		public override string LoadResponseFile()
		{
			// Reads a bundled text asset as the response body and copies its text. It then drops
			// the reference and asks Unity to unload unused assets, so the instantiated copy can
			// be freed.
			TextAsset asset = UnityEngine.Object.Instantiate( ResourceManager.Load( "PresentGetConfirm_full", typeof( TextAsset ) ) ) as TextAsset;
			string text = asset.text;
			asset = null;
			Resources.UnloadUnusedAssets();
			return text;
		}

		public override void Parse( Dictionary<string, object> dict )
		{
			m_Response.Parse( dict );
		}
	}
}
