/*
 * Wraps the actplay item-sell call: CreateRequest passes -1 as the id argument. Parse results fill
 * a single response object created with the instance and returned by ResponseData and
 * GetCIResponse. LoadResponseFile reads JSON from a bundled text asset and then asks Unity to
 * unload unused assets.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using StatusNS;

namespace StatusNS
{
	public class CNetActplaySellRequest : Status.INetAccessRequest
	{
		public CNetActplaySellRequest(){}

		public SimActplayItemSellResponse ResponseData{	get{	return m_Response;	}}

		public override CIResponse GetCIResponse(){ return m_Response; }

		public override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt )
		{
			return SimActplayItemSell.callDelegate( true, dlgt, -1 );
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
			Resources.UnloadUnusedAssets();

			return strJson;
		}

		protected SimActplayItemSellResponse	m_Response	= new SimActplayItemSellResponse();
	}
}
