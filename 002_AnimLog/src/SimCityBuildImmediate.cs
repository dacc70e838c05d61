using UnityEngine;

// 建設即時完了
public class SimCityBuildImmediate {
	/// <summary>
	/// Finishes the running constructions of the town at once for CP. The reply carries the telop
	/// to show.
	/// </summary>
	private const string URL = "CityBuildImmediate.do";
	public class Response : CIResponse {
		public SIM_Telop telop;	// テロップ

		public Response() {
			res_code = (int)0;
			error    = string.Empty;
		}
		/// <summary>
		/// On a nonzero res_code the server's message goes through PrepareErrorMessage; a parse
		/// failure puts the exception text in error.
		/// </summary>
		public void Parse(string jstr) {
			try{
				ServerSimpleJSON jsonobj = new ServerSimpleJSON(jstr, true);
				var dic = jsonobj.parse();
				int com_code = System.Convert.ToInt32(dic["res_code"]);
				if(com_code != 0) {
					res_code = com_code;
					error    = ServerUtility.PrepareErrorMessage(System.Convert.ToString(dic["error_msg"]));
					return;
				}
				ServerUtility.Parse_SIM_TelopData(dic, out telop);
			}catch(System.Exception e) {
				error = (e != null) ? e.Message : null;
			}
		}
	}
	// delegate版
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id)
	{
		string url2 = ServerComWork.stBaseURL + URL;

		WWWForm wwwform = new WWWForm();
		wwwform.AddField("field_id", field_id.ToString());

		ServerWebRequest req = new ServerWebRequest (url2, wwwform, ServerComWork.hsHeader,
		                                             dlgt, ServerConst.RESPONSE_TYPE.SimCityBuildImmediate, isTerminator);
		return req;
	}
}
