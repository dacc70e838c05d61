/*
 * Parses the region list response into a SIM_RegionList that holds one id-and-name item per list
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SimRegionListResponse : CIResponse
{
	public SIM_RegionList data;
	
	public SimRegionListResponse()
	{
		this.res_code   = 0;
		this.error      = string.Empty;
	}
	
	private void Parse(Dictionary<string, object> dict, out SIM_RegionList.SIM_RegionListItem item)
	{
		item = new SIM_RegionList.SIM_RegionListItem();		
		item.id			= Convert.ToInt32(dict["id"]);
		item.name		= Convert.ToString(dict["name"]);
	}
	
	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_RegionList();

		List<object> listItem = dict["region_list"] as List<object>;
		// If region_list is null, is not a list, or is empty, Parse returns early: data is still
		// set, but data.region_list stays null. The key itself must be present, or the indexer
		// throws.
		if(listItem == null || listItem.Count <= 0)
			return;
		
		data.region_list = new SIM_RegionList.SIM_RegionListItem[listItem.Count];
		
		for( int i=0; i< listItem.Count; i++ )
		{
			Dictionary<string, object> item = listItem[i] as Dictionary<string, object>;
			// Each item needs both id and name; the private overload fills the slot in place
			// through out.
			this.Parse( item, out data.region_list[i] );
		}
	}
}
