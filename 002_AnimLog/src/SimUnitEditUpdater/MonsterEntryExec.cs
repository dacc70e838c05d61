using UnityEngine;

namespace SimUnitEditUpdater
{
	// 闘技場への出場登録
	public class MonsterEntryExec
	{
		/// <summary>
		/// Enters a unit (unit_idx) of the field in an arena; field_mode says which: 10 the rank
		/// arena, 0 the public battle, 2 the free battle.
		/// </summary>
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt,
		                                            int field_id, int unit_idx, int field_mode)
		{
			string url = ServerComWork.stBaseURL + "MonsterEntryExec.do";
			WWWForm form = new WWWForm();
			form.AddField("field_id", field_id.ToString());
			form.AddField("unit_idx", unit_idx.ToString());
			form.AddField("field_mode", field_mode.ToString());

			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimUnitEditUpdater, isTerminator, errDlgt);
		}
	}
}
