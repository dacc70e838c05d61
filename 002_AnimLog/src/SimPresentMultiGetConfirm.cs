using UnityEngine;

public class SimPresentMultiGetConfirm
{
	/// <summary>
	/// Asks what receiving all the presents with the given ids would give, before receiving them. Each id is sent as one present_id field; a null array sends none.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int type, int[] present_id)
	{
		string req_url = ServerComWork.stBaseURL + "PresentMultiGetConfirm.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField("type", type);
		if (present_id != null)
		{
			for (int i = 0; i < present_id.Length; i++)
			{
				form.AddField("present_id", present_id[i]);
			}
		}

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimPresentMultiGetConfirm, isTerminator);
	}
}
