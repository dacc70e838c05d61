/*
 * Sends a bid for one auction at a given price. It also provides a response type that carries only
 * the base result code and error.
 */
using System.Collections.Generic;
using UnityEngine;
using Shop;

  
public class SimAuctionBid
{
    public SimAuctionBid()
    {
    }
  
    /*==========================================================================================
    	call 
    ==========================================================================================*/
  public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int auction_id, int bid_price)
  {
  string url = ServerComWork.stBaseURL + "AuctionBid.do";
  WWWForm form = new WWWForm();
  // auction_id and bid_price are posted as given, and this builder performs no checks on either
  // value.
  form.AddField("auction_id", auction_id);
  form.AddField("bid_price", bid_price);

  ServerWebRequest handle = new ServerWebRequest(
    url,
    form,
    ServerComWork.hsHeader,
    dlgt,
    ServerConst.RESPONSE_TYPE.SimAuctionBid,
    isTerminator);

  return handle;
  }

}

  
public class SimAuctionBidResponse : CIResponse
{
    public SimAuctionBidResponse()
    {
        res_code = 0;
        error = string.Empty;
    }

    /*==========================================================================================
    	Parse 
    ==========================================================================================*/
    public bool Parse(Dictionary<string, object> dict)
    {
		// Returns true for any input, including null, without reading the dictionary.
		return true;
	}
}
