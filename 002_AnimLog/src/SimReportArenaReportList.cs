using UnityEngine;

public class SimReportArenaReportList
{
	/// <summary>
	/// Asks for one page of the player's arena reports of the given list type.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int type, int page)
	{
		string req_url = ServerComWork.stBaseURL + "ArenaReportList.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField("type", type);
		form.AddField("page", page);

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimArenaReportList, isTerminator);
	}
}
