using UnityEngine;

namespace SimUnitEditUpdater
{
	// モンスターのステータスポイントの割り振り
	public class MonsterStatusUp
	{
		/// <summary>
		/// Puts status points of the monster of the given unique id into its attack, defense,
		/// intelligence and agility; together they may not pass the points it has left.
		/// </summary>
		public static ServerWebRequest CallDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, ServerWebRequest.ErrorDelegate errDlgt,
		                                            long u_id, int attack, int defense, int intelli, int agility)
		{
			string url = ServerComWork.stBaseURL + "MonsterStatusUp.do";
			WWWForm form = new WWWForm();
			form.AddField("u_id", u_id.ToString());
			form.AddField("attack", attack.ToString());
			form.AddField("defense", defense.ToString());
			form.AddField("intelli", intelli.ToString());
			form.AddField("agility", agility.ToString());

			return new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimUnitEditUpdater, isTerminator, errDlgt);
		}
	}
}
