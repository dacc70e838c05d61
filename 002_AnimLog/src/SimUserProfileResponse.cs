using System;
using System.Collections.Generic;

public class SimUserProfileResponse : CIResponse
{
	/// <summary>
	/// The profile read by Parse; null until a reply has been read without an error code.
	/// </summary>
	public SIM_UserProfile m_data = null;

	public SimUserProfileResponse()
	{
		res_code = 0;
		error = string.Empty;
	}

	/// <summary>
	/// Reads the profile reply. A missing number reads as 0 and a missing name or comment as an
	/// empty string; ban_comment stays null when the reply has none (no ban notice); a missing resource
	/// gives an empty one and missing history_books an empty list. On an error code m_data is
	/// left as it was.
	/// </summary>
	public void Parse(Dictionary<string, object> dict)
	{
		if (ServerUtility.CheckResultCode(dict, this) != ServerConst.COMPLETE_CODE)
		{
			return;
		}

		SIM_UserProfile data = new SIM_UserProfile();
		data.user_id			= ServerUtility.ToInt32(dict, "user_id", 0);
		data.user_name			= ServerUtility.ToString(dict, "user_name", string.Empty);
		data.alliance_id		= ServerUtility.ToInt32(dict, "alliance_id", 0);
		data.castle_field_id	= ServerUtility.ToInt32(dict, "castle_field_id", 0);
		data.town_visible		= ServerUtility.ToInt32(dict, "town_visible", 0);
		data.comment			= ServerUtility.ToString(dict, "comment", string.Empty);
		data.ban_comment		= ServerUtility.ToString(dict, "ban_comment", null);

		object obj;
		dict.TryGetValue("resource", out obj);
		ServerUtility.Parse_SIM_ResourceData(obj, out data.resource);

		List<SIM_UserProfile.SIM_History> books = new List<SIM_UserProfile.SIM_History>();
		if (dict.TryGetValue("history_books", out obj) && obj is List<object>)
		{
			foreach (object item in (List<object>)obj)
			{
				Dictionary<string, object> src = item as Dictionary<string, object>;
				if (src == null) continue;
				SIM_UserProfile.SIM_History history = new SIM_UserProfile.SIM_History();
				history.world_id	= ServerUtility.ToInt32(src, "world_id", 0);
				history.world		= ServerUtility.ToString(src, "world", string.Empty);
				history.season_id	= ServerUtility.ToInt32(src, "season_id", 0);
				history.season		= ServerUtility.ToString(src, "season", string.Empty);
				books.Add(history);
			}
		}
		data.history_books = books.ToArray();

		m_data = data;
	}
}
