/*
 * Connects the alliance join board call to the network-access base: CreateRequest starts it,
 * LoadResponseFile reads bundled text, and Parse fills the response object that both getters
 * return.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using System.Collections.Generic;
using ServerCommonDLL;

namespace AllianceJoinBBS
{
	public class CNetJoinBBSRequest : Shop.INetAccessRequest
	{
		/// <summary>
		/// Parse fills this same instance in place and never reassigns it.
		/// </summary>
		protected SimAllianceJoinBbsResponse m_Response = new SimAllianceJoinBbsResponse();

		public CNetJoinBBSRequest()
		{
		}

		public SimAllianceJoinBbsResponse ResponseData
		{
			get { return m_Response; }
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
		{
			return SimAllianceJoinBbs.callDelegate(true, dlgt);
		}

		public override string LoadResponseFile()
		{
			TextAsset textAsset = UnityEngine.Object.Instantiate(ResourceManager.Load("AllianceJoinBbs", typeof(TextAsset))) as TextAsset;
			string json = textAsset.text;
			// Clearing the reference before UnloadUnusedAssets leaves the instantiated copy
			// unreferenced, so it can be unloaded once its text is read.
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
