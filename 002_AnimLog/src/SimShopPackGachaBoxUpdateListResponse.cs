/*
 * Represents the box list update reply; its Parse reads nothing from the dictionary.
 */
using System.Collections.Generic;

public class SimShopPackGachaBoxUpdateListResponse : CIResponse
{
	public SimShopPackGachaBoxUpdateListResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}

	public void Parse(Dictionary<string, object> dict)
	{
	}
};
