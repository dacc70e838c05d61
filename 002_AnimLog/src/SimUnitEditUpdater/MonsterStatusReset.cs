using UnityEngine;

namespace SimUnitEditUpdater
{
	// モンスターのステータスポイントのリセット
	public class MonsterStatusReset
	{
		/// <summary>
		/// Gives back every status point put in the monster of the given unique id, for the CP
		/// that MonsterView.do's status_reset_use_cp states.
		/// </summary>
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt,
		                                            long u_id)
		{
			string url = ServerComWork.stBaseURL + "MonsterStatusReset.do";
			WWWForm form = new WWWForm();
			form.AddField("u_id", u_id.ToString());

			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimUnitEditUpdater, isTerminator, errDlgt);
		}
	}
}
