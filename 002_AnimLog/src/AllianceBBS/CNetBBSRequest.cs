/*
 * Wraps the alliance board fetch as an INetAccessRequest. CreateRequest builds the web call
 * through SimAllianceBbs.callDelegate. Parse fills the one response object that both GetCIResponse
 * and ResponseData return. LoadResponseFile reads the body from the bundled "AllianceBbs" text
 * asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shop;

namespace AllianceBBS
{
	public class CNetBBSRequest : INetAccessRequest
	{
		protected SimAllianceBbsResponse m_Response = new SimAllianceBbsResponse();
		public SimAllianceBbsResponse ResponseData
		{
			get
			{
				return m_Response;
			}
		}
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}
		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceBbs.callDelegate(true, dlgt);
		}
		public override string LoadResponseFile()
		{
			TextAsset text = UnityEngine.Object.Instantiate(ResourceManager.Load("AllianceBbs", typeof(TextAsset))) as TextAsset;
			string retStr = text.text;
			text = null;
			// The local is cleared before unloading so that the instantiated copy holds no
			// reference once its text has been copied out.
			Resources.UnloadUnusedAssets();
			return retStr;
		}
		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
