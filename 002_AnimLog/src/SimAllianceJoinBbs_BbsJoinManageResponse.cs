/*
 * Turns the decoded join_lists reply into a SIM_AllianceJoinBbs_BbsJoinManage held in data. It
 * reads the page numbers, then builds one Join_List for each entry through the two-argument Parse.
 */
using System;
using System.Collections.Generic;

public class SimAllianceJoinBbs_BbsJoinManageResponse : CIResponse
{
	public SIM_AllianceJoinBbs_BbsJoinManage data;

	public SimAllianceJoinBbs_BbsJoinManageResponse()
	{
		this.res_code   = 0;
		this.error      = string.Empty;
	}

	public void Parse(Dictionary<string, object> dict, out SIM_AllianceJoinBbs_BbsJoinManage.Join_List join_list)
	{
		join_list = new SIM_AllianceJoinBbs_BbsJoinManage.Join_List();

		// Every key here must be present. A missing one throws KeyNotFoundException, which ends
		// the whole outer Parse.
		join_list.idx			= Convert.ToInt32(dict["idx"]);
		join_list.alliance_id	= Convert.ToInt32(dict["alliance_id"]);
		join_list.name			= Convert.ToString(dict["name"]);
		join_list.level			= Convert.ToInt32(dict["level"]);
		join_list.field_id		= Convert.ToInt32(dict["field_id"]);
		join_list.lx			= Convert.ToInt32(dict["lx"]);
		join_list.ly			= Convert.ToInt32(dict["ly"]);
		join_list.member_num	= Convert.ToInt32(dict["member_num"]);
	}

	/// <summary>
	/// Replaces data on each call; an empty join_lists gives a zero-length array.
	/// </summary>
	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_AllianceJoinBbs_BbsJoinManage();

		data.page_current	= Convert.ToInt32(dict["page_current"]);
		data.page_max		= Convert.ToInt32(dict["page_max"]);

		// join_lists must be present and a list. The array length equals its count, so each entry
		// keeps the server's order by index.
		List<object> list = dict["join_lists"] as List<object>;
		data.join_lists = new SIM_AllianceJoinBbs_BbsJoinManage.Join_List[list.Count];
		for (int i = 0; i < list.Count; ++i) {
			this.Parse(list[i] as Dictionary<string, object>, out data.join_lists[i]);
		}
	}
}
