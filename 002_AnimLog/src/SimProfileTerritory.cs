/*
 * Builds the ProfileTerritory.do request for one player's territories, sending only user_id and
 * tagging the reply as the SimProfileTerritory response type.
 */
using UnityEngine;

public class SimProfileTerritory
{
	/// <summary>
	/// Asks for the territories of a player's profile.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int user_id)
	{
		// Like the other request builders, the endpoint hangs off ServerComWork.stBaseURL.
		string req_url = ServerComWork.stBaseURL + "ProfileTerritory.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField("user_id", user_id);

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimProfileTerritory, isTerminator);
	}
}
