/*
 * Alliance request screen that, during item setup, restarts the request panel, waits for it to
 * settle, and then shows the relation tab only to alliance leaders or sub-leaders.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// AllianceRequestAppScript
[AddComponentMenu("")]
public class AllianceRequestAppScript : AllianceSubAppBaseScript
{
  //-- <Member/Table>--
  public AllianceRequestPanelRequestScript m_PanelManageRequest;
  public AllianceRequestPanelTowerScript m_PanelManageTower;
	public AllianceRequestPanelSlaveScript m_PanelManageSlave;
  [SerializeField]
  protected UIPanelTab tabRelation;

  // Call From UI
  public void Exit(){
    TapReturn();
  }

  // Privete/Protected
  public void CheckRelationTab(){
  }

  protected override IEnumerator InitItems()
  {
    // Unity's bool conversion skips this block when the panel is unassigned or destroyed.
    if( (bool)m_PanelManageRequest ){
      m_PanelManageRequest.Restart();
      // Polls once per frame, so m_SimData is read only after the panel is back in EM_NORMAL.
      while( m_PanelManageRequest.Mode != AllianceRequestPanelBaseScript.EXEC_MODE.EM_NORMAL ){
        yield return null;
      }
      bool is_relation_authority = ((m_PanelManageRequest.m_SimData.is_leader != 0) || (m_PanelManageRequest.m_SimData.is_sub_leader != 0));
      tabRelation.gameObject.SetActive( is_relation_authority );
    }
    yield return null;
  }
}
