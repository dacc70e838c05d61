/*
 * Base class for the board list panels. Subclasses supply the request, its data length, row setup
 * and paging, and this class drives loading and row building. ChangeViewPage fetches through
 * CoAccessFirst when GetRequest is null; that path uses a prefetch when one is running or done and
 * the subclass accepts it. Otherwise it rebuilds rows from the cached request. CreateList copies
 * m_ListItem once per row into the app script's scroll list and reports page numbers.
 * m_isSetupFinished turns true after the first full load, and the app script waits on it.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/AllianceBBS/ListPanel")]
public class AllianceBBS_ListPanelScript : AllianceSceneBaseScript
{
	public AllianceBBS_TopAppScript m_AppScript;
	[SerializeField] private GameObject m_ListItem;

	private const int PAGE_ITEM_MAX = 10;

	protected bool m_isSetupFinished;

	public bool IsSetupFinished { get { return m_isSetupFinished; } }

	protected virtual void PreChangeViewPage()
	{
	}

	public void ChangeViewPage( int _page_index )
	{
		PreChangeViewPage();

		// A null request means nothing is loaded yet, so the first-access path runs.
		if (GetRequest() == null)
		{
			StartCoroutine(CoAccessFirst(_page_index));
		}
		else
		{
			m_AppScript.ClearList();
			CreateList(_page_index);
		}
	}

	protected virtual Shop.INetAccessRequest CreateRequest( int _page_index )
	{
		return null;
	}

	protected virtual Shop.INetAccessRequest GetRequest()
	{
		return null;
	}

	protected virtual int GetRequestDataLength()
	{
		return 0;
	}

	//==============================================================
	private IEnumerator CoWaitPrefetch()
	{
		// Waits until the prefetch leaves BUSY, lets the subclass adopt its result, then resets
		// the prefetch state.
		while (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY)
		{
			yield return null;
		}
		SetPrefetchRequest();
		CommonPrefetch.Reset();
	}

	protected virtual void SetPrefetchRequest()
	{
	}

	protected virtual void PreSetupAccessFirst()
	{
	}

	protected virtual void SetupAccessFirst()
	{
	}

	protected virtual bool IsValidPrefetch()
	{
		return true;
	}

	private IEnumerator CoAccessFirst( int _page_index )
	{
		m_AppScript.ClearList();

		PreSetupAccessFirst();

		// A prefetch is used when its mode is not NONE and the subclass accepts it; otherwise the
		// request from CreateRequest is sent.
		if (CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.NONE && IsValidPrefetch())
		{
			yield return StartCoroutine(CoWaitPrefetch());
		}
		else
		{
			yield return StartCoroutine(m_AppScript.m_NetAccess.Access(CreateRequest(_page_index)));
		}

		CreateList(_page_index);
		SetupAccessFirst();
		// Set only after the list is built and SetupAccessFirst has run.
		m_isSetupFinished = true;
	}

	//==============================================================
	protected virtual void InitializeListItem( GameObject _target_object, int _data_index )
	{
	}

	protected virtual int GetFirstPriorityDataIndex()
	{
		return -1;
	}

	protected virtual int GetPageItemMax()
	{
		return PAGE_ITEM_MAX;
	}

	protected virtual void SetPageNum( int _data_index, int _data_length )
	{
		int page_item_max = GetPageItemMax();

		// Ceiling division: 23 items at 10 per page give 2 remainder 3, so 3 pages.
		int page_current = _data_length / page_item_max;
		if (_data_length % page_item_max != 0)
		{
			++page_current;
		}
		
		m_AppScript.SetPageNum(_data_index, page_current);
	}

	protected void CreateList( int _page_index )
	{
		int data_length = GetRequestDataLength();
		// GetRequest must not be null here. An error or empty data takes the else branch, which in
		// this base version shows "1/1".
		if (!GetRequest().IsError() && data_length > 0)
		{
			int first_data_index = GetFirstPriorityDataIndex();
			int page_item_max = GetPageItemMax();

			// A negative priority index means the requested page is used: page 2 at 10 per page
			// starts at index 20.
			if (first_data_index < 0)
			{
				first_data_index = _page_index * page_item_max;
			}
			// Rounds down to the page that holds the start index and multiplies back, so index 23
			// gives page 2 and then first row 20.
			int page_index = first_data_index / page_item_max;
			SetPageNum(page_index, data_length);
			page_index *= page_item_max;
			first_data_index -= page_index;

			// Builds at most one page of rows and stops after the last data index; with 23 items
			// on page 2 it builds rows 20, 21 and 22.
			for (int i = 0; i < page_item_max; ++i)
			{
				GameObject instance_go = UnityEngine.Object.Instantiate(m_ListItem) as GameObject;
				// Each copy is activated explicitly, whatever the template's own active state.
				instance_go.SetActive(true);
				InitializeListItem(instance_go, page_index);
				m_AppScript.AddListItem(instance_go);
				++page_index;
				if (page_index >= data_length)
				{
					break;
				}
			}
			// The slider is adjusted once, after all rows are added.
			m_AppScript.FixAddListItem();
		}
		else
		{
			SetPageNum(0, 1);
		}
	}
}
