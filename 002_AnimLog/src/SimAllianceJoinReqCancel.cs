using UnityEngine;

public class SimAllianceJoinReqCancel
{
	public SimAllianceJoinReqCancel()
	{
	}

	/// <summary>
	/// Withdraws the player's pending join request; the form is empty and the session names the
	/// player.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
	{
		string stURL = ServerComWork.stBaseURL + "AllianceJoinReqCancel.do";

		WWWForm wwwForm = new WWWForm();

		ServerWebRequest sendData = new ServerWebRequest(stURL, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceJoinReqCancel, isTerminator);
		return sendData;
	}
}
