using System;
using System.Collections.Generic;

namespace UnitEditUpdater
{
	/// <summary>
	/// Makes the base monster learn the skill of the material (SkillLearnExec.do); the success or
	/// the failure action gets the reply.
	/// </summary>
	public class SkillLearnExec : Base
	{
		private long u_id;
		private long add_u_id;
		private bool use_cp;

		public SkillLearnExec(ServerWebRequest.ErrorDelegate errorDelegate, Action<Dictionary<string, object>> successAction, Action<Dictionary<string, object>> failureAction,
		                      long _u_id, long _add_u_id, bool _use_cp)
		: base("SkillLearnExec", "skill_learn_exec", errorDelegate)
		{
			u_id = _u_id;
			add_u_id = _add_u_id;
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
			return SimUnitEditSkillUpdater.SkillLearnExec.CallDelegate(true, responseDelegate, errorDelegate, u_id, add_u_id, use_cp);
		}
	}
}
