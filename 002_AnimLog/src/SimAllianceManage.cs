using UnityEngine;

public class SimAllianceManage
{
	public SimAllianceManage()
	{
	}

	/// <summary>
	/// Loads the management page of alliance_id: the viewer's authority and the pending requests.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int alliance_id)
	{
		string stURL = ServerComWork.stBaseURL + "AllianceManage.do";

		WWWForm wwwForm = new WWWForm();
		wwwForm.AddField("alliance_id", alliance_id);

		ServerWebRequest sendData = new ServerWebRequest(stURL, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceManage, isTerminator);
		return sendData;
	}
}
