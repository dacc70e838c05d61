/*
 * Member variant of the panel: after base setup, button 1 calls TapLeave and button 2 calls
 * TapEstrangement.
 */
using UnityEngine;


[AddComponentMenu("")]
public class AllianceManagePanelAllianceMemberScript : AllianceManagePanelAllianceCommonScript
{
	public override void
	Setup(SIM_AllianceManage _sim_data)
	{
		base.Setup(_sim_data);
		m_Button1.methodToInvoke = "TapLeave";
		m_Button2.methodToInvoke = "TapEstrangement";
	}
}
