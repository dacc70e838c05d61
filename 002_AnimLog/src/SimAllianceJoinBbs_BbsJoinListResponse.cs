/*
 * Turns the decoded join_lists reply into a SIM_AllianceJoinBbs_BbsJoinList held in data. The
 * one-argument Parse sizes the array, and the two-argument Parse fills each slot with an alliance
 * name and a creation time.
 */
using System;
using System.Collections.Generic;

public class SimAllianceJoinBbs_BbsJoinListResponse : CIResponse
{
	public SIM_AllianceJoinBbs_BbsJoinList data;

	public SimAllianceJoinBbs_BbsJoinListResponse()
	{
		this.res_code   = 0;
		this.error      = string.Empty;
	}

	public void Parse(Dictionary<string, object> dict, out SIM_AllianceJoinBbs_BbsJoinList.Join_List join_list)
	{
		join_list = new SIM_AllianceJoinBbs_BbsJoinList.Join_List();

		join_list.alliance_name	= Convert.ToString(dict["alliance_name"]);
		// create_tm is read as a 64-bit value, so it is not cut down to int range.
		join_list.create_tm		= Convert.ToInt64(dict["create_tm"]);
	}

	/// <summary>
	/// Replaces data on each call; an empty join_lists gives a zero-length array.
	/// </summary>
	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_AllianceJoinBbs_BbsJoinList();

		List<object> list = dict["join_lists"] as List<object>;
		data.join_lists = new SIM_AllianceJoinBbs_BbsJoinList.Join_List[list.Count];
		for (int i = 0; i < list.Count; ++i) {
			this.Parse(list[i] as Dictionary<string, object>, out data.join_lists[i]);
		}
	}
}
