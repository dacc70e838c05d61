/*
 * Turns the decoded management page into a SIM_AllianceManage held in data. The one-argument Parse
 * reads the authority and member fields. ParseRequestList then builds each of the four request
 * lists, with every entry built by the two-argument Parse. The six authority and membership keys
 * are read directly and must be present. The handover fields and the request lists may be absent.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Holds the parsed management page.
/// </summary>
public class SimAllianceManageResponse : CIResponse
{
	public SIM_AllianceManage data;

	public SimAllianceManageResponse()
	{
		this.res_code   = 0;
		this.error      = string.Empty;
	}

	/// <summary>
	/// Builds one request entry; every key is required.
	/// </summary>
	public void Parse(Dictionary<string, object> dict, out SIM_AllianceManage.Request request)
	{
		request = new SIM_AllianceManage.Request();

		request.id				= Convert.ToInt32(dict["id"]);
		request.alliance_id		= Convert.ToInt32(dict["alliance_id"]);
		request.name			= Convert.ToString(dict["name"]);
		request.str_type		= Convert.ToString(dict["str_type"]);
		request.level			= Convert.ToInt32(dict["level"]);
		request.lx				= Convert.ToInt32(dict["lx"]);
		request.ly				= Convert.ToInt32(dict["ly"]);
		request.comment			= Convert.ToString(dict["comment"]);
		request.str_dialog		= Convert.ToString(dict["str_dialog"]);
		request.str_dialog_deny	= Convert.ToString(dict["str_dialog_deny"]);
	}

	/// <summary>
	/// A request list whose key is absent stays null; the panel skips a null list.
	/// </summary>
	private SIM_AllianceManage.Request[] ParseRequestList(Dictionary<string, object> dict, string name)
	{
		// Both checks are needed. A missing key would throw on indexing, and a value that is not a
		// list comes back null from the as cast.
		if (!dict.ContainsKey(name)) {
			return null;
		}
		List<object> list = dict[name] as List<object>;
		if (list == null) {
			return null;
		}
		// The array length equals the list count, so an empty list gives a zero-length array
		// rather than null. An empty array and a null list therefore stay distinct.
		SIM_AllianceManage.Request[] ret = new SIM_AllianceManage.Request[list.Count];
		for (int i = 0; i < list.Count; ++i) {
			this.Parse(list[i] as Dictionary<string, object>, out ret[i]);
		}
		return ret;
	}

	/// <summary>
	/// Replaces data on every call. The handover fields default to none when absent.
	/// </summary>
	public void Parse(Dictionary<string, object> dict)
	{
		data = new SIM_AllianceManage();

		data.is_leader			= Convert.ToInt32(dict["is_leader"]);
		data.is_sub_leader		= Convert.ToInt32(dict["is_sub_leader"]);
		data.subleader_exist	= Convert.ToInt32(dict["subleader_exist"]);
		data.member_num			= Convert.ToInt32(dict["member_num"]);
		data.recruit_flg		= Convert.ToInt32(dict["recruit_flg"]);
		data.is_leave_req		= Convert.ToInt32(dict["is_leave_req"]);
		data.is_leader_change	= ServerUtility.ToInt32(dict, "is_leader_change", 0);
		// The name has no helper default like the integer handover fields, so its absence is
		// checked here and gives an empty string.
		data.leader_change_name	= dict.ContainsKey("leader_change_name") ? Convert.ToString(dict["leader_change_name"]) : string.Empty;
		data.leader_change_tm	= ServerUtility.ToInt32(dict, "leader_change_tm", 0);

		data.bbs_join_req_list	= ParseRequestList(dict, "bbs_join_req_list");
		data.join_req_list		= ParseRequestList(dict, "join_req_list");
		data.leave_req_list		= ParseRequestList(dict, "leave_req_list");
		data.invite_req_list	= ParseRequestList(dict, "invite_req_list");
	}
}
