using System;
using System.Collections.Generic;

/// <summary>
/// Parsers shared by several alliance replies.
/// </summary>
public class AllianceUtility
{
	/// <summary>
	/// Reads a member menu reply: a "members" list of user_id and name. A missing list gives an
	/// empty menu.
	/// </summary>
	public static void Parse_SIM_AllianceMenu(Dictionary<string, object> dict, out SIM_AllianceMemberMenu data)
	{
		data = new SIM_AllianceMemberMenu();

		List<object> members = dict.ContainsKey("members") ? dict["members"] as List<object> : null;
		int count = (members != null) ? members.Count : 0;
		data.members = new SIM_AllianceMemberMenu.Member[count];

		for (int i = 0; i < count; ++i) {
			Dictionary<string, object> member_dict = members[i] as Dictionary<string, object>;
			SIM_AllianceMemberMenu.Member member = new SIM_AllianceMemberMenu.Member();
			member.user_id	= Convert.ToInt32(member_dict["user_id"]);
			member.name		= Convert.ToString(member_dict["name"]);
			data.members[i] = member;
		}
	}
}
