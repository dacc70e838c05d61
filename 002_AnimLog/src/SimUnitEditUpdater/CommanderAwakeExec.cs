using UnityEngine;

namespace SimUnitEditUpdater
{
	// 将軍覚醒の実行
	public class CommanderAwakeExec
	{
		/// <summary>
		/// Awakens the commander with the given unique id, paying in CP (use_cp) or DP; is_retry
		/// marks the paid retry offered after a failure.
		/// </summary>
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt,
		                                            long commander_unique_id, bool use_cp, bool is_retry)
		{
			string url = ServerComWork.stBaseURL + "CommanderAwakeExec.do";
			WWWForm form = new WWWForm();
			form.AddField("u_id", commander_unique_id.ToString());
			form.AddField("use_cp", use_cp ? "1" : "0");
			form.AddField("is_retry", is_retry ? "1" : "0");

			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimUnitEditUpdater, isTerminator, errDlgt);
		}
	}
}
