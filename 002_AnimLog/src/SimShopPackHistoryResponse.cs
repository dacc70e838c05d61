using System;
using System.Collections.Generic;

public class SimShopPackHistoryResponse : CIResponse
{
	public SIM_ShopPackHistory data;

	public SimShopPackHistoryResponse()
	{
		this.data = new SIM_ShopPackHistory();
		this.data.monsters = new SIM_ShopPackHistory.HistoryMonster[0];
		this.res_code = 0;
		this.error = string.Empty;
	}

	/// <summary>
	/// Reads "monsters": each entry is the drawn monster's own fields plus pack_id, pack_name and
	/// timestamp. A missing list gives an empty history.
	/// </summary>
	public void Parse(Dictionary<string, object> dict)
	{
		if (ServerUtility.CheckResultCode(dict, this) != ServerConst.COMPLETE_CODE)
		{
			return;
		}

		List<System.Object> list = dict.ContainsKey("monsters") ? dict["monsters"] as List<System.Object> : null;
		int num = (list != null) ? list.Count : 0;
		data.monsters = new SIM_ShopPackHistory.HistoryMonster[num];
		for (int i = 0; i < num; i++)
		{
			Dictionary<string, object> temp = list[i] as Dictionary<string, object>;
			SIM_ShopPackHistory.HistoryMonster item = new SIM_ShopPackHistory.HistoryMonster();
			// The monster is either nested under "monster" or given by the entry itself.
			object mons = temp.ContainsKey("monster") ? temp["monster"] : temp;
			ServerUtility.Parse_SIM_Monster(mons, out item.monster);
			item.pack_id = Convert.ToInt32(temp["pack_id"]);
			item.pack_name = Convert.ToString(temp["pack_name"]);
			item.timestamp = Convert.ToInt64(temp["timestamp"]);
			data.monsters[i] = item;
		}
	}
};
