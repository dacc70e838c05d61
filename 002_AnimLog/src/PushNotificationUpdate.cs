using UnityEngine;

public class PushNotificationUpdate {
	/// <summary>
	/// The reply carries only the result code.
	/// </summary>
	public class Response : CIResponse {
		public Response() {
			res_code=(int)0; error=string.Empty;
		}
	}

	/// <summary>
	/// Sends the account's push notification settings (bit flags) and language. device_token is
	/// the device's own push token where the client has one; null leaves it out (on Android the
	/// device registers itself natively).
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt,
	                                            string kcid, int language, int push_settings, string device_token) {
		string url = ServerComWork.stBaseURL + "PushNotificationUpdate.do";
		WWWForm wwwform = new WWWForm();
		wwwform.AddField("kc_id",         (kcid != null) ? kcid : string.Empty);
		wwwform.AddField("language",      language);
		wwwform.AddField("push_settings", push_settings);
		if(device_token != null) {
			wwwform.AddField("device_token", device_token);
		}

		ServerWebRequest req = new ServerWebRequest(url, wwwform, ServerComWork.hsHeader,
		                                            dlgt, ServerConst.RESPONSE_TYPE.PushNotificationUpdate, isTerminator, errDlgt);
		return req;
	}
}
