/*
 * Request object for receiving one present. Init sets the type and the id, and CreateRequest sends
 * them with the caller's delegate. Parse fills the single response instance that ResponseData and
 * GetCIResponse expose.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PresentNS
{
	public class CNetPresentGetRequest : Shop.INetAccessRequest
	{
		// -------------------------------------------------------
		// Protected member variables

		protected int m_present_id;
		protected int m_type;
		protected SimPresentGetResponse m_Response = new SimPresentGetResponse();

		// -------------------------------------------------------
		// Properties

		public SimPresentGetResponse ResponseData { get { return m_Response; } }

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
			return SimPresentGet.callDelegate( true, dlgt, m_type, m_present_id );
		}

		public override string LoadResponseFile()
		{
			// Copies the text of a bundled asset to use as the response. The reference is then
			// dropped before unused assets are unloaded, so the instantiated asset can be
			// released.
			TextAsset asset = UnityEngine.Object.Instantiate( ResourceManager.Load( "PresentGet", typeof( TextAsset ) ) ) as TextAsset;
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
