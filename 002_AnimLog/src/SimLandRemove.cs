/*
 * Builds the land remove and land remove cancel requests and parses their replies, the same way
 * the fortress requests do. Each callDelegate posts field_id as a string to the base URL plus its
 * endpoint, binds the caller's delegate and tags the request RESPONSE_TYPE.SimFortressBuild. Each
 * Response.Parse stores a nonzero res_code with the prepared error_msg and stops; on success only
 * the remove reply reads its completion time from "tm".
 */
using UnityEngine;

// 農地撤去
public class SimLandRemove {
	private const string URL = "LandRemove.do";
	public class Response : CIResponse {
		public long m_Time; // 撤去完了時間

		/// <summary>
		/// Starts in the success state; Parse overwrites it only on a server error or an exception.
		/// </summary>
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
					// Missing "tm" throws, leaving m_Time at 0 and error set.
					m_Time = System.Convert.ToInt64(dic["tm"]);
				}
			}catch(System.Exception e) {
				// res_code stays 0 after an exception, so error must be checked too.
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
			
		// Shares the fortress build response type tag.
		ServerWebRequest req = new ServerWebRequest (url2, wwwform, ServerComWork.hsHeader,
		                                             dlgt, ServerConst.RESPONSE_TYPE.SimFortressBuild, isTerminator);
		return req;
	}
}


// 撤去キャンセル(レスポンスなし)
public class SimLandRemoveCancel {
	private const string URL = "LandRemoveCancel.do";
	public class Response : CIResponse {
		public Response() {
			res_code = (int)0;
			error    = string.Empty;
		}
		public void Parse(string jstr) {
			try{
				ServerSimpleJSON jsonobj = new ServerSimpleJSON(jstr, true);
				var dic = jsonobj.parse();
				// A reply without res_code throws here and is reported only through error.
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
