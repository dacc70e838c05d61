using UnityEngine;

public class SimReportUserReportList
{
	/// <summary>
	/// Asks for one page of the player's own reports of the given list type. The search filters
	/// are optional: a name (name_type 0 = none) and a coordinate (coord_type 0 = none).
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int type, int page,
	                                            int name_type, string name, int coord_type, int x, int y)
	{
		string req_url = ServerComWork.stBaseURL + "UserReportList.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField("type", type);
		form.AddField("page", page);
		if (name_type != 0)
		{
			form.AddField("name_type", name_type);
			form.AddField("name", (name != null) ? name : string.Empty);
		}
		if (coord_type != 0)
		{
			form.AddField("coord_type", coord_type);
			form.AddField("x", x);
			form.AddField("y", y);
		}

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimReportUserReportList, isTerminator);
	}
}
