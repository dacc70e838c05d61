using UnityEngine;

namespace SimUnitEditUpdater
{
	// モンスターのユニット解除
	public class MonsterUnitClear
	{
		/// <summary>
		/// Takes the monster of the given unique id out of its unit.
		/// </summary>
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt,
		                                            long u_id)
		{
			string url = ServerComWork.stBaseURL + "MonsterUnitClear.do";
			WWWForm form = new WWWForm();
			form.AddField("u_id", u_id.ToString());

			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimUnitEditUpdater, isTerminator, errDlgt);
		}
	}
}
