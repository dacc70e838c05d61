using UnityEngine;

public class SimAuctionSell
{
	/// <summary>
	/// Puts the owned monster with the given unique id up for auction at the given price.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int u_id, int price)
	{
		string req_url = ServerComWork.stBaseURL + "AuctionSell.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField("u_id", u_id);
		form.AddField("price", price);

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAuctionSell, isTerminator);
	}
}
