using UnityEngine;

public class SimReportUserReportLook
{
	/// <summary>
	/// Marks one of the player's own reports as read; the list type and page say where it was
	/// opened from.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int report_id, int type, int page)
	{
		string req_url = ServerComWork.stBaseURL + "UserReportLook.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField("report_id", report_id);
		form.AddField("type", type);
		form.AddField("page", page);

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimReportUserReportLook, isTerminator);
	}
}
