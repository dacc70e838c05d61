using System.Collections.Generic;

/// <summary>
/// Reply of AuctionSell.do; only the result code matters.
/// </summary>
public class SimAuctionSellResponse : CIResponse
{
	public SimAuctionSellResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}

	public void Parse(Dictionary<string, object> dict)
	{
		ServerUtility.CheckResultCode(dict, this);
	}
};
