/// <summary>
/// Builds a PackCollection.do request with an empty form, tagged with the SimShopPackCollection
/// response type and the caller's delegate.
/// </summary>
public class SimShopPackCollection
{
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt)
	{
		string req_url = ServerComWork.stBaseURL + "PackCollection.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimShopPackCollection, isTerminator);
	}
}
