/*
 * Builds the three fortress requests (build cancel, remove, remove cancel) and parses their
 * replies. Each callDelegate posts the field_id as a string form field to the base URL plus its
 * endpoint and wraps it in a ServerWebRequest bound to the caller's delegate; all three tag the
 * request with RESPONSE_TYPE.SimFortressBuild. Each Response.Parse reads res_code first and, when
 * it is nonzero, stores it with the prepared error_msg and stops. Only the remove reply carries
 * data, the completion time "tm".
 */
using UnityEngine;

// 砦建設キャンセル(レスポンス無し)
public class SimFortressBuildCancel {
	private const string URL = "FortressBuildCancel.do";
	public class Response : CIResponse {
		public Response() {
			// Starts in the success state; Parse only overwrites these on a server error or an
			// exception.
			res_code = (int)0;
			error    = string.Empty;
		}
		public void Parse(string jstr) {
			try{
				ServerSimpleJSON jsonobj = new ServerSimpleJSON(jstr, true);
				var dic = jsonobj.parse();
				// A reply without res_code throws here and lands in the catch below.
				int com_code = System.Convert.ToInt32(dic["res_code"]);
				if(com_code != 0) {
					res_code = com_code;
					error    = ServerUtility.PrepareErrorMessage(System.Convert.ToString(dic["error_msg"]));
					return;
				}
			}catch(System.Exception e) {
				// After an exception res_code is still 0, so a caller has to test error as well as
				// res_code to spot a failed parse.
				error = (e != null) ? e.Message : null;
			}
		}
	}
	// delegate版(CS_Connect_Commonの継承を使用せずに通信)
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id)
	{
		string url2 = ServerComWork.stBaseURL + URL;
			
		WWWForm wwwform = new WWWForm();
		wwwform.AddField("field_id", field_id.ToString());
			
		// The caller's delegate receives the reply; the request object is returned without further
		// setup.
		ServerWebRequest req = new ServerWebRequest (url2, wwwform, ServerComWork.hsHeader,
		                                             dlgt, ServerConst.RESPONSE_TYPE.SimFortressBuild, isTerminator);
		return req;
	}
}



// 砦撤去
public class SimFortressRemove {
	private const string URL = "FortressRemove.do";
	public class Response : CIResponse {
		public long m_Time; // 撤去完了時間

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
				}else{
					// Read only on success; a reply lacking "tm" throws, leaving m_Time at 0 and
					// error set.
					m_Time = System.Convert.ToInt64(dic["tm"]);
				}
			}catch(System.Exception e) {
				error = (e != null) ? e.Message : null;
			}
		}
	}
	// delegate版(CS_Connect_Commonの継承を使用せずに通信)
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id)
	{
		string url2 = ServerComWork.stBaseURL + URL;
			
		WWWForm wwwform = new WWWForm();
		wwwform.AddField("field_id", field_id.ToString());
			
		// Uses the same response type tag as the build cancel request.
		ServerWebRequest req = new ServerWebRequest (url2, wwwform, ServerComWork.hsHeader,
		                                             dlgt, ServerConst.RESPONSE_TYPE.SimFortressBuild, isTerminator);
		return req;
	}
}


// 砦撤去キャンセル(レスポンスなし)
public class SimFortressRemoveCancel {
	private const string URL = "FortressRemoveCancel.do";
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
				// As in the other responses, a parse exception sets only error and leaves res_code
				// at 0.
				error = (e != null) ? e.Message : null;
			}
		}
	}
	// delegate版(CS_Connect_Commonの継承を使用せずに通信)
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int field_id)
	{
		string url2 = ServerComWork.stBaseURL + URL;
			
		WWWForm wwwform = new WWWForm();
		wwwform.AddField("field_id", field_id.ToString());
			
		ServerWebRequest req = new ServerWebRequest (url2, wwwform, ServerComWork.hsHeader,
		                                             dlgt, ServerConst.RESPONSE_TYPE.SimFortressBuild, isTerminator);
		return req;
	}
}
