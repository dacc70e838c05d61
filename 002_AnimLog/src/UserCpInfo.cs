using UnityEngine;

public class UserCpInfo {
	/// <summary>
	/// 課金情報取得: asks for the account's paid-currency balance and the refund page address,
	/// naming the account by its kc_id and password (the account screen is reached from the title,
	/// before any login).
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt,
	                                            string kcid, string password) {
		string url = ServerComWork.stBaseURL + "UserCpInfo.do";
		WWWForm wwwform = new WWWForm();
		wwwform.AddField("kc_id",    (kcid != null) ? kcid : string.Empty);
		wwwform.AddField("password", (password != null) ? password : string.Empty);

		ServerWebRequest req = new ServerWebRequest(url, wwwform, ServerComWork.hsHeader,
		                                            dlgt, ServerConst.RESPONSE_TYPE.UserCpInfo, isTerminator, errDlgt);
		return req;
	}
}
