/// <summary>
/// Builds the GachaList.do request, posting pack_id as the string form field "id", tagged with the
/// SimShopPackGachaList response type.
/// </summary>
public class SimShopPackGachaList
{
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int pack_id)
	{
		string req_url = ServerComWork.stBaseURL + "GachaList.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField("id", pack_id.ToString());

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimShopPackGachaList, isTerminator);
	}
}
