using System.Collections.Generic;

/// <summary>
/// Reply of ActplayItemSell.do; the result code is read here.
/// </summary>
public class SimActplayItemSellResponse : CIResponse
{
	public SimActplayItemSellResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}

	public void Parse(Dictionary<string, object> dict)
	{
		ServerUtility.CheckResultCode(dict, this);
	}
};
