/*
 * Builds a request that posts alliance_id to AllianceManageRelation.do and tags it with the
 * SimAllianceRelation response type, then returns it to the caller.
 */
using UnityEngine;

public class SimAllianceManageRelation
{
	public SimAllianceManageRelation()
	{

	}

	public static ServerWebRequest callDelegate(bool _is_terminator, ServerWebRequest.ResponseDelegate _delegate, int _alliance_id)
	{
		string url = ServerComWork.stBaseURL + "AllianceManageRelation.do";

		WWWForm form = new WWWForm();
		form.AddField("alliance_id", _alliance_id);

		ServerWebRequest sendData = new ServerWebRequest(url, form, ServerComWork.hsHeader, _delegate, ServerConst.RESPONSE_TYPE.SimAllianceRelation, _is_terminator);
		return sendData;
	}
}
