using System;
using System.Collections.Generic;

namespace UnitEditUpdater
{
	/// <summary>
	/// MonsterUnitAutoSet.do: the server fills a unit. On success the screen's data takes over the
	/// reply (the units and the cards whose state changed) and the shown layout is built again,
	/// then successAction runs; on a refusal failureAction does.
	/// </summary>
	public class MonsterUnitAutoSet : Base
	{
		private int m_FieldId;
		private int m_UnitIndex;

		public MonsterUnitAutoSet(ServerWebRequest.ErrorDelegate errorDelegate, Action successAction, Action failureAction, int fieldId, int unitIndex)
		: base("MonsterUnitAutoSet", "monster_unit_auto_set", errorDelegate)
		{
			m_FieldId = fieldId;
			m_UnitIndex = unitIndex;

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
			return SimUnitEditUpdater.MonsterUnitAutoSet.CallDelegate(true, responseDelegate, errorDelegate, m_FieldId, m_UnitIndex);
		}
	}
}
