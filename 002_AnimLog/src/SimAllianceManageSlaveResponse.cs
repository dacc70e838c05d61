/*
 * Parses the slave-manage response into a SIM_AllianceManageSlave. The top-level Parse reads page
 * and page_max, sizes the slaves array from the list, and fills each slot through the
 * out-parameter overload. Every key it reads is required, so a missing one throws from the
 * dictionary indexer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SimAllianceManageSlaveResponse : CIResponse
{
	public SIM_AllianceManageSlave data;
	
	public SimAllianceManageSlaveResponse()
	{
		this.res_code   = 0;
		this.error      = string.Empty;
	}
	
	/// <summary>
	/// Builds one Slave from a list entry with ten required keys; a null entry, which is what a
	/// non-dictionary element becomes after the cast, throws on the first lookup.
	/// </summary>
	public void Parse(Dictionary<string, object> dict, out SIM_AllianceManageSlave.Slave sub)
	{
		sub = new SIM_AllianceManageSlave.Slave();
		
		sub.idx			= Convert.ToInt32(dict["idx"]);
		sub.alliance_id	= Convert.ToInt32(dict["alliance_id"]);
		sub.name		= Convert.ToString(dict["name"]);
		sub.level		= Convert.ToInt32(dict["level"]);
		sub.member_num	= Convert.ToInt32(dict["member_num"]);
		sub.material	= Convert.ToInt32(dict["material"]);
		sub.lx			= Convert.ToInt32(dict["lx"]);
		sub.ly			= Convert.ToInt32(dict["ly"]);
		sub.field_id	= Convert.ToInt32(dict["field_id"]);
		sub.nation	= Convert.ToInt32(dict["nation"]);
	}
	
	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_AllianceManageSlave();
		
		data.page			= Convert.ToInt32(dict["page"]);
		data.page_max		= Convert.ToInt32(dict["page_max"]);
		
		List<object> slaves = dict["slaves"] as List<object>;
		int cnt_d = slaves.Count;
		// Slots are filled in place through out, so the array holds exactly one Slave per list
		// element; an empty list gives a zero-length array.
		data.slaves = new SIM_AllianceManageSlave.Slave[cnt_d];
		
		for( int i=0; i<cnt_d; ++i )
		{
			Dictionary<string, object> slave = slaves[i] as Dictionary<string, object>;
			this.Parse( slave, out data.slaves[i] );
		}
	}
}
