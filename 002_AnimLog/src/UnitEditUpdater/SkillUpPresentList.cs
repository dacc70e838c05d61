using System;
using System.Collections.Generic;

namespace UnitEditUpdater
{
	/// <summary>
	/// SkillUpPresentList.do with the base card's unique id and the page of the presents. On
	/// success the screen's data sets the base of the synthesis and takes over the reply (the
	/// materials), then okAction gets the user data back and the shown layout is built
	/// again; on a refusal cancelAction does.
	/// </summary>
	public class SkillUpPresentList : Base
	{
		private UnitEditCommonDefine.UserData m_UserData;
		private int m_Page;

		public SkillUpPresentList(ServerWebRequest.ErrorDelegate errorDelegate, Action<UnitEditCommonDefine.UserData> okAction, Action<UnitEditCommonDefine.UserData> cancelAction, UnitEditCommonDefine.UserData userData, int page)
		: base("SkillUpPresentList", "skill_up_present_list", errorDelegate)
		{
			m_UserData = userData;
			m_Page = page;

			SuccessAction += (Dictionary<string, object> dict) => {
				if (UnitEditApplicationScript.DataBase != null) {
					UnitEditApplicationScript.DataBase.updateFromReply(dict);
					UnitEditApplicationScript.DataBase.SetBaseMonster(m_UserData.unitFormData.networkType, m_UserData.cardData.GetUniqId());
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
			return SimUnitEditUpdater.SkillUpPresentList.CallDelegate(true, responseDelegate, errorDelegate,
				m_UserData.cardData.GetUniqId().u_id,
				m_Page);
		}
	}
}
