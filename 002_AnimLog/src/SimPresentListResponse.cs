/*
 * Holds one page of the present list read from the reply. The constructor sets an empty presents
 * array, so before parsing, or after a result code other than complete, data.presents is empty
 * rather than null.
 */
using System;
using System.Collections.Generic;

public class SimPresentListResponse : CIResponse
{
	public SIM_PresentList data;

	public SimPresentListResponse()
	{
		this.data = new SIM_PresentList();
		this.data.presents = new SIM_PresentList.Present[0];
		this.res_code = 0;
		this.error = string.Empty;
	}

	/// <summary>
	/// Reads page, page_max and the "presents" list. "monster" and "texture" of a present are
	/// optional and stay null when absent.
	/// </summary>
	public void Parse(Dictionary<string, object> dict)
	{
		if (ServerUtility.CheckResultCode(dict, this) != ServerConst.COMPLETE_CODE)
		{
			return;
		}

		data = new SIM_PresentList();
		// page and page_max fall back to 0 when the reply lacks them.
		data.page = ServerUtility.ToInt32(dict, "page", 0);
		data.page_max = ServerUtility.ToInt32(dict, "page_max", 0);

		// A missing or non-list presents value gives zero presents rather than an error.
		List<System.Object> list = dict.ContainsKey("presents") ? dict["presents"] as List<System.Object> : null;
		int num = (list != null) ? list.Count : 0;
		data.presents = new SIM_PresentList.Present[num];
		for (int i = 0; i < num; i++)
		{
			Dictionary<string, object> temp = list[i] as Dictionary<string, object>;
			SIM_PresentList.Present present = new SIM_PresentList.Present();
			// present_id and type have no default, so a present lacking either key throws out of
			// Parse.
			present.present_id = Convert.ToInt32(temp["present_id"]);
			present.type = Convert.ToInt32(temp["type"]);
			present.title = ServerUtility.ToString(temp, "title", string.Empty);
			present.desc = ServerUtility.ToString(temp, "desc", string.Empty);
			if (temp.ContainsKey("monster") && temp["monster"] != null)
			{
				ServerUtility.Parse_SIM_Monster(temp["monster"], out present.monster);
			}
			// A texture that is not an object is skipped, and texture stays null; only its type is
			// read.
			if (temp.ContainsKey("texture") && temp["texture"] is Dictionary<string, object>)
			{
				Dictionary<string, object> tex = temp["texture"] as Dictionary<string, object>;
				present.texture = new SIM_PresentList.Present.Texture();
				present.texture.type = Convert.ToInt32(tex["type"]);
			}
			data.presents[i] = present;
		}
	}
};
