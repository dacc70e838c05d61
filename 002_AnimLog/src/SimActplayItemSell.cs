using UnityEngine;

public class SimActplayItemSell
{
	/// <summary>
	/// Sells the items with the given unique ids. Each id is sent as one uniq_id field, unused
	/// slots (0) included; the items screen sends the single id -1.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, params int[] uniq_ids)
	{
		string req_url = ServerComWork.stBaseURL + "ActplayItemSell.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		if (uniq_ids != null)
		{
			for (int i = 0; i < uniq_ids.Length; i++)
			{
				form.AddField("uniq_id", uniq_ids[i]);
			}
		}

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimActplayItemSell, isTerminator);
	}
}
