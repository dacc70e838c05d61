/*
 * Turns a duel entry JSON object into a SIM_ArenaDuelEntry. Parse reads the scalar fields first,
 * then three optional tables of monsters, commanders and units. Each table is copied slot by slot
 * through a ServerUtility parser.
 */
using System;
using System.Collections.Generic;

public class SimArenaDuelEntryResponse : CIResponse
{
    public SIM_ArenaDuelEntry data;
    public SimArenaDuelEntryResponse()
    {
        // Starts with res_code 0 and an empty error.
        res_code = 0;
        error = string.Empty;
    }

    /*==========================================================================================
    	Parse 
    ==========================================================================================*/
    public void Parse(Dictionary<string, object> dict)
    {
        data = new SIM_ArenaDuelEntry();
        data.win_max = Convert.ToInt32(dict["win_max"]);
        data.field_id = Convert.ToInt32(dict["field_id"]);
        data.regulation = Convert.ToString(dict["regulation"]);
        // The play code comes from the key "code", with string.Empty passed as the fallback.
        data.play_code = ServerUtility.ToString(dict, "code", string.Empty);

		// モンスターTable
		List<object> listMonsters = dict["monsters"] as List<object>;
		// The key must exist, but a null or empty list leaves data.monsters null rather than
		// making a zero-length array.
		if (listMonsters != null && listMonsters.Count > 0)
		{
			data.monsters = new SIM_Monster[listMonsters.Count];
			for (int i = 0; i < listMonsters.Count; ++i)
			{
				var obj = listMonsters[i] as Dictionary<string, object>;
				// An element that is not a dictionary is skipped, which leaves that array slot at
				// its default value.
				if (obj != null)
				{
					ServerUtility.Parse_SIM_Monster(obj, out data.monsters[i]);
				}
			}
		}

		// 指揮官Table
		List<object> listCommanders = dict["commanders"] as List<object>;
		// Same rule as the monster table: no list, or zero entries, keeps commanders null.
		if (listCommanders != null && listCommanders.Count > 0)
		{
			data.commanders = new SIM_Commander[listCommanders.Count];
			for (int i = 0; i < listCommanders.Count; ++i)
			{
				var obj = listCommanders[i] as Dictionary<string, object>;
				if (obj != null)
				{
					ServerUtility.Parse_SIM_Commander(obj, out data.commanders[i]);
				}
			}
		}

		// 部隊Table
		List<object> listUnits = dict["units"] as List<object>;
		// Units follow the same rule, and slots whose elements are not dictionaries stay at their
		// default.
		if (listUnits != null && listUnits.Count > 0)
		{
			data.units = new SIM_MonsterUnit[listUnits.Count];
			for (int i = 0; i < listUnits.Count; ++i)
			{
				var obj = listUnits[i] as Dictionary<string, object>;
				if (obj != null)
				{
					ServerUtility.Parse_SIM_MonsterUnit(obj, out data.units[i]);
				}
			}
		}
	}
}
