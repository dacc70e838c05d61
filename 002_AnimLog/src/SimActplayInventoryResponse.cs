using System.Collections.Generic;

/// <summary>
/// Reply of ActplayInventory.do: the result code, the player's gold and the items of the
/// category asked for.
/// </summary>
public class SimActplayInventoryResponse : CIResponse
{
	public int				gold;		// 所持ゴールド
	public SIM_ItemList[]	items;		// アイテム

	public SimActplayInventoryResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}

	public void Parse(Dictionary<string, object> dict)
	{
		ServerUtility.CheckResultCode(dict, this);
		gold = ServerUtility.ToInt32(dict, "gold", 0);
		ServerUtility.Parse_SIM_ItemLists(dict, out items);
		if (items == null)
		{
			items = new SIM_ItemList[0];
		}
	}
};
