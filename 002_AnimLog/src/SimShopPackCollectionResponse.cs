/*
 * Parses a pack collection reply into SIM_ShopPackGachaList, building one entry per "monsters"
 * element with its monster record and obtained flag.
 */
using System;
using System.Collections.Generic;

public class SimShopPackCollectionResponse : CIResponse
{
	public SIM_ShopPackGachaList	data;

	public SimShopPackCollectionResponse()
	{
		this.res_code = 0;
		this.error = string.Empty;
	}

	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_ShopPackGachaList();

		// Unlike the gacha list parser, this one requires "monsters". A missing key throws, and a
		// value that is not a list causes a NullReferenceException at Count.
		List<System.Object> monsters = dict["monsters"] as List<System.Object>;

		int num = monsters.Count;
		data.monsters = new SIM_ShopPackGachaList.SIM_GachaListMonster[num];
		for (int i = 0; i < num; i++)
		{
			data.monsters[i] = new SIM_ShopPackGachaList.SIM_GachaListMonster();

			Dictionary<string, object> temp = monsters[i] as Dictionary<string, object>;

			ServerUtility.Parse_SIM_Monster(temp, out data.monsters[i].monster);
			data.monsters[i].obtained = Convert.ToInt32(temp["obtained"]);
		}
	}
};
