/*
 * Requests the auctions being bid on and parses them. callDelegate posts an empty form to
 * AuctionBiddingList.do. The top-level Parse reads server_tm, then passes each bid_monsters
 * element to the BidMonster overload. That overload fills the monster through
 * ServerUtility.Parse_SIM_Monster when a monster object is present, then reads the auction
 * numbers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shop;

  
public class SimAuctionBiddingList
{
    public SimAuctionBiddingList()
    {
    }
  
    /*==========================================================================================
    	call 
    ==========================================================================================*/
  public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
  {
  string url = ServerComWork.stBaseURL + "AuctionBiddingList.do";
  WWWForm form = new WWWForm();

  ServerWebRequest handle = new ServerWebRequest(
    url,
    form,
    ServerComWork.hsHeader,
    dlgt,
    ServerConst.RESPONSE_TYPE.SimAuctionBiddingList,
    isTerminator);

  return handle;
  }

}

  
public class SIM_AuctionBiddingList
{
    /// <summary>
    /// Server time from the response, or 0 when the key is missing.
    /// </summary>
    public long server_tm;
    /// <summary>
    /// One entry per bid_monsters element, in response order.
    /// </summary>
    public SIM_AuctionBiddingList.BidMonster[] bid_monsters;
    public SIM_AuctionBiddingList()
    {
    }
    
    /*==========================================================================================
    	DEST 
    ==========================================================================================*/
	public class BidMonster
	{
		public SIM_Monster monster;		// モンスター情報
		public int auction_id;		// 競りID
		public int start_price;		// 開始価格
		public int bid_price;		// 現在価格
		public int bid_num;		// 入札数
		public long deadline_tm;		// 終了時間(msec)
    }
}

  
public class SimAuctionBiddingListResponse : CIResponse
{
    public SIM_AuctionBiddingList data;
    public SimAuctionBiddingListResponse()
    {
        res_code = 0;
        error = string.Empty;
    }

    /*==========================================================================================
    	Parse 
    ==========================================================================================*/
    public void Parse(Dictionary<string, object> dict, out SIM_AuctionBiddingList.BidMonster bid_monster)
    {
        bid_monster = new SIM_AuctionBiddingList.BidMonster();
        // The monster object is optional. Without it, bid_monster.monster keeps its default value.
        if (dict.ContainsKey("monster"))
		{
			Dictionary<string, object> monster = dict["monster"] as Dictionary<string, object>;
			ServerUtility.Parse_SIM_Monster(monster, out bid_monster.monster);
		}
        // The auction fields are required, and a missing key throws KeyNotFoundException.
        bid_monster.auction_id = Convert.ToInt32(dict["auction_id"]);
        bid_monster.start_price = Convert.ToInt32(dict["start_price"]);
        bid_monster.bid_price = Convert.ToInt32(dict["bid_price"]);
        bid_monster.bid_num = Convert.ToInt32(dict["bid_num"]);
        bid_monster.deadline_tm = Convert.ToInt64(dict["deadline_tm"]);
    }
    
    /*==========================================================================================
    	Parse 
    ==========================================================================================*/
    public void Parse(Dictionary<string, object> dict)
    {
        data = new SIM_AuctionBiddingList();
        // server_tm is the only optional top-level key, and it defaults to 0 when absent.
        data.server_tm = dict.ContainsKey("server_tm") ? Convert.ToInt64(dict["server_tm"]) : 0;
        // bid_monsters is required and must be a list. An empty list gives a zero-length array,
        // not null.
        List<object> _bid_monsters = dict["bid_monsters"] as List<object>;
	    int bid_monsters_num = _bid_monsters.Count;
	    data.bid_monsters = new SIM_AuctionBiddingList.BidMonster[bid_monsters_num ];
	    for (int i=0; i<bid_monsters_num; i++)
	    {
	        var obj= _bid_monsters[i] as Dictionary<string, object>;
	        // Each element fills the slot with the same index, and a new BidMonster is created for
	        // each one.
	        this.Parse(obj, out data.bid_monsters[i]);
		}
	}
}
