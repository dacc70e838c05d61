using UnityEngine;

public class SimReportBattleDetail
{
	/// <summary>
	/// Asks for one battle of a report. list_type (the list it was opened from, see
	/// ReportContextScript.ListType) and type (the report type) are sent only when given (not
	/// -1); with them the reply also names the previous and next battles of that list, and with
	/// report_id 0 they select the report.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int report_id, int list_type, int type)
	{
		string req_url = ServerComWork.stBaseURL + "ReportBattleDetail.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField("report_id", report_id);
		if (list_type >= 0)
		{
			form.AddField("list_type", list_type);
		}
		if (type >= 0)
		{
			form.AddField("type", type);
		}

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimReportBattleDetail, isTerminator);
	}
}
