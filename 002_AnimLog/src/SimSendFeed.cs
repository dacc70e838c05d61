/*
 * Builds the SendFeed.do request and checks its reply. callDelegate posts each id from send_feed
 * as a repeated "send" field and each id from delete_feed as a repeated "del" field.
 * Response.Parse reads res_code and, when it is nonzero, copies it and the prepared error_msg into
 * the response. A zero code changes nothing.
 */
using System;
using System.Collections.Generic;

public class SimSendFeed
{
	public class Response : CIResponse
	{
		public Response()
		{
			this.res_code = 0;
			this.error = string.Empty;
		}

		public void Parse(string jstr)
		{
			try
			{
				ServerSimpleJSON json = new ServerSimpleJSON(jstr, true);
				Dictionary<string, object> table = json.parse();
				int res_code = Convert.ToInt32(table["res_code"]);
				if (res_code != 0)
				{
					this.res_code = res_code;
					this.error = ServerUtility.PrepareErrorMessage(Convert.ToString(table["error_msg"]));
					return;
				}
			}
			catch (System.Exception e)
			{
				if (e != null)
				{
					// Any parse or conversion failure keeps res_code as it was and stores only the
					// exception message.
					error = e.Message;
				}
				else
				{
					error = null;
				}
			}
		}
	};

	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, long[] send_feed = null, long[] delete_feed = null)
	{
		string req_url = ServerComWork.stBaseURL + "SendFeed.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		// Either array may be null, which adds no fields, so the form can go out empty.
		if (send_feed != null)
		{
			foreach (long feedId in send_feed)
			{
				form.AddField("send", feedId.ToString());
			}
		}
		if (delete_feed != null)
		{
			foreach (long feedId in delete_feed)
			{
				form.AddField("del", feedId.ToString());
			}
		}

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimSendFeed, isTerminator);
	}
}
