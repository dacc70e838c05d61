/*
 * Turns the dungeon-manage response dictionary into a SIM_AllianceManageDungeon. The top-level
 * Parse first reads the release flag and the paging values. It then passes each entry of the
 * dungeons and levels lists to the matching out-parameter overload, and finally reads the totals.
 * Every key is required except my_dungeon_total, which falls back to 0; a missing required key
 * throws from the dictionary indexer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SimAllianceManageDungeonResponse : CIResponse
{
	public SIM_AllianceManageDungeon data;
	
	public SimAllianceManageDungeonResponse()
	{
		this.res_code   = 0;
		this.error      = string.Empty;
	}
	
	/// <summary>
	/// Fills a new Dungeon from one list entry; Convert.ToInt32 accepts any boxed IConvertible
	/// number, and a null entry throws on the first lookup.
	/// </summary>
	public void Parse(Dictionary<string, object> dict, out SIM_AllianceManageDungeon.Dungeon sub)
	{
		sub = new SIM_AllianceManageDungeon.Dungeon();
		
		sub.field_id	= Convert.ToInt32(dict["field_id"]);
		sub.dungeon_id	= Convert.ToInt32(dict["dungeon_id"]);
		sub.name		= Convert.ToString(dict["name"]);
		sub.level		= Convert.ToInt32(dict["level"]);
		sub.lx			= Convert.ToInt32(dict["lx"]);
		sub.ly			= Convert.ToInt32(dict["ly"]);
	}
	
	public void Parse(Dictionary<string, object> dict, out SIM_AllianceManageDungeon.Level sub)
	{
		sub = new SIM_AllianceManageDungeon.Level();
		
		sub.level		= Convert.ToInt32(dict["level"]);
		sub.group_num	= Convert.ToInt32(dict["group_num"]);
		sub.my_num		= Convert.ToInt32(dict["my_num"]);
	}
	
	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_AllianceManageDungeon();
		
		data.release_enable	= Convert.ToInt32(dict["release_enable"]);
		
		data.page			= Convert.ToInt32(dict["page"]);
		data.page_max		= Convert.ToInt32(dict["page_max"]);
		
		List<object> dungeons = dict["dungeons"] as List<object>;
		int cnt_d = dungeons.Count;
		// The array is sized before the loop so each slot can be passed as an out argument and
		// filled in place; an empty list gives a zero-length array, not null.
		data.dungeons = new SIM_AllianceManageDungeon.Dungeon[cnt_d];
		
		for( int i=0; i<cnt_d; ++i )
		{
			Dictionary<string, object> dungeon = dungeons[i] as Dictionary<string, object>;
			this.Parse( dungeon, out data.dungeons[i] );
		}
		
		List<object> levels = dict["levels"] as List<object>;
		int cnt_l = levels.Count;
		// The levels array follows the same pattern: one Level per entry, built by the three-key
		// overload above.
		data.levels = new SIM_AllianceManageDungeon.Level[cnt_l];
		
		for( int i=0; i<cnt_l; ++i )
		{
			Dictionary<string, object> level = levels[i] as Dictionary<string, object>;
			this.Parse( level, out data.levels[i] );
		}
		
		data.dungeon_total = Convert.ToInt32(dict["dungeon_total"]);
		data.my_dungeon_total = dict.ContainsKey("my_dungeon_total") ? Convert.ToInt32(dict["my_dungeon_total"]) : 0;
	}
}
