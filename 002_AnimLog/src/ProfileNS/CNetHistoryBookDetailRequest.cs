//----------------------------------------------------------------------
// ProfileNS.CNetHistoryBookDetailRequest クラス
//----------------------------------------------------------------------

using System.Collections.Generic;
using ProfileNS;

namespace ProfileNS
{
	/// <summary>
	/// Request for one history-book detail, chosen by the world and season ids that Init sets
	/// before CreateRequest sends them. Parse fills m_Response, which both ResponseData and
	/// GetCIResponse return, so the scene reads results from this same object.
	/// </summary>
	public class CNetHistoryBookDetailRequest : Profile.INetAccessRequest
	{
		/// <summary>
		/// Both ids stay 0 until Init is called.
		/// </summary>
		private int m_world_id;
		private int m_season_id;

		// -------------------------------------------------------
		// Protected member variables

		protected SimHistoryBookDetailResponse m_Response = new SimHistoryBookDetailResponse();
		
		
		// -------------------------------------------------------
		// Properties
		
		public SimHistoryBookDetailResponse ResponseData { get { return m_Response; } }

		public void Init(int world_id, int season_id)
		{
			m_world_id = world_id;
			m_season_id = season_id;
		}

		// -------------------------------------------------------
		// INetAccessRequest methods
		
		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}
		
		public override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt )
		{
			return SimHistoryBookDetail.callDelegate( true, dlgt, m_world_id, m_season_id);
		}
		
		public override void Parse( Dictionary<string, object> dict )
		{
			m_Response.Parse( dict );
		}
		
		public override string LoadResponseFile()
		{
			// Returns null instead of response text, unlike the present requests, which return an
			// empty string or bundled text.
			return null;
		}

	}
}
