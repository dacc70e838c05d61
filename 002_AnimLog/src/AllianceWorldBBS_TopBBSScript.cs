/*
 * List panel for the world board, following the same flow as the join board but without icon taps
 * or leader buttons. Threads come from a new CNetWorldBBSRequest, which ignores the page index, or
 * from the prefetched world result. Tapping a row stores the thread for the content scene, and its
 * ID is used on return to choose the first row.
 */
using UnityEngine;

[AddComponentMenu("Scripts/AllianceBBS/ListPanel_WorldBBS")]
public class AllianceWorldBBS_TopBBSScript : AllianceBBS_ListPanelScript
{
	protected AllianceWorldBBS.CNetWorldBBSRequest m_Request;



	void OnDisable()
	{
		m_Request = null;
	}



	protected override Shop.INetAccessRequest CreateRequest (int _page_index)
	{
		m_Request = new AllianceWorldBBS.CNetWorldBBSRequest();
		return m_Request;
	}
	
	
	protected override Shop.INetAccessRequest GetRequest ()
	{
		return m_Request;
	}


	protected override int GetRequestDataLength ()
	{
		// Returns 0 until a request and response exist.
		if ( m_Request != null && m_Request.ResponseData != null ) {
			return m_Request.ResponseData.data.threads.Length;
		}
		return 0;
	}


	protected override void SetPrefetchRequest ()
	{
		m_Request = CAllianceBBS_TOPPrefetch.s_Result_world;
	}

	protected override void PreSetupAccessFirst ()
	{
		m_AppScript.SetSideButtons( true, false, true );
	}

	protected override void InitializeListItem (GameObject _target_object, int _data_index)
	{
		SIM_AllianceWorldBbs.Thread thread = m_Request.ResponseData.data.threads[_data_index];

		AllianceWorldBBS_TopBBSItemScript script = _target_object.GetComponentInChildren<AllianceWorldBBS_TopBBSItemScript>();
		
		script.Init(thread,new AllianceWorldBBS_TopBBSItemScript.dlgtTapped( TapListItem ));
	}


	protected override int GetFirstPriorityDataIndex ()
	{
		int unique_id = AppGlobal.GetBBSUniqueID( AppGlobal.BBSTransition.WorldBBS );
		// The stored ID is read once and reset to -1. The matching row's index is returned, or -1
		// when no ID is stored or the thread is no longer listed.
		if ( unique_id >= 0 ) {
			AppGlobal.SetBBSUniqueID( AppGlobal.BBSTransition.WorldBBS, -1 );
			int data_index = 0;
			foreach ( SIM_AllianceWorldBbs.Thread data in m_Request.ResponseData.data.threads ) {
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

	private void TapListItem(SIM_AllianceWorldBbs.Thread thread)
	{
		AllianceWorldBBSContextScript.s_Thread = thread;

		// Remembers the ID so that returning from the content scene brings this thread forward.
		AppGlobal.SetBBSUniqueID(AppGlobal.BBSTransition.WorldBBS, thread.thread_id);

		//次のシーンへ
		NextScene("AllianceBBS_Content");
	}
}
