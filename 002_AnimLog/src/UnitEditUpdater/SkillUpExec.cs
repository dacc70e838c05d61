/*
 * Sends a skill-up of base monster u_id, using the material ids, the skill index and a CP flag.
 * The fields are read only when UnitEditNetwork invokes the request delegate. The caller's
 * handlers get the raw reply.
 */
using System;
using System.Collections.Generic;

namespace UnitEditUpdater
{
	/// <summary>
	/// Raises a skill of the base monster with the materials (SkillUpExec.do); the success or the
	/// failure action gets the reply.
	/// </summary>
	public class SkillUpExec : Base
	{
		private long u_id;
		private string add_u_ids;
		private int skill_idx;
		private bool use_cp;

		public SkillUpExec(ServerWebRequest.ErrorDelegate errorDelegate, Action<Dictionary<string, object>> successAction, Action<Dictionary<string, object>> failureAction,
		                   long _u_id, long[] _add_u_ids, int _skill_idx, bool _use_cp)
		: base("SkillUpExec", "skill_up_exec", errorDelegate)
		{
			u_id = _u_id;
			// Joins the ids with commas, so {12, 34} becomes "12,34" and an empty array gives an
			// empty string; a null array throws here.
			add_u_ids = string.Join(",", _add_u_ids);
			skill_idx = _skill_idx;
			use_cp = _use_cp;

			if (successAction != null) {
				SuccessAction += successAction;
			}
			if (failureAction != null) {
				FailureAction += failureAction;
			}

			setup();
		}

		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
		{
			return SimUnitEditSkillUpdater.SkillUpExec.CallDelegate(true, responseDelegate, errorDelegate, u_id, add_u_ids, skill_idx, use_cp);
		}
	}
}
