/*
 * Builds the PresentList.do request for one page of presents. The page, the sort key and order,
 * and the filter key and rarity each go as one form field, exactly as given.
 */
using UnityEngine;

public class SimPresentList
{
	/// <summary>
	/// Asks for one page of presents, sorted and filtered as given.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int page, int sort_key, int sort_type, int filter_key, int filter_rarity)
	{
		string req_url = ServerComWork.stBaseURL + "PresentList.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField("page", page);
		form.AddField("sort_key", sort_key);
		form.AddField("sort_type", sort_type);
		form.AddField("filter_key", filter_key);
		form.AddField("filter_rarity", filter_rarity);

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimPresentList, isTerminator);
	}
}
