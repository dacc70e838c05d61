using UnityEngine;

public class SimPresentMultiGet
{
	/// <summary>
	/// Receives all the presents with the given ids at once. Each id is sent as one present_id field; a null array sends none.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int type, int[] present_id)
	{
		string req_url = ServerComWork.stBaseURL + "PresentMultiGet.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField("type", type);
		if (present_id != null)
		{
			for (int i = 0; i < present_id.Length; i++)
			{
				form.AddField("present_id", present_id[i]);
			}
		}

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimPresentMultiGet, isTerminator);
	}
}
