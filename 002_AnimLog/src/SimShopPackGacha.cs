/*
 * Builds the Gacha.do request with an empty form, pairing the caller's delegate with the
 * SimShopPackGacha response type.
 */
using UnityEngine;

public class SimShopPackGacha
{
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
	{
		string req_url = ServerComWork.stBaseURL + "Gacha.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimShopPackGacha, isTerminator);
	}
}
