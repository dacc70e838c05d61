using UnityEngine;

namespace SimUnitEditUpdater
{
	// 将軍のユニット解除
	public class CommanderUnitClear
	{
		/// <summary>
		/// Takes the commander of the given unique id out of the unit it leads.
		/// </summary>
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt,
		                                            long u_id)
		{
			string url = ServerComWork.stBaseURL + "CommanderUnitClear.do";
			WWWForm form = new WWWForm();
			form.AddField("u_id", u_id.ToString());

			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimUnitEditUpdater, isTerminator, errDlgt);
		}
	}
}
