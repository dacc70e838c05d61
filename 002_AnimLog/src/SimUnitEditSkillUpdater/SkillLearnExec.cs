using UnityEngine;

namespace SimUnitEditSkillUpdater
{
	// スキル習得の実行
	public class SkillLearnExec
	{
		/// <summary>
		/// Makes the base monster learn the skill of the material (its first), which is used up;
		/// use_cp pays in CP, else in DP.
		/// </summary>
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt,
		                                            long u_id, long add_u_id, bool use_cp)
		{
			string url = ServerComWork.stBaseURL + "SkillLearnExec.do";
			WWWForm form = new WWWForm();
			form.AddField("u_id", u_id.ToString());
			form.AddField("add_u_id", add_u_id.ToString());
			form.AddField("use_cp", use_cp ? GameDef.SKILL_COMBINE_USE_CP : GameDef.SKILL_COMBINE_USE_DP);

			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimUnitEditSkillUpdater, isTerminator, errDlgt);
		}
	}
}
