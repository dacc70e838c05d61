using System.Collections.Generic;

/// <summary>
/// Reply of ActplayItemCombineMenu.do: the result code, the base item after the materials went
/// into it, the gold paid and the gold held after.
/// </summary>
public class SimActplayItemCombineMenuResponse : CIResponse
{
	public SIM_ItemList	base_item;	// 強化後のアイテム
	public int			cost;		// 費用
	public int			gold;		// 所持ゴールド

	public SimActplayItemCombineMenuResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}

	public void Parse(Dictionary<string, object> dict)
	{
		ServerUtility.CheckResultCode(dict, this);
		ServerUtility.Parse_SIM_ItemListBase(dict, out base_item);
		cost = ServerUtility.ToInt32(dict, "cost", 0);
		gold = ServerUtility.ToInt32(dict, "gold", 0);
	}
};
