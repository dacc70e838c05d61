using UnityEngine;

namespace SimUnitEditUpdater
{
	// スキル強化の素材一覧 (プレゼント)
	public class SkillUpPresentList
	{
		/// <summary>
		/// Sets the monster of the given unique id as the base of a skill up and asks for one page of
		/// the monsters in the presents that can be its materials.
		/// </summary>
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt,
		                                            long u_id, int page)
		{
			string url = ServerComWork.stBaseURL + "SkillUpPresentList.do";
			WWWForm form = new WWWForm();
			form.AddField("u_id", u_id.ToString());
			form.AddField("page", page.ToString());

			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimUnitEditUpdater, isTerminator, errDlgt);
		}
	}
}
