/*
 * Drives the alliance-management screen. InitItems restarts the alliance panel, waits until its
 * mode reaches EM_NORMAL, and derives from the fetched data whether the user has leader or
 * sub-leader authority. It then calls Setup, which taps the alliance panel. Estrangement and
 * Profile each store a flag or user id globally before switching scene.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("")]
public class AllianceManageAppScript : AllianceSubAppBaseScript
{
	public AllianceManagePanelAllianceRootScript	m_PanelManageAlliance;
	public AllianceManagePanelTowerScript			m_PanelManageTower;
	public AllianceManagePanelSlaveRootScript		m_PanelManageSlave;
	
	[HideInInspector] public bool					m_is_leader;
	[HideInInspector] public bool					m_is_sub_leader;
	[HideInInspector] public bool					is_relation_authority;
	
	public void Exit() { TapReturn(); }
	
	void Setup()
	{
		m_PanelManageAlliance.Tap();
	}
	
	// 離脱（HomeSelectへ）
	public void
	Estrangement()
	{
		AppGlobal.SetAreaSelectEstrangement(true);
		NextScene("HomeSelect");
	}
	
	public void
	Profile( int user_id )
	{
		AppGlobal.SetUserIDForProfile( user_id );
		NextScene( "ProfileTop" );
	}
	
	protected override IEnumerator
	InitItems()
	{
		if (m_PanelManageAlliance) {
			m_PanelManageAlliance.Restart();

			while (m_PanelManageAlliance.Mode != AllianceManagePanelBaseScript.EXEC_MODE.EM_NORMAL) {
				yield return null;
			}
			
			// Either flag being nonzero grants authority; only both being zero means none.
			is_relation_authority = (m_PanelManageAlliance.m_SimData.is_leader != 0) || (m_PanelManageAlliance.m_SimData.is_sub_leader != 0);
		}

		Setup();
		yield return null;
	}
}
