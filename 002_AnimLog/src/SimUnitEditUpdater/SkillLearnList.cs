using UnityEngine;

namespace SimUnitEditUpdater
{
	// スキル習得の素材一覧
	public class SkillLearnList
	{
		/// <summary>
		/// Sets the monster of the given unique id as the base of a skill learning and asks for the
		/// owned monsters that can teach it a skill.
		/// </summary>
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt,
		                                            long u_id)
		{
			string url = ServerComWork.stBaseURL + "SkillLearnList.do";
			WWWForm form = new WWWForm();
			form.AddField("u_id", u_id.ToString());

			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimUnitEditUpdater, isTerminator, errDlgt);
		}
	}
}
