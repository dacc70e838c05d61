/*
 * Alliance board tab. It fetches the thread list in one request and ignores the page index, then
 * builds rows ten per page through the base paging. Without a PreChangeViewPage override the
 * request survives page changes, so paging reuses the cached threads until the panel is disabled.
 * GetFirstPriorityDataIndex reopens the page that holds the last thread opened from here.
 */
using UnityEngine;

[AddComponentMenu("Scripts/AllianceBBS/ListPanel_AllianceBBS")]
public class AllianceBBS_TopBBSScript : AllianceBBS_ListPanelScript
{
	protected AllianceBBS.CNetBBSRequest m_Request;
	
	//====================================================
	
	private void OnDisable()
	{
		m_Request = null;
	}

	protected override Shop.INetAccessRequest CreateRequest( int _page_index )
	{
		m_Request = new AllianceBBS.CNetBBSRequest();
		return m_Request;
	}

	protected override Shop.INetAccessRequest GetRequest()
	{
		return m_Request;
	}

	protected override int GetRequestDataLength()
	{
		if (m_Request != null && m_Request.ResponseData != null)
		{
			return m_Request.ResponseData.data.threads.Length;
		}
		return 0;
	}

	protected override void SetPrefetchRequest()
	{
		m_Request = CAllianceBBS_TOPPrefetch.s_Result;
	}

	protected override void PreSetupAccessFirst()
	{
		// Shows the new-board and return buttons, hides share-manage, and so anchors the new-board
		// button to the two-button position.
		m_AppScript.SetSideButtons(true, false, true);
	}
	
	protected override void InitializeListItem( GameObject _target_object, int _data_index )
	{
		SIM_AllianceBbs.Thread item = m_Request.ResponseData.data.threads[_data_index];
		AllianceBBS_TopBBSItemScript script = _target_object.GetComponentInChildren<AllianceBBS_TopBBSItemScript>();
		script.Init(item, new AllianceBBS_TopBBSItemScript.dlgtTapped(TapListItem));
	}

	protected override int GetFirstPriorityDataIndex()
	{
		// The thread id saved by TapListItem is used once and then reset to -1, so later page
		// changes use the requested page.
		int inherit_thread_id = AppGlobal.GetBBSUniqueID(AppGlobal.BBSTransition.AllianceBBS);
		if (inherit_thread_id >= 0)
		{
			AppGlobal.SetBBSUniqueID(AppGlobal.BBSTransition.AllianceBBS, -1);

			int thread_index = 0;
			foreach (var thread in m_Request.ResponseData.data.threads)
			{
				if (thread.thread_id == inherit_thread_id)
				{
					break;
				}
				++thread_index;
			}
			// If the thread is not found, the index equals the array length and -1 is returned. A
			// thread found at index 14 makes CreateList show rows 10 to 19.
			if (thread_index < m_Request.ResponseData.data.threads.Length)
			{
				return thread_index;
			}
		}
		return -1;
	}

	private void TapListItem(SIM_AllianceBbs.Thread thread)
	{
		// Leaves the thread and a page value of 1 in the context for the content scene, and
		// records the thread id so a return here restores its page.
		AllianceBBSContextScript.s_Thread = thread;
		AllianceBBSContextScript.s_Page = 1;
		AppGlobal.SetBBSUniqueID(AppGlobal.BBSTransition.AllianceBBS, thread.thread_id);
		NextScene("AllianceBBS_Content");
	}
}
