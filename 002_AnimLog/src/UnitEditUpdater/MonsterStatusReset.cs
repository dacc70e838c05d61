using System;
using System.Collections.Generic;

namespace UnitEditUpdater
{
	/// <summary>
	/// Resets a monster's status points. On success the screen's data takes over the reply (the
	/// monster with its points given back, the CP left and the telop) before the success action.
	/// </summary>
	public class MonsterStatusReset : Base
	{
		private long u_id;

		public MonsterStatusReset(ServerWebRequest.ErrorDelegate errorDelegate, Action successAction, Action failureAction, long _u_id)
		: base("MonsterStatusReset", "monster_status_reset", errorDelegate)
		{
			u_id = _u_id;

			SuccessAction += (Dictionary<string, object> dict) => {
				if (UnitEditApplicationScript.DataBase != null) {
					UnitEditApplicationScript.DataBase.updateFromReply(dict);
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
			return SimUnitEditUpdater.MonsterStatusReset.CallDelegate(true, responseDelegate, errorDelegate, u_id);
		}
	}
}
