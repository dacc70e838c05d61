/*
 * Configures the leader's five buttons from the management data and wires each one to a tap method
 * by name. It shows a countdown while a leader change is pending and runs the confirm flow that
 * dismisses a sub-leader. Update keeps the countdown text current and exits the app once the time
 * is up. The leader-change and sub-leader-selection taps pass a menu request, an execute request
 * and a window name to CoMemberSelectExecFlow.
 */
using System.Collections;
using System.Collections.Generic;
using AllianceNS;
using ServerDataDefine;
using UnityEngine;

[AddComponentMenu("")]
//================================================================
//================================================================
public class AllianceManagePanelAllianceScript : AllianceManagePanelAllianceCommonScript
{
	/// <summary>
	/// Shows the pending successor's name and the remaining time. It is visible only while a leader
	/// change is pending.
	/// </summary>
	public SimpleSpriteSystemFont m_TextLeaderChangeTime;

	//-----------------------
	protected CNetLeaderMenu		m_NetLeaderMenu = new CNetLeaderMenu();
	/// <summary>
	/// The menu and set or change objects are handed to the member-select flow. The clear object is
	/// sent directly by CoSubleaderDismissalFlow.
	/// </summary>
	protected CNetLeaderChangeReq	m_NetLeaderChangeReq = new CNetLeaderChangeReq();
	protected CNetSubleaderMenu		m_NetSubleaderMenu = new CNetSubleaderMenu();
	protected CNetSubleaderSet		m_NetSubleaderSet = new CNetSubleaderSet();
	protected CNetSubleaderClear	m_NetSubleaderClear = new CNetSubleaderClear();
	//-----------------------
	protected long m_RemainingSeconds = -1;
	//===============================================
	//関数郡
	//===============================================
	public override void Setup( SIM_AllianceManage _sim_data )
	{
		// Example: with member_num 1, buttons 1 to 3 (leader change, sub-leader and banish) are
		// disabled and button 4 is enabled. With 2 or more it is the other way round.
		bool bDisableButtons123 = ( _sim_data.member_num <= 1 ) ? true : false;
		
		bool bLeaderChange = ( _sim_data.is_leader_change != (int)eAllianceManageTB_Status.NOT ) ? true : false;
		
		base.Setup( _sim_data );

		m_Button1.methodToInvoke = "TapLeader";
		// Leader change is possible only with more than one member and no change already pending.
		SetButtonState( m_Button1, ( bDisableButtons123==false && bLeaderChange==false ) ? true : false );
		
		// Cleared to -1 so that a countdown from an earlier Setup is not carried over. Update
		// polls only while this value is above zero.
		m_RemainingSeconds = -1;
		m_TextLeaderChangeTime.gameObject.SetActive(bLeaderChange);
		if( bLeaderChange ){
			SetLeaderChangeTM(m_SimData.leader_change_tm);
		}

		m_Button2.methodToInvoke = "TapSubleader";
		SetButtonState( m_Button2, ( bDisableButtons123==false ) ? true : false );
		
		if( _sim_data.subleader_exist != (int)eAllianceManageTB_Status.NOT ){
			// The label depends on whether a sub-leader exists. The same flag decides in
			// TapSubleader between dismissal and selection.
			m_Button2.Text = MLTable.GetString(967);
		}
		else{
			m_Button2.Text = MLTable.GetString(966);
		}

		m_Button3.methodToInvoke = "TapBanish";
		SetButtonState( m_Button3, ( bDisableButtons123==false ) ? true : false );

		m_Button4.methodToInvoke = "TapEstrangement";
		// Button 4 uses the opposite condition to buttons 1 to 3, so it is enabled only when the
		// leader is the sole member.
		SetButtonState( m_Button4, ( bDisableButtons123==true ) ? true : false );

		m_Button5.methodToInvoke = "TapRecruit";
	}
	//--------------------------------------------------------------------
	private void Update()
	{
		// Polls only while time remains. When there is no pending change the value stays -1, and
		// after expiry the app has already exited.
		if( m_RemainingSeconds > 0 ){
			SetLeaderChangeTM(m_SimData.leader_change_tm);
		}
	}
	//--------------------------------------------------------------------
	private void SetLeaderChangeTM(int _change_tm)
	{
		// The text is rebuilt only when the second count changes, not on every frame. Example: at
		// 90 seconds it shows the name with the formatted 90; at 0 or below the app exits before
		// any text is written.
		long sec = ServerWebAccessMain.GetSecondsRemaining(_change_tm);
		if( m_RemainingSeconds != sec ){
			m_RemainingSeconds = sec;
			if( m_RemainingSeconds <= 0 ){
				// 引継ぎ期限が切れたので強制終了
				m_AppScript.Exit();
				return;
			}
			m_TextLeaderChangeTime.m_Text = m_SimData.leader_change_name + "(" + ServerWebAccessMain.GetStringFromSecond(sec) + ")";
			m_TextLeaderChangeTime.SetText();
		}
	}
	//--------------------------------------------------------------------
	private void TapLeader()
	{
		// Passes the leader menu request, the change request and the window name to the shared
		// member-select flow.
		StartCoroutine( CoMemberSelectExecFlow( m_NetLeaderMenu, m_NetLeaderChangeReq, "AlcWindow_ChangeLeader" ) );
	}
	//--------------------------------------------------------------------
	private void TapSubleader()
	{
		// With no sub-leader the button selects one; with one it runs the dismissal confirm
		// instead.
		if( m_SimData.subleader_exist == (int)eAllianceManageTB_Status.NOT ){
			StartCoroutine( CoMemberSelectExecFlow( m_NetSubleaderMenu, m_NetSubleaderSet, "AlcWindow_ChangeSubleader" ) );
		}
		else{
			StartCoroutine( CoSubleaderDismissalFlow() );
		}
	}
	//--------------------------------------------------------------------
	private IEnumerator CoSubleaderDismissalFlow()
	{
		// Confirm dialog for dismissal. A CANCEL or CLOSE answer stops the flow; any other answer
		// sends the clear request and reloads.
		GameObject window = CreateChildWindow( "AlcWindow_Confirm" );
		if( window == null ){
			yield break;
		}
		
		SceneManager.AppendSceneRoot( window );
		
		GenericWindow gWnd = window.GetComponentInChildren<GenericWindow>();
		AllianceWindowBaseScript script = window.GetComponent<AllianceWindowBaseScript>();
		// If the window lacks either component, the flow ends without sending the clear request.
		if( gWnd==null || script==null ){
			yield break;
		}

		gWnd.m_Text = MLTable.GetString(343);

		while( script.Status == AllianceWindowBaseScript.STATUS.OPEN ){
			yield return null;
		}
		
		AllianceWindowBaseScript.STATUS status = script.Status;
		GameObject.Destroy( window );
		
		switch( status ){
		case AllianceWindowBaseScript.STATUS.CANCEL:
		case AllianceWindowBaseScript.STATUS.CLOSE:
			yield break;
		default:
			break;
		}

		// The reload runs after the clear request whatever its result, so the panel shows the
		// server's current state.
		yield return StartCoroutine( m_AppScript.m_NetAccess.Access( m_NetSubleaderClear ) );
		yield return StartCoroutine( CoRestart() );
	}
	//--------------------------------------------------------------------
}
