using UnityEngine;

public class SimPresentDelete
{
	/// <summary>
	/// Deletes the presents with the given ids. Each id is sent as one present_id field; a null
	/// array sends none.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int[] present_id)
	{
		string req_url = ServerComWork.stBaseURL + "PresentDelete.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		if (present_id != null)
		{
			for (int i = 0; i < present_id.Length; i++)
			{
				form.AddField("present_id", present_id[i]);
			}
		}

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimPresentDelete, isTerminator);
	}
}
