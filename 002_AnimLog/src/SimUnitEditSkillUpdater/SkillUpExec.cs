using UnityEngine;

namespace SimUnitEditSkillUpdater
{
	// スキル強化の実行
	public class SkillUpExec
	{
		/// <summary>
		/// Raises the skill of the given slot (0-based) of the base monster with the materials
		/// (their unique ids, comma separated), which are used up; use_cp pays in CP, else in DP.
		/// </summary>
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt,
		                                            long u_id, string add_u_ids, int skill_idx, bool use_cp)
		{
			string url = ServerComWork.stBaseURL + "SkillUpExec.do";
			WWWForm form = new WWWForm();
			form.AddField("u_id", u_id.ToString());
			form.AddField("add_u_ids", add_u_ids);
			form.AddField("skill_idx", skill_idx.ToString());
			form.AddField("use_cp", use_cp ? GameDef.SKILL_COMBINE_USE_CP : GameDef.SKILL_COMBINE_USE_DP);

			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimUnitEditSkillUpdater, isTerminator, errDlgt);
		}
	}
}
