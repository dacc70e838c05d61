/*
 * Loads the management data for the current alliance, either by taking a finished prefetch result
 * or by sending a fresh request, and then sets up the leader, sub-leader or member panel according
 * to the player's role. It also builds a scroll list of pending requests (board joins, joins,
 * leaves and invites). Each row carries yes, no and profile callbacks. Control runs from Restart
 * through CoRestart to NetDone, which calls one panel's Setup and then SetupListItem. Each yes or
 * no tap goes through CoRequestResponseFlow: a confirm window, then the matching request, and then
 * a full reload through CoRestart, unless an accepted invite returns to the previous screen.
 * m_Mode is EM_INIT while loading and becomes EM_NORMAL only after NetDone succeeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AllianceNS;
using UnityEngine;
using ServerDataDefine;

[AddComponentMenu("")]

public class AllianceManagePanelAllianceRootScript : AllianceManagePanelSelectBaseScript
{
	/// <summary>
	/// Holds the response of the last successful manage request. NetDone sets it, and SetupListItem
	/// reads it to build the rows.
	/// </summary>
	public SIM_AllianceManage m_SimData;
	
	
	/// <summary>
	/// Only one of these three panels gets Setup on each load. The leader panel wins when both role
	/// flags are set.
	/// </summary>
	public AllianceManagePanelAllianceScript m_Leader;
	public AllianceManagePanelAllianceSubLeaderScript m_SubLeader;
	public AllianceManagePanelAllianceMemberScript m_Member;
	
	public UIScrollList m_ScrollList;
	public ArrowSliderScript m_Slider;
	
	/// <summary>
	/// Template that AddListItem clones once for each pending request row.
	/// </summary>
	public GameObject m_PrefabRequest;

	/// <summary>
	/// When a prefetch is running, WaitPrefetch replaces this object with the prefetch result.
	/// Otherwise it is initialised and sent here.
	/// </summary>
	protected CNetManageRequest m_NetManageRequest = new CNetManageRequest();
	
	/// <summary>
	/// Each request kind has its own accept and deny object. These objects are reused across taps,
	/// and Init overwrites the target id before each send.
	/// </summary>
	protected CNetBBSJoinReqAccept m_NetBBSJoinReqAccept = new CNetBBSJoinReqAccept();
	protected CNetBBSJoinReqDeny m_NetBBSJoinReqDeny = new CNetBBSJoinReqDeny();
	protected CNetJoinReqAccept m_NetJoinReqAccept = new CNetJoinReqAccept();
	protected CNetJoinReqDeny m_NetJoinReqDeny = new CNetJoinReqDeny();
	protected CNetLeaveReqAccept m_NetLeaveReqAccept = new CNetLeaveReqAccept();
	protected CNetLeaveReqDeny m_NetLeaveReqDeny = new CNetLeaveReqDeny();
	protected CNetInviteReqAccept m_NetInviteReqAccept = new CNetInviteReqAccept();
	protected CNetInviteReqDeny m_NetInviteReqDeny = new CNetInviteReqDeny();

	/// <summary>
	/// Folder that CoRequestResponseFlow combines with a window name to load the confirm dialog
	/// prefab.
	/// </summary>
	private static string PrefabPath = "SIM/Alliance/AllianceManage/Prefabs/";

	/// <summary>
	/// Owns the row GameObjects. Clear destroys them, while the scroll list only borrows them, so
	/// they can be detached and re-added.
	/// </summary>
	private List<GameObject> m_ListItems = new List<GameObject>();
	//===============================================
	//関数郡
	//===============================================
	//--------------------------------------------------------------------
	public void Restart()
	{
		// Public entry point that reloads everything: the old rows, the role panel and the request
		// list.
		StartCoroutine( CoRestart() );
	}
	//--------------------------------------------------------------------
	private IEnumerator WaitPrefetch()
	{
		// Polls once per frame until the shared prefetch is no longer busy. Its result is cast to
		// a manage request, and the shared state is reset only after the result has been copied
		// out.
		while( CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY ){
			yield return null;
		}
		m_NetManageRequest = (CNetManageRequest)CAllianceManagePrefetch.s_Result;
		CommonPrefetch.Reset();
	}
	//--------------------------------------------------------------------
	private IEnumerator CoRestart()
	{
		// Destroys the rows of an earlier load first, so that a reload does not stack new rows on
		// top of old ones.
		Clear();
		
		// Stays EM_INIT if the request fails, because Exit is called and NetDone never reaches the
		// EM_NORMAL assignment.
		m_Mode = EXEC_MODE.EM_INIT;
		// Any prefetch mode other than NONE means a request is already under way, so its result is
		// awaited instead of sending a second one.
		if( CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.NONE ){
			yield return StartCoroutine( WaitPrefetch() );
		}
		else{
			m_NetManageRequest.Init( AllianceContextScript.s_SIMAlliance.alliance_id );
			yield return StartCoroutine( m_AppScript.m_NetAccess.Access( m_NetManageRequest ) );
		}
		// On a failed request the app exits and no panel or row is built.
		if( m_NetManageRequest.IsError() ){
			m_AppScript.Exit();
			yield break;
		}
		NetDone();
	}
	//--------------------------------------------------------------------
	private void NetDone()
	{
		if( m_NetManageRequest.IsError() ){
			m_AppScript.Exit();
			return;
		}
		
		m_SimData = m_NetManageRequest.ResponseData.data;
		
		// Any status other than NOT counts as holding the role, so both flags can be true at the
		// same time.
		m_AppScript.m_is_leader = ( m_SimData.is_leader != (int)eAllianceManageTB_Status.NOT ) ? true : false;
		m_AppScript.m_is_sub_leader = ( m_SimData.is_sub_leader != (int)eAllianceManageTB_Status.NOT ) ? true : false;
		
		if( m_AppScript.m_is_leader ){
			m_Leader.Setup( m_SimData );
		}
		else if( m_AppScript.m_is_sub_leader ){
			m_SubLeader.Setup( m_SimData );
		}
		else{
			m_Member.Setup( m_SimData );
		}
		// Rows are built after the role panel so that the list matches the same m_SimData.
		SetupListItem();

		m_Mode = EXEC_MODE.EM_NORMAL;
	}
	//--------------------------------------------------------------------
	private void Clear()
	{
		// Empties the scroll list, then destroys each row it owns. Null entries are skipped, and
		// afterwards the ownership list is empty.
		m_ScrollList.ClearList(false);
		for( int c = 0; c<m_ListItems.Count; c++ ){
			GameObject item = m_ListItems[c];
			if( item != null ){
				GameObject.Destroy( item );
			}
		}
		m_ListItems.Clear();
	}
	//--------------------------------------------------------------------
	private void AddListItem(
		AllianceManageItemAllianceScript.Type type,
		SIM_AllianceManage.Request request,
		AllianceManageItemAllianceScript.Callback cb_yes,
		AllianceManageItemAllianceScript.Callback cb_no,
		AllianceManageItemAllianceScript.Callback cb_prof
	)
	{
		// Creates and activates one row and passes the request and its three callbacks to the
		// row's proxy. The row is not put into the scroll list here; SetScrollList does that once
		// all rows exist.
		GameObject item = GameObject.Instantiate(m_PrefabRequest) as GameObject;
		item.SetActive(true);
		
		AllianceManageItemAllianceProxyScript proxy = item.GetComponent<AllianceManageItemAllianceProxyScript>();
		proxy.Init( type, request, cb_yes, cb_no, cb_prof );
		
		UIButton btn = item.GetComponentInChildren<UIButton>();
		
		// Destroys the MeshRenderer on the first UIButton found under the row, so that the button
		// renders no mesh of its own.
		MeshRenderer r = btn.GetComponent<MeshRenderer>();
		GameObject.Destroy(r);
		
		m_ListItems.Add( item );
	}
	//--------------------------------------------------------------------
	private void SetScrollList()
	{
		// With no rows, the method returns without touching the list or the slider; Clear has
		// already emptied the list on a reload.
		if( m_ListItems.Count <= 0 ){
			return;
		}
		m_ScrollList.ClearList(false);
		// Each proxy is disabled before it joins the list and enabled after, in the order the rows
		// were added.
		for( int c = 0; c<m_ListItems.Count; c++ ){
			GameObject item = m_ListItems[c];
			AllianceManageItemAllianceProxyScript proxy = item.GetComponent<AllianceManageItemAllianceProxyScript>();
			proxy.OnDisable();
			
			m_ScrollList.AddItem( item );
			// Started again in the list, so that it makes its body there.
			proxy.OnEnable();
		}
		// The slider is adjusted once, after every row is in, so that it matches the final list
		// length.
		m_Slider.AdjustSlider();
	}
	//--------------------------------------------------------------------
	private void ClearScrollList()
	{
		if( m_ListItems.Count <= 0 ){
			return;
		}
		// Detaches the rows and disables their proxies but keeps the GameObjects, so that
		// SetScrollList can add them again.
		m_ScrollList.ClearList(false);
		for( int c = 0; c<m_ListItems.Count; c++ ){
			GameObject item = m_ListItems[c];
			AllianceManageItemAllianceProxyScript proxy = item.GetComponent<AllianceManageItemAllianceProxyScript>();
			proxy.OnDisable();
		}
	}
	//--------------------------------------------------------------------
	private IEnumerator CoOnEnable()
	{
		// Waits one frame before re-adding the rows, so the detach in OnEnable and the re-add
		// happen on different frames.
		yield return null;
		SetScrollList();
	}
	//--------------------------------------------------------------------
	private void OnEnable()
	{
		// Unity calls this each time the component is enabled. The rows are taken out of the list
		// now and put back a frame later by CoOnEnable.
		ClearScrollList();
		StartCoroutine( CoOnEnable() );
	}
	//--------------------------------------------------------------------
	private void SetupListItem()
	{
		// 掲示板からの加盟リクエスト
		if( m_SimData.is_leader == (int)eAllianceManageTB_Status.IS )
		{
			// This block runs only when is_leader equals IS. A null list adds no rows.
			if( m_SimData.bbs_join_req_list != null )
			{
				for( int c = 0; c<m_SimData.bbs_join_req_list.Length; c++ )
				{
					// Board join rows get the BbsJoin type and the board callbacks, which target
					// request.alliance_id rather than request.id.
					AddListItem( AllianceManageItemAllianceScript.Type.BbsJoin, m_SimData.bbs_join_req_list[c], CallbackBBSJoinReq_Yes, CallbackBBSJoinReq_No, CallbackProfile );
				}
			}
		}
		
		// 加盟リクエスト
		if( m_SimData.join_req_list != null )
		{
			// Join, leave and invite rows are added for every role. A null list is skipped.
			for( int c = 0; c<m_SimData.join_req_list.Length; c++ )
			{
				AddListItem( AllianceManageItemAllianceScript.Type.Join, m_SimData.join_req_list[c], CallbackJoin_Yes, CallbackJoin_No, CallbackProfile );
			}
		}
		
		// 脱退リクエスト
		if( m_SimData.leave_req_list != null )
		{
			for( int c = 0; c<m_SimData.leave_req_list.Length; c++ )
			{
				AddListItem( AllianceManageItemAllianceScript.Type.Leave, m_SimData.leave_req_list[c], CallbackLeave_Yes, CallbackLeave_No, CallbackProfile );
			}
		}
		
		// 初見勧誘リクエスト
		if( m_SimData.invite_req_list != null )
		{
			for( int c = 0; c<m_SimData.invite_req_list.Length; c++ )
			{
				AddListItem( AllianceManageItemAllianceScript.Type.Invite, m_SimData.invite_req_list[c], CallbackInvite_Yes, CallbackInvite_No, CallbackProfile );
			}
		}

		// Rows appear in the order they were added: board joins, then joins, leaves and invites.
		SetScrollList();
	}
	//--------------------------------------------------------------------
	private IEnumerator CoRequestResponseFlow( SIM_AllianceManage.Request request, string str, Shop.INetAccessRequest netRequest, bool bRetAlliance = false )
	{
		// Shows a confirm window with the given text and waits for its answer. It sends netRequest
		// only when the answer is neither CANCEL nor CLOSE. If instantiation gives null, nothing
		// is shown or sent.
		GameObject window = GameObject.Instantiate( ResourceManager.Load( PrefabPath + "AlcWindow_Confirm" ) ) as GameObject;
		if( window == null ){
			yield break;
		}
		
		SceneManager.AppendSceneRoot( window );
		
		GenericWindow gWnd = window.GetComponentInChildren<GenericWindow>();
		AllianceWindowBaseScript script = window.GetComponent<AllianceWindowBaseScript>();
		// If the window lacks either component, the flow ends without sending anything.
		if( gWnd==null || script==null ){
			yield break;
		}

		gWnd.m_Text = str;

		// Polls once per frame while the window is still open.
		while( script.Status == AllianceWindowBaseScript.STATUS.OPEN ){
			yield return null;
		}
		
		// The status is read before the window is destroyed, because the script belongs to that
		// window.
		AllianceWindowBaseScript.STATUS status = script.Status;
		GameObject.Destroy( window );
		
		// Example: a CANCEL or CLOSE answer ends the flow with no request; any other status sends
		// the request.
		switch( status ){
		case AllianceWindowBaseScript.STATUS.CANCEL:
		case AllianceWindowBaseScript.STATUS.CLOSE:
			yield break;
		default:
			yield return StartCoroutine( m_AppScript.m_NetAccess.Access( netRequest ) );
			
			// Only an accepted invite passes true here. When it succeeds, the panel returns
			// through TapReturn instead of reloading.
			if( !netRequest.IsError() && bRetAlliance ){
				m_AppScript.TapReturn();
				yield break;
			}
			
			// Reloads the panel after a failed request and after every other kind of request, so
			// the list drops the request that was handled.
			yield return StartCoroutine( CoRestart() );
			break;
		}
		
	}
	//--------------------------------------------------------------------
	// 掲示板からの加盟リクエストを許可
	private void CallbackBBSJoinReq_Yes( SIM_AllianceManage.Request request )
	{
		// Board requests are keyed by the requesting alliance's id. The accept and deny flows show
		// str_dialog and str_dialog_deny respectively.
		m_NetBBSJoinReqAccept.Init( request.alliance_id );
		StartCoroutine( CoRequestResponseFlow( request, request.str_dialog, m_NetBBSJoinReqAccept ) );
	}
	//--------------------------------------------------------------------
	// 掲示板からの加盟リクエストを拒否
	private void CallbackBBSJoinReq_No( SIM_AllianceManage.Request request )
	{
		m_NetBBSJoinReqDeny.Init( request.alliance_id );
		StartCoroutine( CoRequestResponseFlow( request, request.str_dialog_deny, m_NetBBSJoinReqDeny ) );
	}
	//--------------------------------------------------------------------
	// 加盟リクエストを許可
	private void CallbackJoin_Yes( SIM_AllianceManage.Request request )
	{
		// Join, leave and invite requests are keyed by request.id.
		m_NetJoinReqAccept.Init( request.id );
		StartCoroutine( CoRequestResponseFlow( request, request.str_dialog, m_NetJoinReqAccept ) );
	}
	//--------------------------------------------------------------------
	// 加盟リクエストを拒否
	private void CallbackJoin_No( SIM_AllianceManage.Request request )
	{
		m_NetJoinReqDeny.Init( request.id );
		StartCoroutine( CoRequestResponseFlow( request, request.str_dialog_deny, m_NetJoinReqDeny ) );
	}
	//--------------------------------------------------------------------
	// 脱退リクエストを許可
	private void CallbackLeave_Yes( SIM_AllianceManage.Request request )
	{
		m_NetLeaveReqAccept.Init( request.id );
		StartCoroutine( CoRequestResponseFlow( request, request.str_dialog, m_NetLeaveReqAccept ) );
	}
	//--------------------------------------------------------------------
	// 脱退リクエストを拒否
	private void CallbackLeave_No( SIM_AllianceManage.Request request )
	{
		m_NetLeaveReqDeny.Init( request.id );
		StartCoroutine( CoRequestResponseFlow( request, request.str_dialog_deny, m_NetLeaveReqDeny ) );
	}
	//--------------------------------------------------------------------
	// 初見勧誘リクエストを許可
	private void CallbackInvite_Yes( SIM_AllianceManage.Request request )
	{
		m_NetInviteReqAccept.Init( request.id );
		// The only call that passes true. After a successful invite accept the panel returns
		// instead of reloading.
		StartCoroutine( CoRequestResponseFlow( request, request.str_dialog, m_NetInviteReqAccept, true ) );
	}
	//--------------------------------------------------------------------
	// 初見勧誘リクエストを拒否
	private void CallbackInvite_No( SIM_AllianceManage.Request request )
	{
		m_NetInviteReqDeny.Init( request.id );
		StartCoroutine( CoRequestResponseFlow( request, request.str_dialog_deny, m_NetInviteReqDeny ) );
	}
	//--------------------------------------------------------------------
	private void CallbackProfile( SIM_AllianceManage.Request request )
	{
		// Opens the profile for the request's id. This callback is shared by every row type.
		m_AppScript.Profile( request.id );
	}
	//--------------------------------------------------------------------
	private void TapAlliance()
	{
		// Calls the base Tap, then reloads all data through Restart.
		Tap();
		Restart();
	}
}
