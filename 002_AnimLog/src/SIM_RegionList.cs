/*
 * Holds the region list, where each item is an integer id and a name.
 */
using UnityEngine;

public class SIM_RegionList
{
	public class SIM_RegionListItem
	{
		public int      id;            // 国ID
		public string   name;      // 国マスター名称
	}
	
	public SIM_RegionListItem[] region_list;
}
