using UnityEngine;

public class SimPresentGet
{
	/// <summary>
	/// Receives the present with the given id; type is the present's type from the list.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int type, int present_id)
	{
		string req_url = ServerComWork.stBaseURL + "PresentGet.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField("type", type);
		form.AddField("present_id", present_id);

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimPresentGet, isTerminator);
	}
}
