using UnityEngine;

public class SimUserProfile
{
	/// <summary>
	/// Asks for a player's profile: by user id when it is known (above 0), otherwise by user name.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int user_id, string user_name)
	{
		string req_url = ServerComWork.stBaseURL + "UserProfile.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		if (user_id > 0)
		{
			form.AddField("user_id", user_id);
		}
		else
		{
			form.AddField("user_name", (user_name != null) ? user_name : string.Empty);
		}

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimUserProfile, isTerminator);
	}
}
