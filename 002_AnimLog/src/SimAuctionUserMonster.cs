using System;
using System.Collections.Generic;
using UnityEngine;

// オークションに出品できる自分のモンスター
public class SimAuctionUserMonster
{
	/// <summary>
	/// Asks for the player's monsters with their auction state (AuctionUserMonster.do).
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
	{
		string url = ServerComWork.stBaseURL + "AuctionUserMonster.do";
		WWWForm form = new WWWForm();
		return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAuctionUserMonster, isTerminator);
	}
}

/// <summary>
/// The reply of AuctionUserMonster.do: "monsters", each a monster with the lot it is in
/// (auction_id, -1 when not listed) and that lot's bids (bid_num).
/// </summary>
public class SimAuctionUserMonsterResponse : CIResponse
{
	public SIM_Monster[]			monsters = new SIM_Monster[0];
	public SIM_AuctionInfoMerge[]	auctions = new SIM_AuctionInfoMerge[0];

	public void Parse(Dictionary<string, object> dict)
	{
		List<object> list = dict["monsters"] as List<object>;
		monsters = new SIM_Monster[list.Count];
		auctions = new SIM_AuctionInfoMerge[list.Count];
		for (int i = 0; i < list.Count; i++)
		{
			Dictionary<string, object> item = list[i] as Dictionary<string, object>;
			ServerUtility.Parse_SIM_Monster(item["monster"], out monsters[i]);
			auctions[i] = new SIM_AuctionInfoMerge();
			auctions[i].auction_id = Convert.ToInt64(item["auction_id"]);
			auctions[i].bid_num = Convert.ToInt32(item["bid_num"]);
		}
	}
}
