/*
 * List panel for the alliance war log. Each page is fetched by a new WarLog.CNetRequest, with the
 * panel's zero-based page sent one-based, and no prefetch is used. Each row receives its index
 * through CommonObjectDelegateInt and shows the entry date. Tapping a row opens a scroll-text
 * dialog with the summary and destroys it once closed. The page counter and an empty label are
 * driven by the server's page_current and page_max.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Scripts/AllianceBBS/ListPanel_WarLog")]
public class AllianceWarLog_TopBBSScript : AllianceBBS_ListPanelScript
{
	[SerializeField]
	private SpriteText m_EmptyText;

	private AllianceBBS.WarLog.CNetRequest m_Request;



	void OnDisable()
	{
		m_Request = null;
	}



	protected override void PreChangeViewPage ()
	{
		// With the request cleared, the length and page-size hooks fall back until the new page
		// arrives, and the empty label stays hidden meanwhile.
		m_Request = null;

		m_EmptyText.gameObject.SetActive( false );
	}
	
	protected override Shop.INetAccessRequest CreateRequest (int _page_index)
	{
		m_Request = new AllianceBBS.WarLog.CNetRequest();
		// Server pages start at 1, so panel page 0 requests page 1.
		m_Request.Init( _page_index + 1 );
		return m_Request;
	}
	
	
	protected override Shop.INetAccessRequest GetRequest ()
	{
		return m_Request;
	}

	
	protected override int GetRequestDataLength ()
	{
		if ( m_Request != null ) {
			return m_Request.ResponseData.data.logs.Length;
		}
		return 0;
	}

	
	protected override void SetPrefetchRequest ()
	{
	}

	
	protected override void PreSetupAccessFirst ()
	{
		m_AppScript.SetSideButtons( false, false, true );
	}

	protected virtual bool IsValidPrefetch()
	{
		return false;
	}

	
	protected override void InitializeListItem (GameObject _target_object, int _data_index)
	{
		SIM_AllianceBbsWarLog log = m_Request.ResponseData.data.logs[_data_index];

		CommonObjectDelegateInt common = _target_object.GetComponent<CommonObjectDelegateInt>();
		common.unique_num = _data_index;
		common.unique_delegate = TapListItem;
		
		SpriteText text_date = _target_object.transform.FindChild( "Text_Days" ).GetComponent<SpriteText>();
		text_date.Text = BundleInfo.GetSystemDate0( log.timestamp, BundleInfo.DateStyle.MEDIUM );
	}


	protected override int GetFirstPriorityDataIndex ()
	{
		// The first row always has priority.
		return 0;
	}


	protected override int GetPageItemMax ()
	{
		// The page size is the number of logs in the current response, or the base value before
		// any response.
		if ( m_Request != null ) {
			return m_Request.ResponseData.data.logs.Length;
		}
		return base.GetPageItemMax();
	}

	protected override void SetPageNum (int _data_index, int _data_length)
	{
		bool is_empty = true;
		int  page_current = 0;
		int  page_max = 1;

		if ( m_Request != null ) {
			// Converts back to zero-based: a server page_current of 3 is passed as 2. Without a
			// request, page 0 of 1 is shown with the empty label on.
			page_current = m_Request.ResponseData.data.page_current - 1;
			page_max = m_Request.ResponseData.data.page_max;

			is_empty = m_Request.ResponseData.data.logs.Length <= 0;
		}

		m_AppScript.SetPageNum( page_current, page_max );
		m_EmptyText.gameObject.SetActive( is_empty );
	}
	
	private void TapListItem(int _data_index)
	{
		SIM_AllianceBbsWarLog log = m_Request.ResponseData.data.logs[_data_index];

		// Message and timestamp are copied into the coroutine, so the dialog keeps them even if
		// the request is replaced.
		StartCoroutine( DisplayWarSummary( log.message, log.timestamp ) );
	}

	private IEnumerator DisplayWarSummary( string _message, long _timestamp )
	{
		ScrollTextDialog dialog_script = ScrollTextDialog.CreateDefaultInstance( -10f );
		if ( dialog_script != null ) {
			dialog_script.SetText( _message, _timestamp );

			// Polls once per frame while the dialog stays active, then destroys its object.
			while ( dialog_script.gameObject.activeSelf ) {
				yield return null;
			}

			Destroy( dialog_script.gameObject );
		}
	}
}
