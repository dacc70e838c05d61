using UnityEngine;

namespace SimUnitEditUpdater
{
	// 将軍覚醒の一覧
	public class CommanderAwakeList
	{
		/// <summary>
		/// Asks for the commander awakening menu: CP, DP, the awake items and each commander's
		/// prices and rates.
		/// </summary>
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt)
		{
			string url = ServerComWork.stBaseURL + "CommanderAwakeList.do";
			WWWForm form = new WWWForm();

			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimUnitEditUpdater, isTerminator, errDlgt);
		}
	}
}
