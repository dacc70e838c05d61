/*
 * Wraps the actplay inventory call for the shared request flow. CreateRequest starts the call with
 * the category id from SetRequestId, or 0 if that was never called. Parsed data fills one response
 * object, which is exposed through ResponseData and GetCIResponse. LoadResponseFile returns
 * bundled JSON for dummy responses.
 */
using UnityEngine;
using System.Collections.Generic;
using StatusNS;

namespace StatusNS
{
	public class CNetActplayInventoryRequest : Status.INetAccessRequest
	{
		public CNetActplayInventoryRequest(){}
		public void SetRequestId( int id ){ m_category_id = id; }
		
		public SimActplayInventoryResponse ResponseData{	get{	return m_Response;	}}

		public override CIResponse GetCIResponse(){ return m_Response; }

		public override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt )
		{
			return SimActplayInventory.callDelegate( true, dlgt, m_category_id );
		}

		// ダミーレスポンス用
		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
		public override string LoadResponseFile()
		{
			TextAsset textAsset = UnityEngine.Object.Instantiate(ResourceManager.Load("ActplayInventory", typeof (TextAsset))) as TextAsset;
			string strJson = textAsset.text;
			textAsset = null;
			// The text is already copied out, so dropping the reference lets the unload pass
			// release the instantiated asset.
			Resources.UnloadUnusedAssets();

			return strJson;
		}

		private int m_category_id = 0;

		protected SimActplayInventoryResponse	m_Response	= new SimActplayInventoryResponse();
	}
}
