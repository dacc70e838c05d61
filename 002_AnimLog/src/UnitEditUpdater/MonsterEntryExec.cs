/*
 * Stores the entry parameters and registers reply handlers, then calls setup(). The fields are
 * read only later, when UnitEditNetwork invokes requestDelegate, so they must be set before
 * setup().
 */
using System;
using System.Collections.Generic;

namespace UnitEditUpdater
{
	/// <summary>
	/// MonsterEntryExec.do: enters a unit in an arena. On success the screen's data takes over the
	/// reply (its telop) before successAction; on a refusal failureAction runs.
	/// </summary>
	public class MonsterEntryExec : Base
	{
		private int m_FieldId;
		private int m_UnitIndex;
		private int m_FieldMode;

		public MonsterEntryExec(ServerWebRequest.ErrorDelegate errorDelegate, Action successAction, Action failureAction, int fieldId, int unitIndex, int fieldMode)
		: base("MonsterEntryExec", "monster_entry_exec", errorDelegate)
		{
			m_FieldId = fieldId;
			m_UnitIndex = unitIndex;
			m_FieldMode = fieldMode;

			SuccessAction += (Dictionary<string, object> dict) => {
				if (UnitEditApplicationScript.DataBase != null) {
					UnitEditApplicationScript.DataBase.updateFromReply(dict);
					// The telop is read after updateFromReply, so it comes from this reply's
					// merged data.
					InformationBarGlobalScript.pushTelop(UnitEditApplicationScript.DataBase.GetSimTelop());
				}
				// successAction still runs when DataBase is null, only without the merge and
				// telop.
				if (successAction != null) {
					successAction();
				}
			};
			// The refusal reply is dropped here, since failureAction takes no arguments.
			FailureAction += (Dictionary<string, object> dict) => {
				if (failureAction != null) {
					failureAction();
				}
			};

			setup();
		}

		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
		{
			return SimUnitEditUpdater.MonsterEntryExec.CallDelegate(true, responseDelegate, errorDelegate, m_FieldId, m_UnitIndex, m_FieldMode);
		}
	}
}
