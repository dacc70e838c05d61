/*
 * Builds GachaSelectionExec.do requests in two forms. One posts a pack id and a one-based slot
 * index. The other posts each held index as a repeated "hold_idx" field and sends no id.
 */
using UnityEngine;

public class SimShopPackGachaSelectionExec
{
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int id, int idx)
	{
		string req_url = ServerComWork.stBaseURL + "GachaSelectionExec.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField("id", id);
		form.AddField("idx", idx + 1);

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimShopPackGachaSelectionExec, isTerminator);
	}

	/// <summary>
	/// holdindex must not be null, since its Length is read, and its values are sent unchanged,
	/// with no one-based offset.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int[] holdindex)
	{
		string req_url = ServerComWork.stBaseURL + "GachaSelectionExec.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		for (int i = 0; i < holdindex.Length; i++)
		{
			form.AddField("hold_idx", holdindex[i]);
		}

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimShopPackGachaSelectionExec, isTerminator);
	}
}
