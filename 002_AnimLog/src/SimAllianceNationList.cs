using System;
using System.Collections.Generic;
using UnityEngine;

public class SimAllianceNationList
{
    public SimAllianceNationList()
    {

    }

    /// <summary>
    /// Lists the nations of one region (an id from the region list).
    /// </summary>
    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int region_id)
    {
        string stURL = ServerComWork.stBaseURL + "AllianceNationList.do";

        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("region_id", region_id);

        ServerWebRequest sendData = new ServerWebRequest(stURL, wwwForm, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimAllianceNationList, isTerminator);
        return sendData;
    }
}

/// <summary>
/// The nations of a region, as id and name pairs.
/// </summary>
public class SimAllianceNationListResponse : CIResponse
{
	public NationDataBase.Nation[] nation_list;

	public SimAllianceNationListResponse()
	{
		this.res_code   = 0;
		this.error      = string.Empty;
	}

	/// <summary>
	/// A missing or empty nation_list gives an empty array.
	/// </summary>
	public void Parse(Dictionary<string, object> dict)
	{
		List<object> listItem = dict.ContainsKey("nation_list") ? dict["nation_list"] as List<object> : null;
		int count = (listItem != null) ? listItem.Count : 0;
		nation_list = new NationDataBase.Nation[count];

		for( int i=0; i<count; i++ )
		{
			Dictionary<string, object> item = listItem[i] as Dictionary<string, object>;
			nation_list[i] = new NationDataBase.Nation();
			nation_list[i].id	= Convert.ToInt32(item["id"]);
			nation_list[i].name	= Convert.ToString(item["name"]);
		}
	}
}
