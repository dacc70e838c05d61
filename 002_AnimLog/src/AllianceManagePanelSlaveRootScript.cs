/*
 * Shows the alliance's subordinate alliances one page at a time in a scroll list. CoRestart is the
 * single loader: it clears the list, fetches m_Page through CNetManageSlave, builds one row per
 * entry, and moves m_Mode from EM_INIT to EM_NORMAL, or to EM_ERROR when the request fails. Paging
 * taps act only in EM_NORMAL, and each one reloads. A confirmed release sends
 * CNetManageSlaveRelease and then reloads. m_SimData keeps the last page so TapNext can compare
 * against page_max.
 */
using System.Collections;
using System.Collections.Generic;
using AllianceNS;
using UnityEngine;

[AddComponentMenu("")]

/// <summary>
/// Tab panel listing the alliance's subordinate alliances, a page at a time. The leader's rows
/// can also release a subordinate (after a confirmation); everyone else's rows only jump to it.
/// </summary>
public class AllianceManagePanelSlaveRootScript : AllianceManagePanelSelectBaseScript
{
	private static readonly string PrefabPath = "SIM/Alliance/AllianceManage/Prefabs/";

	public SIM_AllianceManageSlave m_SimData;

	public UIScrollList			m_ScrollList;
	public ArrowSliderScript	m_Slider;
	// リーダー用（解放ボタン付き）とメンバー用の行
	public GameObject			m_PrefabSlave;
	public GameObject			m_PrefabSlaveMember;
	public SpriteText			m_TextPage;

	/// <summary>
	/// Both request objects are reused for every load and release; Init overwrites their parameters
	/// before each send.
	/// </summary>
	protected CNetManageSlave			m_NetManageSlave = new CNetManageSlave();
	protected CNetManageSlaveRelease	m_NetSlaveRelease = new CNetManageSlaveRelease();

	// 表示中のページ（1から）
	protected int m_Page = 1;
	//===============================================
	//関数郡
	//===============================================
	public void Restart()
	{
		StartCoroutine( CoRestart() );
	}
	//--------------------------------------------------------------------
	private IEnumerator CoRestart()
	{
		// Stays EM_INIT until the reply is handled, so TapPrev and TapNext ignore taps made during
		// a load.
		m_Mode = EXEC_MODE.EM_INIT;
		m_ScrollList.ClearList(true);

		// The viewer's own alliance: no id is sent.
		m_NetManageSlave.Init( -1, m_Page );
		yield return StartCoroutine( m_AppScript.m_NetAccess.Access( m_NetManageSlave ) );
		if( m_NetManageSlave.IsError() ){
			// The list is already cleared and EM_ERROR blocks paging; only TapSlave or another
			// Restart call loads again.
			m_Mode = EXEC_MODE.EM_ERROR;
			yield break;
		}
		m_SimData = m_NetManageSlave.ResponseData.data;
		// The page the server reports replaces the requested one, so later paging steps from the
		// page actually shown.
		m_Page = m_SimData.page;

		for( int c = 0; c<m_SimData.slaves.Length; c++ ){
			GameObject item;
			// Leaders get rows wired to both callbacks; other members' rows get only CallbackJump,
			// so they cannot start a release.
			if( m_AppScript.m_is_leader ){
				item = GameObject.Instantiate( m_PrefabSlave ) as GameObject;
				item.GetComponentInChildren<AllianceManageItemSlaveScript>().Init( m_SimData.slaves[c], CallbackJump, CallbackRelease );
			}
			else{
				item = GameObject.Instantiate( m_PrefabSlaveMember ) as GameObject;
				item.GetComponentInChildren<AllianceManageItemSlaveMemberScript>().Init( m_SimData.slaves[c], CallbackJump );
			}
			item.SetActive( true );
			m_ScrollList.AddItem( item );
		}
		if( m_TextPage != null ){
			// Shows the current page over the last page; page 2 of 5 reads 2/5.
			m_TextPage.Text = string.Format( "{0}/{1}", m_SimData.page, m_SimData.page_max );
		}
		m_Slider.AdjustSlider();

		m_Mode = EXEC_MODE.EM_NORMAL;
	}
	//--------------------------------------------------------------------
	private void CallbackJump( SIM_AllianceManageSlave.Slave data )
	{
		m_AppScript.ToSlave( data.alliance_id );
	}
	//--------------------------------------------------------------------
	private void CallbackRelease( SIM_AllianceManageSlave.Slave data )
	{
		StartCoroutine( CoReleaseFlow( data ) );
	}
	//--------------------------------------------------------------------
	private IEnumerator CoReleaseFlow( SIM_AllianceManageSlave.Slave data )
	{
		GameObject window = GameObject.Instantiate( ResourceManager.Load( PrefabPath + "AlcWindow_ReleaseSlave" ) ) as GameObject;
		if( window == null ){
			yield break;
		}
		SceneManager.AppendSceneRoot( window );

		AllianceWindowBaseScript script = window.GetComponent<AllianceWindowBaseScript>();
		if( script == null ){
			yield break;
		}
		// Polls once per frame until the dialog reports a choice.
		while( script.Status == AllianceWindowBaseScript.STATUS.NONE ){
			yield return null;
		}
		// The choice is read out before the window, and its script with it, is destroyed.
		AllianceWindowBaseScript.STATUS status = script.Status;
		GameObject.Destroy( window );
		// Any result other than OK, such as a cancel or a close, ends the flow without a request.
		if( status != AllianceWindowBaseScript.STATUS.OK ){
			yield break;
		}

		m_NetSlaveRelease.Init( data.alliance_id );
		yield return StartCoroutine( m_AppScript.m_NetAccess.Access( m_NetSlaveRelease ) );
		// Reloads either way so the list shows the server's state.
		yield return StartCoroutine( CoRestart() );
	}
	//--------------------------------------------------------------------
	private void TapPrev()
	{
		if( m_Mode != EXEC_MODE.EM_NORMAL || m_Page <= 1 ){
			return;
		}
		m_Page--;
		Restart();
	}
	//--------------------------------------------------------------------
	private void TapNext()
	{
		// On page 3 with page_max 3 the tap is ignored; on page 2 it loads page 3.
		if( m_Mode != EXEC_MODE.EM_NORMAL || m_Page >= m_SimData.page_max ){
			return;
		}
		m_Page++;
		Restart();
	}
	//--------------------------------------------------------------------
	private void TapSlave()
	{
		Tap();
		// Entering the tab always starts from the first page.
		m_Page = 1;
		Restart();
	}
}
