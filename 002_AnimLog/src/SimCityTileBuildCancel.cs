using UnityEngine;

// 建設キャンセル
public class SimCityTileBuildCancel {
	/// <summary>
	/// Cancels one reserved or running construction (by its batch id) in the town. A successful
	/// reply carries nothing beyond res_code.
	/// </summary>
	private const string URL = "CityTileBuildCancel.do";
	public class Response : CIResponse {
		public Response() {
			res_code = (int)0;
			error    = string.Empty;
		}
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
			}catch(System.Exception e) {
				error = (e != null) ? e.Message : null;
			}
		}
	}
	// delegate版
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, long batch_id, int field_id)
	{
		string url2 = ServerComWork.stBaseURL + URL;

		WWWForm wwwform = new WWWForm();
		wwwform.AddField("batch_id", batch_id.ToString());
		wwwform.AddField("field_id", field_id.ToString());

		// Tagged with the tile-build response type, as the fortress build cancel is with its build.
		ServerWebRequest req = new ServerWebRequest (url2, wwwform, ServerComWork.hsHeader,
		                                             dlgt, ServerConst.RESPONSE_TYPE.SimCityTileBuild, isTerminator);
		return req;
	}
}
