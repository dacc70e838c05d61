/*
 * Parses a selection gacha reply into SIM_ShopPackGachaSelectionExec. It reads resource data,
 * optional prize entries through ParseArray, an optional telop list, and the required hold and
 * retry counters.
 */
using System;
using System.Collections.Generic;

public class SimShopPackGachaSelectionExecResponse : CIResponse
{
	public enum PRIZE_TYPE
	{
		PRIZE_TYPE_MONSTER = 100,	//	獲得したモンスター
		PRIZE_TYPE_ITEM = 200,		//	獲得したアイテム
	}

	public SIM_ShopPackGachaSelectionExec data;

	public SimShopPackGachaSelectionExecResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}

	/// <summary>
	/// Each entry needs prize_type, prize_id and is_hold; only monster prizes read a nested
	/// "monster" object.
	/// </summary>
	public static void ParseArray(Dictionary<string, object> dict, ref SIM_ShopPackGachaSelectionExec.Array array)
	{
		array.prize_type = Convert.ToInt32(dict["prize_type"]);
		array.prize_id = Convert.ToInt32(dict["prize_id"]);

		if (array.prize_type == (int)PRIZE_TYPE.PRIZE_TYPE_MONSTER)
		{
			//	獲得したモンスター
			Dictionary<string, object> m = dict["monster"] as Dictionary<string, object>;
			ServerUtility.Parse_SIM_Monster(m, out array.monster);
		}

		array.is_hold = Convert.ToInt32(dict["is_hold"]);
	}

	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_ShopPackGachaSelectionExec();

		//	リソース
		Dictionary<string, object> resource = dict["resource"] as Dictionary<string, object>;
		ServerUtility.Parse_SIM_ResourceData(resource, out data.resource);

		// Unlike the plain exec reply, this has no top-level fallback: without "array", data.array
		// is not assigned.
		if (dict.ContainsKey("array"))
		{
			List<System.Object> array_list = dict["array"] as List<System.Object>;
			data.array = new SIM_ShopPackGachaSelectionExec.Array[array_list.Count];
			for (int i = 0; i < array_list.Count; i++)
			{
				Dictionary<string, object> dict1 = array_list[i] as Dictionary<string, object>;
				data.array[i] = new SIM_ShopPackGachaSelectionExec.Array();
				ParseArray(dict1, ref data.array[i]);
			}
		}

		if (dict.ContainsKey("telop"))
		{
			List<System.Object> telop_list = dict["telop"] as List<System.Object>;
			data.telop = new string[telop_list.Count];
			for (int i = 0; i < telop_list.Count; i++)
			{
				// An element that is not a string becomes null through the as cast.
				string item = telop_list[i] as string;
				data.telop[i] = item;
			}
		}

		// These counters are required and read last, so a missing one throws after data has
		// already been partly filled.
		data.hold_num = Convert.ToInt32(dict["hold_num"]);
		data.hold_cp = Convert.ToInt32(dict["hold_cp"]);
		data.remain_retry_num = Convert.ToInt32(dict["remain_retry_num"]);
		data.retry_cp = Convert.ToInt32(dict["retry_cp"]);
	}
};
