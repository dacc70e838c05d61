using UnityEngine;
using System.Collections.Generic;

public class SeqStartupCheck {
	/// <summary>
	/// 起動チェックの結果
	/// </summary>
	public class Data {
		public string[]	maintenance_url	= new string[0];	// メンテナンス中の案内ページ(言語番号順)
		public int		is_starting		= 0;				// 1以上で開始できる
		public string	redirect_url	= string.Empty;		// 開始できないときに表示するページ
		public string	url				= string.Empty;		// アセットバンドルの置き場所
		public string	url_full		= string.Empty;
		public int		sancon_flg		= 0;
		public int		valon_flg		= 0;
		public int		kc1_flg			= 0;				// 1:連携 2:引継ぎ済み
		public int		service_end_flg	= 0;				// サービス終了
		public int		cp_end_flg		= 0;				// CP販売終了
	}

	public class Response : CIResponse {
		public Data data;

		public Response() {
			res_code=(int)0; error=string.Empty;
			data = new Data();
		}
	}

	/// <summary>
	/// Startup check, sent before AUTH to the auth host of the selected server entry. The reply's
	/// maintenance code -4 goes through without the common error dialog, since the caller shows the
	/// maintenance page itself.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt, int language, string version) {
		ServerPreferences.Settings settings = ServerComWork.Preferences.GetSettings(ServerComWork.ServerType);
		string url = settings.m_authPrefix + settings.m_auth + "/" + "StartupCheck.do";
		WWWForm wwwform = new WWWForm();
		wwwform.AddField("language", language);
		wwwform.AddField("version",  (version != null) ? version : string.Empty);

		ServerWebRequest req = new ServerWebRequest(url, wwwform, ServerComWork.hsHeader,
		                                            dlgt, ServerConst.RESPONSE_TYPE.SeqStartupCheck, isTerminator, errDlgt, true);
		return req;
	}

	/// <summary>
	/// res_code -4 (maintenance) keeps the code and reads maintenance_url; any other non-zero code
	/// keeps the code and error message and stops there. A reply that cannot be read becomes the
	/// unknown error code.
	/// </summary>
	public static void Parse(string jstr, Response resp) {
		try{
			ServerSimpleJSON jsonobj = new ServerSimpleJSON(jstr, true);
			var dic = jsonobj.parse();
			int code = ServerUtility.CheckResultCode(dic, resp);
			if(code == -4) {
				resp.data.maintenance_url = toStringArray(dic, "maintenance_url");
				return;
			}
			if(code != 0) {
				return;
			}

			Data data = resp.data;
			data.is_starting     = System.Convert.ToInt32(dic["is_starting"]);
			data.url             = System.Convert.ToString(dic["url"]);
			data.url_full        = System.Convert.ToString(dic["url_full"]);
			data.redirect_url    = ServerUtility.ToString(dic, "redirect_url", string.Empty);
			data.maintenance_url = toStringArray(dic, "maintenance_url");
			data.sancon_flg      = ServerUtility.ToInt32(dic, "sancon_flg", 0);
			data.valon_flg       = ServerUtility.ToInt32(dic, "valon_flg", 0);
			data.kc1_flg         = ServerUtility.ToInt32(dic, "kc1_flg", 0);
			data.service_end_flg = ServerUtility.ToInt32(dic, "service_end_flg", 0);
			data.cp_end_flg      = ServerUtility.ToInt32(dic, "cp_end_flg", 0);
		} catch(System.Exception e) {
			resp.res_code = ServerConst.GetUnknownErrorCode();
			resp.error = (e != null) ? e.Message : string.Empty;
		}
	}

	// 文字列の配列(無いときは空)
	private static string[] toStringArray(Dictionary<string, object> dic, string key) {
		List<object> list = null;
		if(dic.ContainsKey(key)) {
			list = dic[key] as List<object>;
		}
		if(list == null) {
			return new string[0];
		}
		string[] ret = new string[list.Count];
		for(int i=0; i<list.Count; ++i) {
			ret[i] = (list[i] != null) ? System.Convert.ToString(list[i]) : string.Empty;
		}
		return ret;
	}
}
