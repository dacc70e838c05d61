/*
 * Shows the leader panel or the member panel, hiding the other, according to the app script's
 * m_is_leader flag each time Tap runs.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AllianceLeaderMemberSelectScript : MonoBehaviour
{
	public AllianceManageAppScript	m_AppScript;
	public UIPanel					m_PanelLeader;
	public UIPanel					m_PanelMember;
	
	public void
	Tap()
	{
		if( m_AppScript.m_is_leader ){
			m_PanelLeader.gameObject.SetActive( true );
			m_PanelMember.gameObject.SetActive( false );
		} else {
			m_PanelMember.gameObject.SetActive( true );
			m_PanelLeader.gameObject.SetActive( false );
		}
	}
}
