using System.Collections.Generic;

/// <summary>
/// Reply of ActplayItemSell.do: the result code, how many items were sold, the gold they brought
/// and the gold held after.
/// </summary>
public class SimActplayItemSellResponse : CIResponse
{
	public int	sold_num;	// 売却数
	public int	get_gold;	// 入手ゴールド
	public int	gold;		// 所持ゴールド

	public SimActplayItemSellResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}

	public void Parse(Dictionary<string, object> dict)
	{
		ServerUtility.CheckResultCode(dict, this);
		sold_num = ServerUtility.ToInt32(dict, "sold_num", 0);
		get_gold = ServerUtility.ToInt32(dict, "get_gold", 0);
		gold = ServerUtility.ToInt32(dict, "gold", 0);
	}
};
