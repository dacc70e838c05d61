/*
 * Join-management page of the alliance board: a list panel that fetches partner alliances one
 * server page at a time and builds a row for each. PreChangeViewPage clears m_Request, so the base
 * ChangeViewPage always goes through its first-access path and sends a fresh request for the
 * wanted page. On first load, a prefetch result may be adopted in place of a request. Each row can
 * open that alliance's scene or, after a confirmation window, send a release request and reload
 * the first page.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/AllianceBBS/ListPanel_JoinManage")]
public class AllianceBBSJoinManage_TopBBSScript : AllianceBBS_ListPanelScript
{
	private static readonly string PREFAB_PATH = "SIM/Alliance/AllianceBBS/Prefabs/";

	private AllianceBBSJoinManage.CNetBBSJoinManageRequest m_Request;
	private AllianceJoinBBS_BbsJoinRelease.CNetBBSJoinReleaseRequest m_RequestRelease;

	//==============================================================
	private void OnDisable()
	{
		// Dropping both requests on disable makes the next activation fetch again instead of
		// reusing old data.
		m_Request = null;
		m_RequestRelease = null;
	}

	protected override void PreChangeViewPage()
	{
		// With the request gone, the base ChangeViewPage sees null and fetches, so every page
		// change is a server round trip rather than a slice of cached data.
		m_Request = null;
	}

	protected override Shop.INetAccessRequest CreateRequest(int _page_index)
	{
		m_Request = new AllianceBBSJoinManage.CNetBBSJoinManageRequest();
		// UI page indices start at 0 and the server's start at 1, so UI page 0 asks for page 1.
		m_Request.Init(m_AppScript.MyAllianceID, _page_index + 1);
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
			return m_Request.ResponseData.data.join_lists.Length;
		}
		return 0;
	}

	protected override void SetPrefetchRequest()
	{
		m_Request = CAllianceBBS_TOPPrefetch.s_Result_join_manage;
	}

	protected override void PreSetupAccessFirst()
	{
		// Hides the new-board and share-manage buttons and, because return is false, shows the
		// quit-share-manage button in place of return.
		m_AppScript.SetSideButtons(false, false, false);
	}

	protected override void InitializeListItem(GameObject _target_object, int _data_index)
	{
		SIM_AllianceJoinBbs_BbsJoinManage.Join_List item = m_Request.ResponseData.data.join_lists[_data_index];

		AllianceBBSJoinManage_TopBBSItemScript script = _target_object.GetComponentInChildren<AllianceBBSJoinManage_TopBBSItemScript>();
		script.Init(item, TapListItem, TapListItemAlliance, TapListItemTerminate, m_AppScript.MyAllianceID);
	}

	protected override int GetFirstPriorityDataIndex()
	{
		// Index 0 makes CreateList start at the first row of the response, because the response
		// already holds only the current page.
		return 0;
	}

	protected override int GetPageItemMax()
	{
		if (m_Request != null)
		{
			// The page size equals the number of rows returned, so one response fills one view; 7
			// rows give page_item_max 7 and 7 rows built.
			return m_Request.ResponseData.data.join_lists.Length;
		}
		return base.GetPageItemMax();
	}

	protected override void SetPageNum(int _data_index, int _data_length)
	{
		if (m_Request != null)
		{
			// The server's current page is 1-based and the app script expects 0-based, so
			// page_current 2 with page_max 5 shows "2/5".
			m_AppScript.SetPageNum(m_Request.ResponseData.data.page_current - 1, m_Request.ResponseData.data.page_max);
		}
	}

	//==============================================================
	private void TapListItem( SIM_AllianceJoinBbs_BbsJoinManage.Join_List _join_list )
	{
	}

	private void TapListItemAlliance( int _alliance_id )
	{
		// Records the chosen alliance together with the scene name passed alongside it, then
		// leaves for the alliance scene.
		AppGlobal.SetAllianceID(_alliance_id, "AllianceBBS_Top");
		NextScene("AllianceBoot");
	}

	private void TapListItemTerminate( int _alliance_id, int _join_alliance_id, string _join_alliance_name )
	{
		// Runs as a coroutine because the confirmation window must be waited on across frames.
		StartCoroutine(CoTapListItemTerminate(_alliance_id, _join_alliance_id, _join_alliance_name));
	}

	private IEnumerator CoTapListItemTerminate( int _alliance_id, int _join_alliance_id, string _join_alliance_name )
	{
		bool is_decide = false;
		{
			// If the window prefab fails to instantiate, is_decide stays false and no release is
			// sent.
			GameObject window_object = UnityEngine.Object.Instantiate(ResourceManager.Load(PREFAB_PATH + "Window_ConfirmationJoinRelease")) as GameObject;
			if (window_object != null)
			{
				CommonTextGroup window_text = window_object.transform.FindChild("Text").GetComponent<CommonTextGroup>();
				// The placeholder "[USER_01]" in the localized message is replaced by the partner
				// alliance's name.
				window_text.Text = MLTable.GetString(619).Replace("[USER_01]", _join_alliance_name);
				SceneManager.AppendSceneRoot(window_object);

				AllianceWindowBaseScript window_script = window_object.GetComponentInChildren<AllianceWindowBaseScript>();
				// Polls once per frame while the window is still in INIT; OK counts as
				// confirmation and any other status cancels.
				while (window_script.Status == AllianceWindowBaseScript.STATUS.INIT)
				{
					yield return null;
				}
				is_decide = window_script.Status == AllianceWindowBaseScript.STATUS.OK;
				UnityEngine.Object.Destroy(window_object);
			}
		}

		if (is_decide)
		{
			m_RequestRelease = new AllianceJoinBBS_BbsJoinRelease.CNetBBSJoinReleaseRequest();
			m_RequestRelease.Init(_alliance_id, _join_alliance_id);
			// Waits for the network access to finish before checking the result.
			yield return StartCoroutine(m_AppScript.m_NetAccess.Access(m_RequestRelease));
			if (!m_RequestRelease.IsError())
			{
				// On success the list reloads from the first page; PreChangeViewPage clears
				// m_Request, so the data is fetched again.
				ChangeViewPage(0);
			}
		}
	}
}
