/*
 * List panel for the join board, filling the hooks of AllianceBBS_ListPanelScript. Threads come
 * from a new CNetJoinBBSRequest, which ignores the page index, or from the prefetched result. Rows
 * are bound to threads by index. Tapping a row stores the thread and its ID for the content scene,
 * and that ID later picks the row to show first. Tapping an alliance icon sends a sharing-list
 * request and opens a window with the result. Leaders get an extra side button unless join-manage
 * mode is on.
 */
using UnityEngine;

[AddComponentMenu("Scripts/AllianceBBS/ListPanel_JoinBBS")]
public class AllianceJoinBBS_TopBBSScript : AllianceBBS_ListPanelScript
{
	private const string PREFAB_PATH = "SIM/Alliance/AllianceBBS/Prefabs/";

	private AllianceJoinBBS.CNetJoinBBSRequest m_Request;
	private AllianceBBSSharingList.CNetAllianceBBSSharingListRequest m_RequestSharingList;

	private GameObject m_SharingList;



	/// <summary>
	/// After this, GetRequest returns null and GetRequestDataLength returns 0 until a request is
	/// created or adopted again.
	/// </summary>
	void OnDisable()
	{
		m_Request = null;
		m_RequestSharingList = null;

		m_SharingList = null;
	}



	protected override Shop.INetAccessRequest CreateRequest (int _page_index)
	{
		m_Request = new AllianceJoinBBS.CNetJoinBBSRequest();
		return m_Request;
	}
	
	
	protected override Shop.INetAccessRequest GetRequest ()
	{
		return m_Request;
	}


	protected override int GetRequestDataLength ()
	{
		// Returns 0 before any request or response exists; once ResponseData is present,
		// data.threads is read directly.
		if ( m_Request != null && m_Request.ResponseData != null ) {
			return m_Request.ResponseData.data.threads.Length;
		}
		return 0;
	}


	protected override void SetPrefetchRequest ()
	{
		// Adopts the join-board request held by CAllianceBBS_TOPPrefetch as the current one,
		// instead of creating a new one.
		m_Request = CAllianceBBS_TOPPrefetch.s_Result_join;
	}

	protected override void PreSetupAccessFirst ()
	{
		m_AppScript.SetSideButtons( true, false, true );
	}

	protected override void SetupAccessFirst ()
	{
		// The middle side button is enabled only for a leader outside join-manage mode; otherwise
		// the setting from PreSetupAccessFirst stays.
		if ( m_Request.ResponseData.data.is_leader != 0 ) {
			if ( AppGlobal.GetBBSJoinManageMode( false ) == false ) {
				m_AppScript.SetSideButtons( true, true, true );
			}
		}
	}

	protected override void InitializeListItem (GameObject _target_object, int _data_index)
	{
		SIM_AllianceJoinBbs.Thread thread = m_Request.ResponseData.data.threads[_data_index];

		AllianceJoinBBS_TopBBSItemScript script = _target_object.GetComponentInChildren<AllianceJoinBBS_TopBBSItemScript>();
		
		script.Init(thread,new AllianceJoinBBS_TopBBSItemScript.dlgtTapped( TapListItem ),new AllianceJoinBBS_TopBBSItemScript.dlgtTappedIcon( TapListItemIcon ));
	}


	protected override int GetFirstPriorityDataIndex ()
	{
		// The stored ID is used once and reset to -1. With thread IDs [7, 12, 30] and a stored 12,
		// the loop stops at 1 and returns it. A stored 99 runs the index to 3, fails the length
		// check, and gives -1.
		int unique_id = AppGlobal.GetBBSUniqueID( AppGlobal.BBSTransition.AllianceJoinBBS );
		if ( unique_id >= 0 ) {
			AppGlobal.SetBBSUniqueID( AppGlobal.BBSTransition.AllianceJoinBBS, -1 );
			int data_index = 0;
			foreach ( SIM_AllianceJoinBbs.Thread data in m_Request.ResponseData.data.threads ) {
				if ( data.thread_id == unique_id ) {
					break;
				}
				data_index++;
			}
			if ( data_index < m_Request.ResponseData.data.threads.Length ) {
				return data_index;
			}
		}

		return -1;
	}

	private void TapListItem(SIM_AllianceJoinBbs.Thread thread)
	{
		AllianceJoinBBSContextScript.s_Thread = thread;

		// Saves the ID so that GetFirstPriorityDataIndex can find this row again on return.
		AppGlobal.SetBBSUniqueID(AppGlobal.BBSTransition.AllianceJoinBBS, thread.thread_id);

		//次のシーンへ
		NextScene("AllianceBBS_Content");
	}
	private void TapListItemIcon(int _thread_id)
	{
		// One sharing-list request is reused for every icon tap and re-initialised with the tapped
		// row's thread ID.
		if ( m_RequestSharingList == null ) {
			m_RequestSharingList = new AllianceBBSSharingList.CNetAllianceBBSSharingListRequest();
		}

		m_RequestSharingList.Init( _thread_id );

		// CreateSharingList runs once the sharing-list access completes.
		m_AppScript.m_NetAccess.ProcessNetAccess( m_RequestSharingList, new Shop.Done( CreateSharingList ) );
	}

	protected void CreateSharingList ()
	{
		//OKならウィンドウを開く
		if ( !m_RequestSharingList.IsError() ) {
			//ウィンドウオープン
			m_SharingList = Instantiate(ResourceManager.Load(PREFAB_PATH + "AllianceBBSSharingListWindow")) as GameObject;
			// The window opens only for an error-free response; if the prefab or its script is
			// missing, nothing is configured.
			if ( m_SharingList != null ) {
				AllianceBBSSharingListWindowScript script = m_SharingList.GetComponent<AllianceBBSSharingListWindowScript>();
				if ( script != null ) {
					script.SetInitData( m_RequestSharingList.ResponseData );
				}
			}
		}
	}
}
