using System;
using System.Collections.Generic;

namespace UnitEditUpdater
{
	/// <summary>
	/// MonsterUnitSet.do with the card's unique id and the unit slot it was dropped on. On success
	/// the screen's data takes over the reply (the units and the cards whose state changed), then
	/// okAction gets the user data back and the shown layout is built again; on a refusal
	/// cancelAction does.
	/// </summary>
	public class MonsterUnitSet : Base
	{
		private UnitEditCommonDefine.UserData m_UserData;

		public MonsterUnitSet(ServerWebRequest.ErrorDelegate errorDelegate, Action<UnitEditCommonDefine.UserData> okAction, Action<UnitEditCommonDefine.UserData> cancelAction, UnitEditCommonDefine.UserData userData)
		: base("MonsterUnitSet", "monster_unit_set", errorDelegate)
		{
			m_UserData = userData;

			SuccessAction += (Dictionary<string, object> dict) => {
				if (UnitEditApplicationScript.DataBase != null) {
					UnitEditApplicationScript.DataBase.updateFromReply(dict);
				}
				if (okAction != null) {
					okAction(m_UserData);
				}
				UnitEditApplicationScript.RefreshLayout();
			};
			FailureAction += (Dictionary<string, object> dict) => {
				if (cancelAction != null) {
					cancelAction(m_UserData);
				}
			};

			setup();
		}

		protected override ServerWebRequest requestDelegate(ServerWebRequest.ResponseDelegate responseDelegate, ServerWebRequest.ErrorDelegate errorDelegate)
		{
			return SimUnitEditUpdater.MonsterUnitSet.CallDelegate(true, responseDelegate, errorDelegate,
				m_UserData.cardData.GetUniqId().u_id,
				m_UserData.unitFormData.fieldId,
				m_UserData.unitFormData.unitIndex,
				m_UserData.unitFormData.position);
		}
	}
}
