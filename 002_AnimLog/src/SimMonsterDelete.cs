using UnityEngine;

public class SimMonsterDelete
{
	/// <summary>
	/// Deletes (releases) the owned monster with the given unique id.
	/// </summary>
	public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int u_id)
	{
		string req_url = ServerComWork.stBaseURL + "MonsterDelete.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField("u_id", u_id);

		return new ServerWebRequest(req_url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimMonsterDelete, isTerminator);
	}
}
