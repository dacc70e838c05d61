/// <summary>
/// Builds the GachaBoxListUpdate.do request with the id as the form field "id", tagged
/// SimShopPackGachaBoxUpdateList with the caller's delegate.
/// </summary>
public class SimShopPackGachaBoxUpdateList
{
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int id)
	{
		string req_url = ServerComWork.stBaseURL + "GachaBoxListUpdate.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField("id", id);

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimShopPackGachaBoxUpdateList, isTerminator);
	}
}
