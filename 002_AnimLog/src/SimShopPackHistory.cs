using UnityEngine;

public class SimShopPackHistory
{
	/// <summary>
	/// Asks for the purchase history; the form is empty.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
	{
		string req_url = ServerComWork.stBaseURL + "PackHistory.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimShopPackHistory, isTerminator);
	}
}
