/*
 * Builds the FieldBookmarkDelete.do request for one bookmark index and reads its reply, which
 * succeeds or fails by res_code alone. callDelegate posts the index through ServerWebRequest, and
 * Response.Parse reads the raw JSON text.
 */
using UnityEngine;

// ブックマーク削除
public class SimFieldBookmarkDelete {
	/// <summary>
	/// Deletes the bookmark at the given index of the player's list. A successful reply carries
	/// nothing beyond res_code.
	/// </summary>
	private const string URL = "FieldBookmarkDelete.do";
	public class Response : CIResponse {
		public Response() {
			res_code = (int)0;
			error    = string.Empty;
		}
		public void Parse(string jstr) {
			try{
				ServerSimpleJSON jsonobj = new ServerSimpleJSON(jstr, true);
				var dic = jsonobj.parse();
				// Zero is success: res_code and error then keep their constructor values. Any
				// other code is stored with the server's message.
				int com_code = System.Convert.ToInt32(dic["res_code"]);
				if(com_code != 0) {
					res_code = com_code;
					error    = ServerUtility.PrepareErrorMessage(System.Convert.ToString(dic["error_msg"]));
					return;
				}
			}catch(System.Exception e) {
				// res_code is not touched here, so a reply that fails before its code is read
				// keeps res_code 0, and only error shows the failure.
				error = (e != null) ? e.Message : null;
			}
		}
	}
	// delegate版
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int index)
	{
		string url2 = ServerComWork.stBaseURL + URL;

		WWWForm wwwform = new WWWForm();
		wwwform.AddField("index", index.ToString());

		ServerWebRequest req = new ServerWebRequest (url2, wwwform, ServerComWork.hsHeader,
		                                             dlgt, ServerConst.RESPONSE_TYPE.SimFieldBookmarkDelete, isTerminator);
		return req;
	}
}
