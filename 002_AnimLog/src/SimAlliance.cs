using UnityEngine;

public class SimAlliance
{
	public SimAlliance()
	{
	}

	/// <summary>
	/// Loads the player's own alliance; the session header names the player.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
	{
		string stURL = ServerComWork.stBaseURL + "Alliance.do";

		WWWForm wwwForm = new WWWForm();

		ServerWebRequest sendData = new ServerWebRequest(stURL, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAlliance, isTerminator);
		return sendData;
	}

	/// <summary>
	/// Loads the alliance with the given id, which may be another player's.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int alliance_id)
	{
		string stURL = ServerComWork.stBaseURL + "Alliance.do";

		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("alliance_id", alliance_id);

		ServerWebRequest sendData = new ServerWebRequest(stURL, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAlliance, isTerminator);
		return sendData;
	}
}
