//----------------------------------------------------------------------
// ProfileNS.CNetUserProfileCommentSetRequest クラス
//----------------------------------------------------------------------
using System.Collections.Generic;

namespace ProfileNS
{
	/// <summary>
	/// Sets the comment of the player's own profile; the reply carries only the result code.
	/// </summary>
	public class CNetUserProfileCommentSetRequest : Profile.INetAccessRequest
	{
		private string m_comment = string.Empty;

		protected CIResponse m_Response = new CIResponse();

		public void Init(string comment)
		{
			// A null comment is stored as an empty string, so CreateRequest never passes null on
			// to the send call.
			m_comment = (comment != null) ? comment : string.Empty;
		}

		public override CIResponse GetCIResponse()
		{
			return m_Response;
		}

		public override ServerWebRequest CreateRequest( ServerWebRequest.ResponseDelegate dlgt )
		{
			return SimUserProfileCommentSet.callDelegate( true, dlgt, m_comment );
		}

		public override void Parse( Dictionary<string, object> dict )
		{
			// Each reply gets a fresh response, so GetCIResponse reports only the latest reply's
			// result code and error, never an earlier one's.
			m_Response = new CIResponse();
			// CheckResultCode writes the reply's result code into m_Response; nothing else in the
			// reply is read.
			ServerUtility.CheckResultCode( dict, m_Response );
		}
	}
}
