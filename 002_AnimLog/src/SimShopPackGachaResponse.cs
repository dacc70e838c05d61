/*
 * Fills the SIM_ShopPackGacha created by the constructor from the shop gacha reply. It reads
 * resource data and player counters, then any info messages through SimShopInfomation.Parse. It
 * passes every pack through SimShopPack.Parse and ends with the tutorial values.
 */
using System;
using System.Collections.Generic;

public class SimShopPackGachaResponse : CIResponse
{
	public SIM_ShopPackGacha data;

	public SimShopPackGachaResponse()
	{
		this.data = new SIM_ShopPackGacha();
		this.res_code = 0;
		this.error = string.Empty;
	}

	public void Parse(Dictionary<string, object> dict)
	{
		Dictionary<string, object> resource = dict["resource"] as Dictionary<string, object>;
		ServerUtility.Parse_SIM_ResourceData(resource, out data.resource);

		data.actplay_level = Convert.ToInt32(dict["actplay_level"]);
		data.monster_now = Convert.ToInt32(dict["monster_now"]);
		data.monster_max = Convert.ToInt32(dict["monster_max"]);

		// The info list is optional; without it, data.info keeps whatever the constructed object
		// held.
		if (dict.ContainsKey("info"))
		{
			List<System.Object> info_list = dict["info"] as List<System.Object>;
			int num = info_list.Count;
			data.info = new SIM_ShopInformation[num];
			for (int i = 0; i < num; i++)
			{
				Dictionary<string, object> desc = info_list[i] as Dictionary<string, object>;
				SimShopInfomation.Parse(desc, out data.info[i]);
			}
		}

		// The packs list is required; the result array keeps the server's order, and a missing key
		// throws.
		List<System.Object> packs = dict["packs"] as List<System.Object>;
		int cap = packs.Count;
		data.packs = new SIM_ShopPack[cap];
		for (int i = 0; i < cap; i++)
		{
			Dictionary<string, object> packDict = packs[i] as Dictionary<string, object>;
			SimShopPack.Parse(packDict, out data.packs[i]);
		}

		data.tutorial_mode = Convert.ToInt32(dict["tutorial_mode"]);
		data.tutorial_val = Convert.ToInt32(dict["tutorial_val"]);
	}
};
