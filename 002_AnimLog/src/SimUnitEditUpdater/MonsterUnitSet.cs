using UnityEngine;

namespace SimUnitEditUpdater
{
	// モンスターのユニット配置
	public class MonsterUnitSet
	{
		/// <summary>
		/// Puts the monster of the given unique id in a slot (position) of a unit (unit_idx) of the
		/// field; what stood in that slot goes back to where the monster came from.
		/// </summary>
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt,
		                                            long u_id, int field_id, int unit_idx, int position)
		{
			string url = ServerComWork.stBaseURL + "MonsterUnitSet.do";
			WWWForm form = new WWWForm();
			form.AddField("u_id", u_id.ToString());
			form.AddField("field_id", field_id.ToString());
			form.AddField("unit_idx", unit_idx.ToString());
			form.AddField("position", position.ToString());

			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimUnitEditUpdater, isTerminator, errDlgt);
		}
	}
}
