/*
 * Builds the GachaExec.do request, posting id, idx and call_type as integer fields. idx is sent
 * one-based, so slot index 0 goes out as 1.
 */
using UnityEngine;

public class SimShopPackGachaExec
{
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int id, int idx, int call_type)
	{
		string req_url = ServerComWork.stBaseURL + "GachaExec.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField("id", id);
		form.AddField("idx", idx + 1);
		form.AddField("call_type", call_type);

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimShopPackGachaExec, isTerminator);
	}
}
