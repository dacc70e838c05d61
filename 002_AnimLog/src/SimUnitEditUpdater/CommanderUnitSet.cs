using UnityEngine;

namespace SimUnitEditUpdater
{
	// 将軍のユニット配置
	public class CommanderUnitSet
	{
		/// <summary>
		/// Makes the commander of the given unique id lead a unit (unit_idx) of the field; the
		/// commander that led it goes back to where this one came from.
		/// </summary>
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt,
		                                            long u_id, int field_id, int unit_idx)
		{
			string url = ServerComWork.stBaseURL + "CommanderUnitSet.do";
			WWWForm form = new WWWForm();
			form.AddField("u_id", u_id.ToString());
			form.AddField("field_id", field_id.ToString());
			form.AddField("unit_idx", unit_idx.ToString());

			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimUnitEditUpdater, isTerminator, errDlgt);
		}
	}
}
