/*
 * Builds the bookmark-registration request and reads its reply: callDelegate posts field_id and
 * name, and Response.Parse leaves res_code at 0 on success or copies the server's code and
 * prepared message.
 */
using UnityEngine;

// ブックマーク登録
public class SimFieldBookmarkRegist {
	/// <summary>
	/// Adds a field to the end of the player's bookmark list under a name. A successful reply
	/// carries nothing beyond res_code.
	/// </summary>
	private const string URL = "FieldBookmarkRegist.do";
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
				// A malformed reply or a missing res_code ends up here with res_code still 0 and
				// only error set, so callers must check error as well as res_code.
				error = (e != null) ? e.Message : null;
			}
		}
	}
	// delegate版
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id, string name)
	{
		string url2 = ServerComWork.stBaseURL + URL;

		WWWForm wwwform = new WWWForm();
		wwwform.AddField("field_id", field_id.ToString());
		// A null name goes out as an empty field rather than being left off the form.
		wwwform.AddField("name", (name != null) ? name : string.Empty);

		ServerWebRequest req = new ServerWebRequest (url2, wwwform, ServerComWork.hsHeader,
		                                             dlgt, ServerConst.RESPONSE_TYPE.SimFieldBookmarkRegist, isTerminator);
		return req;
	}
}
