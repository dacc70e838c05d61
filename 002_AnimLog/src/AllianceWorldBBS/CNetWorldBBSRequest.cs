/*
 * Links the alliance world board call to the network-access base: CreateRequest starts the server
 * call, LoadResponseFile reads bundled text, and Parse fills the response object that both getters
 * return.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using System.Collections.Generic;
using ServerCommonDLL;

namespace AllianceWorldBBS
{
	public class CNetWorldBBSRequest : Shop.INetAccessRequest
	{
		/// <summary>
		/// Never reassigned, so ResponseData and GetCIResponse return the object that Parse fills.
		/// </summary>
		protected SimAllianceWorldBbsResponse m_Response = new SimAllianceWorldBbsResponse();

		public CNetWorldBBSRequest()
		{
		}

		public SimAllianceWorldBbsResponse ResponseData
		{
			get { return m_Response; }
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceWorldBbs.callDelegate(true, dlgt);
		}

		public override string LoadResponseFile()
		{
			TextAsset textAsset = UnityEngine.Object.Instantiate(ResourceManager.Load("AllianceWorldBbs", typeof(TextAsset))) as TextAsset;
			string json = textAsset.text;
			// Dropping the local reference first lets UnloadUnusedAssets free the instantiated
			// copy after its text has been read.
			textAsset = null;
			Resources.UnloadUnusedAssets();

			return json;
		}

		public override void Parse(Dictionary<string, object> dict)
		{
			m_Response.Parse(dict);
		}
	}
}
