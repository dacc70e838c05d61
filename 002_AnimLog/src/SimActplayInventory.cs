using UnityEngine;

public class SimActplayInventory
{
	/// <summary>
	/// Asks for the action-game inventory of one item category.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int category_id)
	{
		string req_url = ServerComWork.stBaseURL + "ActplayInventory.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField("category_id", category_id);

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimActplayInventory, isTerminator);
	}
}
