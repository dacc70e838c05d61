using UnityEngine;

// オークションの出品一覧
public class SimAuctionMonsterSellList
{
	/// <summary>
	/// Asks for the lots up for bids (AuctionMonsterSellList.do). The reply lists them as the bidding
	/// list does (SimAuctionBiddingListResponse): bid_monsters, server_tm.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
	{
		string url = ServerComWork.stBaseURL + "AuctionMonsterSellList.do";
		WWWForm form = new WWWForm();
		return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAuctionMonsterSellList, isTerminator);
	}
}
