using UnityEngine;

namespace SimUnitEditUpdater
{
	// ユニットの自動編成
	public class MonsterUnitAutoSet
	{
		/// <summary>
		/// Lets the server fill a unit (unit_idx) of the field: a commander when none leads it and
		/// free monsters on its empty positions.
		/// </summary>
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt,
		                                            int field_id, int unit_idx)
		{
			string url = ServerComWork.stBaseURL + "MonsterUnitAutoSet.do";
			WWWForm form = new WWWForm();
			form.AddField("field_id", field_id.ToString());
			form.AddField("unit_idx", unit_idx.ToString());

			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimUnitEditUpdater, isTerminator, errDlgt);
		}
	}
}
