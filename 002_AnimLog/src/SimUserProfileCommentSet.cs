using UnityEngine;

public class SimUserProfileCommentSet
{
	/// <summary>
	/// Sets the comment of the player's own profile; the player comes from the session header.
	/// ServerConst has no request kind of its own for this, so it is tagged as a profile request.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, string comment)
	{
		string req_url = ServerComWork.stBaseURL + "UserProfileCommentSet.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField("comment", (comment != null) ? comment : string.Empty);

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimUserProfile, isTerminator);
	}
}
