/// <summary>
/// Builds the GachaBoxList.do request, posting the given id as the form field "id" with no offset,
/// tagged SimShopPackGachaBoxList.
/// </summary>
public class SimShopPackGachaBoxList
{
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int id)
	{
		string req_url = ServerComWork.stBaseURL + "GachaBoxList.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField("id", id);

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimShopPackGachaBoxList, isTerminator);
	}
}
