//----------------------------------------------------------------------
// ProfileNS.CNetUserProfileRequest クラス
//----------------------------------------------------------------------
using System.Collections.Generic;

namespace ProfileNS
{
	/// <summary>
	/// Request for a player's profile, by user id or (when the id is not known) by user name.
	/// </summary>
	public class CNetUserProfileRequest : Profile.INetAccessRequest
	{
		private int m_user_id;
		private string m_user_name = string.Empty;

		protected SimUserProfileResponse m_Response = new SimUserProfileResponse();

		public SimUserProfileResponse ResponseData { get { return m_Response; } }

		public void Init(int user_id, string user_name)
		{
			m_user_id = user_id;
			m_user_name = (user_name != null) ? user_name : string.Empty;
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt )
		{
			return SimUserProfile.callDelegate( true, dlgt, m_user_id, m_user_name );
		}

		public override void Parse( Dictionary<string, object> dict )
		{
			m_Response.Parse( dict );
		}
	}
}
