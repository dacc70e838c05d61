using UnityEngine;

public class SimPlaybit {
	/// <summary>
	/// Sends the Playbit campaign code (tid) the app was started with.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, string tid) {
		string url = ServerComWork.stBaseURL + "Playbit.do";
		WWWForm wwwform = new WWWForm();
		wwwform.AddField("tid", (tid != null) ? tid : string.Empty);

		ServerWebRequest req = new ServerWebRequest(url, wwwform, ServerComWork.hsHeader,
		                                            dlgt, ServerConst.RESPONSE_TYPE.SimPlaybit, isTerminator);
		return req;
	}
}
