/*
 * Fills the SIM_ShopPackGachaBoxList created in the constructor from a box gacha reply. It reads
 * resource data, player counters, overall remain and first counts, and the reset flag. It then
 * passes each pack through SimShopPack.Parse and reads each monster with its new flag and its
 * remaining and first counts.
 */
using System;
using System.Collections.Generic;

public class SimShopPackGachaBoxListResponse : CIResponse
{
	public SIM_ShopPackGachaBoxList data;

	public SimShopPackGachaBoxListResponse()
	{
		// data is created here rather than in Parse, so Parse relies on the constructor having run
		// and overwrites the fields in place.
		this.data = new SIM_ShopPackGachaBoxList();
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

		data.all_remain = Convert.ToInt32(dict["all_remain"]);
		data.all_first_num = Convert.ToInt32(dict["all_first_num"]);
		data.can_reset = Convert.ToInt32(dict["can_reset"]);

		// Every top-level key is required: a missing "packs" or "monsters" throws, and an empty
		// list yields a zero-length array.
		List<System.Object> packs = dict["packs"] as List<System.Object>;
		int count1 = packs.Count;
		data.packs = new SIM_ShopPack[count1];
		for (int i = 0; i < count1; i++)
		{
			Dictionary<string, object> packDict = packs[i] as Dictionary<string, object>;
			SimShopPack.Parse(packDict, out data.packs[i]);
		}

		List<System.Object> monsters = dict["monsters"] as List<System.Object>;

		int num = monsters.Count;
		data.monsters = new SIM_ShopPackGachaBoxList.SIM_BoxGachaMonster[num];
		for (int i = 0; i < num; i++)
		{
			Dictionary<string, object> temp = monsters[i] as Dictionary<string, object>;
			data.monsters[i] = new SIM_ShopPackGachaBoxList.SIM_BoxGachaMonster();
			ServerUtility.Parse_SIM_Monster(temp, out data.monsters[i].monster);
			data.monsters[i].is_new = Convert.ToInt32(temp["is_new"]);
			data.monsters[i].remain = Convert.ToInt32(temp["remain"]);
			data.monsters[i].first_num = Convert.ToInt32(temp["first_num"]);
		}
	}
};
