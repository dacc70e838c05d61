/*
 * Copies the three strings msg1 to msg3 from a dictionary into a new SIM_ShopInformation; a
 * missing key throws.
 */
using System;
using System.Collections.Generic;

public class SimShopInfomation
{
	public static void Parse(Dictionary<string, object> dict, out SIM_ShopInformation data)
	{
		data = new SIM_ShopInformation();
		data.msg1 = Convert.ToString(dict["msg1"]);
		data.msg2 = Convert.ToString(dict["msg2"]);
		data.msg3 = Convert.ToString(dict["msg3"]);
	}
}
