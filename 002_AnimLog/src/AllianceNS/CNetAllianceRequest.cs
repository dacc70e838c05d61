/*
 * Request object for one alliance's data. Init sets the ID, CreateRequest calls SimAlliance, and
 * Parse fills the response that ResponseData exposes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AllianceNS
{

public class CNetAllianceRequest : Shop.INetAccessRequest
{
	protected SimAllianceResponse	m_Response	= new SimAllianceResponse();
	public SimAllianceResponse ResponseData { get { return m_Response; } }
	public override CIResponse GetCIResponse()
	{
		return m_Response;
	}

	protected int	m_alliance_id = -1;

	public void Init(int alliance_id)
	{
		m_alliance_id = alliance_id;
	}

	public override ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt)
	{
		// A negative ID, including the default -1 before Init, calls SimAlliance without an ID.
		if (m_alliance_id < 0) {
			return SimAlliance.callDelegate(true, dlgt);
		}
		return SimAlliance.callDelegate(true, dlgt, m_alliance_id);
	}

	/// <summary>
	/// Returns the text of the "Alliance" TextAsset, instantiating a copy and then unloading unused
	/// assets.
	/// </summary>
	public override string LoadResponseFile()
	{
		TextAsset textAsset = UnityEngine.Object.Instantiate(ResourceManager.Load("Alliance", typeof(TextAsset))) as TextAsset;
		string text = textAsset.text;
		textAsset = null;
		Resources.UnloadUnusedAssets();
		return text;
	}

	public override void Parse(Dictionary<string, object> dict)
	{
		m_Response.Parse(dict);
	}
}

}
