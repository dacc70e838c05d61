/*
 * Request object for one page of the present list. Init stores the page and the sort and filter
 * keys, which CreateRequest passes on in that order. Parse fills the response that GetCIResponse
 * and ResponseData both return. LoadResponseFile supplies a bundled response text instead of a
 * server reply.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PresentNS
{
	public class CNetPresentListRequest : Shop.INetAccessRequest
	{
		// -------------------------------------------------------
		// Protected member variables

		protected int m_sort_key;
		protected int m_sort_type;
		protected int m_filter_key;
		protected int m_filter_rarity;
		protected SimPresentListResponse m_Response = new SimPresentListResponse();
		/// <summary>
		/// The page starts at -1 and the sort and filter fields at 0, so Init should run before
		/// CreateRequest.
		/// </summary>
		protected int m_page = -1;

		// -------------------------------------------------------
		// Properties

		public SimPresentListResponse ResponseData { get { return m_Response; } }

		// -------------------------------------------------------
		// INetAccessRequest methods

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public void Init( int page, int sort_key, int sort_type, int filter_key, int filter_rarity )
		{
			m_page = page;
			m_sort_key = sort_key;
			m_sort_type = sort_type;
			m_filter_key = filter_key;
			m_filter_rarity = filter_rarity;
		}

		public override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt )
		{
			return SimPresentList.callDelegate( true, dlgt, m_page, m_sort_key, m_sort_type, m_filter_key, m_filter_rarity );
		}

		public override string LoadResponseFile()
		{
			// The text is copied from an instantiated asset, and that asset is released through
			// UnloadUnusedAssets once nothing refers to it.
			TextAsset asset = UnityEngine.Object.Instantiate( ResourceManager.Load( "PresentList", typeof( TextAsset ) ) ) as TextAsset;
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
