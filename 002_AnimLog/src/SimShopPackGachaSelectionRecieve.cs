/// <summary>
/// Builds the GachaSelectionReceive.do request, posting each held index unchanged as a repeated
/// "hold_idx" field; a null array sends an empty form.
/// </summary>
public class SimShopPackGachaSelectionRecieve
{
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int[] holdindex)
	{
		string req_url = ServerComWork.stBaseURL + "GachaSelectionReceive.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();

		if (holdindex != null)
		{
			for (int i = 0; i < holdindex.Length; i++)
			{
				form.AddField("hold_idx", holdindex[i]);
			}
		}

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimShopPackGachaSelectionRecieve, isTerminator);
	}
}
