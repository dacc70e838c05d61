using UnityEngine;
using System.Collections.Generic;

public class BasePlayerLogin {
	// ログイン(AUTHの後、セッションはクッキーで引き継ぐ)
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt) {
		string url = ServerComWork.stBaseURL + "Login.do";
		WWWForm wwwform = new WWWForm();
		wwwform.AddField("kc_id",    ServerComWork.UserPrefs.GetKCID());
		wwwform.AddField("language", ((int)ServerComWork.UserPrefs.GetLanguage()).ToString());

		ServerWebRequest req = new ServerWebRequest(url, wwwform, ServerComWork.hsHeader,
		                                            dlgt, ServerConst.RESPONSE_TYPE.BasePlayerLogin, isTerminator, errDlgt);
		return req;
	}

	/// <summary>
	/// Parses only when the request finished with no transport error; otherwise the transport error
	/// is copied.
	/// </summary>
	public static BasePlayerLoginResponse close(ServerWebRequest req) {
		var dret = new BasePlayerLoginResponse();
		if(req.isDone && req.error == null){
			Parse(req.stReturn, dret);
		}else{
			dret.error = req.error;
		}
		return dret;
	}

	/// <summary>
	/// A non-zero res_code keeps the code and error message and stops there. warning_msg is
	/// optional; a missing required key leaves the fields read so far and sets error.
	/// </summary>
	public static void Parse(string jstr, BasePlayerLoginResponse resp) {
		try{
			ServerSimpleJSON jsonobj = new ServerSimpleJSON(jstr, true);
			var dic = jsonobj.parse();
			if(ServerUtility.CheckResultCode(dic, resp) != 0) {
				return;
			}

			BASE_LoginInfo info = resp.m_loginInfo;
			info.dp_base         = System.Convert.ToInt32(dic["dp_base"]);
			info.dp_friend       = System.Convert.ToInt32(dic["dp_friend"]);
			info.dp_friend_cp    = System.Convert.ToInt32(dic["dp_friend_cp"]);
			info.dp_ghost        = System.Convert.ToInt32(dic["dp_ghost"]);
			info.start_seq       = System.Convert.ToInt32(dic["start_seq"]);
			info.game_tm_sec     = System.Convert.ToInt64(dic["game_tm_sec"]);
			info.real_tm_msec    = System.Convert.ToInt64(dic["real_tm_msec"]);
			info.daily_login_num = System.Convert.ToInt32(dic["daily_login_num"]);
			if(dic.ContainsKey("warning_msg") && dic["warning_msg"] != null) {
				info.warning_msg = System.Convert.ToString(dic["warning_msg"]);
			}
		} catch(System.Exception e) {
			resp.error = (e != null) ? e.Message : string.Empty;
		}
	}
}
