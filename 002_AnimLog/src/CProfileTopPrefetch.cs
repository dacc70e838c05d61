using System.Collections.Generic;
using ProfileNS;

/// <summary>
/// Prefetch of the profile for the ProfileTop scene: the user handed over in AppGlobal, or the
/// player when none is. The hand-over is only read here; the scene clears it when it starts.
/// </summary>
public static class CProfileTopPrefetch
{
	public static CNetUserProfileRequest s_Result = null;

	public static void Reset()
	{
		s_Result = null;
	}

	public static ServerWebRequest Call(ServerWebRequest.ResponseDelegate RecvWebResponseRoot)
	{
		int		user_id		= -1;
		string	user_name	= string.Empty;
		AppGlobal.RecvUserIDForProfile(ref user_id);
		AppGlobal.RecvUserNameForProfile(ref user_name);
		if (user_name == null)
		{
			user_name = string.Empty;
		}
		if (user_id == -1 && user_name.Length <= 0)
		{
			user_id = ServerComWork.userID;
		}

		s_Result = new CNetUserProfileRequest();
		s_Result.Init(user_id, user_name);
		return s_Result.CreateRequest(RecvWebResponseRoot);
	}

	public static CIResponse Parse(Dictionary<string, object> dict)
	{
		if (s_Result == null)
		{
			s_Result = new CNetUserProfileRequest();
		}
		s_Result.Parse(dict);
		return s_Result.GetCIResponse();
	}

	/// <summary>
	/// -1 marks a fatal error, 1 a recoverable one.
	/// </summary>
	public static void Error(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		if (s_Result == null)
		{
			s_Result = new CNetUserProfileRequest();
		}
		s_Result.res_code	= isFatal ? -1 : 1;
		s_Result.error		= ServerConst.GetUnknownErrorMessage();
	}
}
