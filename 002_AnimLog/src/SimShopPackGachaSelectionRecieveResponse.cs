using System;
using System.Collections.Generic;

/// <summary>
/// Reply of GachaSelectionReceive.do: the same shape as a selection draw (resources after the
/// claim, the claimed prizes and the telop lines), so it is read into a
/// SIM_ShopPackGachaSelectionExec with the same rules.
/// </summary>
public class SimShopPackGachaSelectionRecieveResponse : CIResponse
{
	public SIM_ShopPackGachaSelectionExec data;

	public SimShopPackGachaSelectionRecieveResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}

	/// <summary>
	/// "resource" is required; "array" and "telop" are optional and stay null when absent, as do
	/// the hold and retry counts (0).
	/// </summary>
	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_ShopPackGachaSelectionExec();

		//	リソース
		Dictionary<string, object> resource = dict["resource"] as Dictionary<string, object>;
		ServerUtility.Parse_SIM_ResourceData(resource, out data.resource);

		if (dict.ContainsKey("array"))
		{
			List<System.Object> array_list = dict["array"] as List<System.Object>;
			data.array = new SIM_ShopPackGachaSelectionExec.Array[array_list.Count];
			for (int i = 0; i < array_list.Count; i++)
			{
				Dictionary<string, object> dict1 = array_list[i] as Dictionary<string, object>;
				data.array[i] = new SIM_ShopPackGachaSelectionExec.Array();
				SimShopPackGachaSelectionExecResponse.ParseArray(dict1, ref data.array[i]);
			}
		}

		if (dict.ContainsKey("telop"))
		{
			List<System.Object> telop_list = dict["telop"] as List<System.Object>;
			data.telop = new string[telop_list.Count];
			for (int i = 0; i < telop_list.Count; i++)
			{
				data.telop[i] = telop_list[i] as string;
			}
		}

		data.hold_num = ServerUtility.ToInt32(dict, "hold_num", 0);
		data.hold_cp = ServerUtility.ToInt32(dict, "hold_cp", 0);
		data.remain_retry_num = ServerUtility.ToInt32(dict, "remain_retry_num", 0);
		data.retry_cp = ServerUtility.ToInt32(dict, "retry_cp", 0);
	}
};
