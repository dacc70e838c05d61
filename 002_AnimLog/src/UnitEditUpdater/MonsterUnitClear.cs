using System;
using System.Collections.Generic;

namespace UnitEditUpdater
{
	/// <summary>
	/// MonsterUnitClear.do with the card's unique id. On success the screen's data takes over the
	/// reply (the units and the cards whose state changed), then okAction gets the user data back;
	/// on a refusal cancelAction does.
	/// </summary>
	public class MonsterUnitClear : Base
	{
		private UnitEditCommonDefine.UserData m_UserData;

		public MonsterUnitClear(ServerWebRequest.ErrorDelegate errorDelegate, Action<UnitEditCommonDefine.UserData> okAction, Action<UnitEditCommonDefine.UserData> cancelAction, UnitEditCommonDefine.UserData userData)
		: base("MonsterUnitClear", "monster_unit_clear", errorDelegate)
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
			return SimUnitEditUpdater.MonsterUnitClear.CallDelegate(true, responseDelegate, errorDelegate,
				m_UserData.cardData.GetUniqId().u_id);
		}
	}
}
