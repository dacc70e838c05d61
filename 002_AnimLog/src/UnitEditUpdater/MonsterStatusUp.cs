using System;
using System.Collections.Generic;

namespace UnitEditUpdater
{
	/// <summary>
	/// Shares out a monster's status points. On success the screen's data takes over the reply (the
	/// monster with its points, and the telop) and the shown layout is built again, then the success
	/// action runs; on a refusal the failure action does.
	/// </summary>
	public class MonsterStatusUp : Base
	{
		private long u_id;
		private int[] m_Points;

		public MonsterStatusUp(ServerWebRequest.ErrorDelegate errorDelegate, Action successAction, Action failureAction, long _u_id, int attack, int defense, int intelli, int agility)
		: base("MonsterStatusUp", "monster_status_up", errorDelegate)
		{
			u_id = _u_id;
			m_Points = new int[] { attack, defense, intelli, agility };

			SuccessAction += (Dictionary<string, object> dict) => {
				if (UnitEditApplicationScript.DataBase != null) {
					UnitEditApplicationScript.DataBase.updateFromReply(dict);
					UnitEditApplicationScript.RefreshLayout();
				}
				if (successAction != null) {
					successAction();
				}
			};
			FailureAction += (Dictionary<string, object> dict) => {
				if (failureAction != null) {
					failureAction();
				}
			};

			setup();
		}

		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
		{
			return SimUnitEditUpdater.MonsterStatusUp.CallDelegate(true, responseDelegate, errorDelegate, u_id, m_Points[0], m_Points[1], m_Points[2], m_Points[3]);
		}
	}
}
