/*
 * Configures the sub-leader's buttons as leave, estrangement, banish and recruit, wiring each one
 * by method name. Only banish has its enabled state set here, and it depends on the member count.
 */
using AllianceNS;
using ServerDataDefine;
using UnityEngine;

[AddComponentMenu("")]
//================================================================
//================================================================
public class AllianceManagePanelAllianceSubLeaderScript : AllianceManagePanelAllianceCommonScript
{
	//===============================================
	//関数郡
	//===============================================
	public override void Setup( SIM_AllianceManage _sim_data )
	{
		// Example: member_num 2 disables banish, while 3 or more enables it. The threshold is one
		// higher than on the leader panel.
		bool bDisableButtons123 = ( _sim_data.member_num <= 2 ) ? true : false;

		base.Setup( _sim_data );

		m_Button1.methodToInvoke = "TapLeave";

		m_Button2.methodToInvoke = "TapEstrangement";

		m_Button3.methodToInvoke = "TapBanish";
		SetButtonState( m_Button3, ( bDisableButtons123==false ) ? true : false );

		m_Button5.methodToInvoke = "TapRecruit";
	}
}
