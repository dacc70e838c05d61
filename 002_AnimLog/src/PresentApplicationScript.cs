using System.Collections;
using System.Collections.Generic;
using PresentNS;
using UnityEngine;

/// <summary>
/// The present box ("Present", from the other menu): one page of presents, a row each
/// (PresentListItemScript), from the list the menu prefetched (PresentList.do) or asked again for
/// another page or order. A row's TapGet receives that present and TapMultiGet the checked ones:
/// the confirm request first (the server checks they can be received), then the get, then the
/// page is asked again.
/// </summary>
public class PresentApplicationScript : MonoBehaviour
{
	public UIScrollList			m_ScrollList;
	public SpriteText			m_PageNumber;
	public ShopNetAccessScript	m_NetAccess;

	private PresentListPrefabs	m_Prefabs = new PresentListPrefabs();
	private Object				m_ListItemResource;
	private List<PresentListItemScript>	m_Items = new List<PresentListItemScript>();

	// The page shown, from 0 as the server counts, and the number of pages.
	private int m_Page;
	private int m_PageMax;
	// The order asked (the sort window's condition and order); at first what the prefetch asks.
	private int m_SortKey = 0;
	private int m_SortType = 1;

	// Set while a request or a window is out; taps wait for it.
	private bool m_Busy = true;

	void Awake()
	{
		m_Prefabs.Init();
		m_ListItemResource = ResourceManager.Load("SIM/Present/PresentListItem");
	}

	IEnumerator Start()
	{
		if (CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.NONE)
		{
			while (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY)
			{
				yield return null;
			}
			CNetPresentListRequest list = CPresentPrefetch.s_Result;
			CommonPrefetch.Reset();
			setList(list);
		}
		else
		{
			yield return StartCoroutine(requestList(0));
		}
		m_Busy = false;
	}

	private IEnumerator requestList(int page)
	{
		CNetPresentListRequest request = new CNetPresentListRequest();
		request.Init(page, m_SortKey, m_SortType, -1, -1);
		yield return StartCoroutine(m_NetAccess.Access(request));
		setList(request);
	}

	// A failed list leaves the rows as they were.
	private void setList(CNetPresentListRequest request)
	{
		if (request == null || request.IsError())
		{
			return;
		}
		SIM_PresentList data = request.ResponseData.data;
		m_Page = data.page;
		m_PageMax = data.page_max;
		m_PageNumber.Text = string.Format("{0}/{1}", m_Page + 1, m_PageMax);

		m_ScrollList.ClearList(true);
		m_Items.Clear();
		foreach (SIM_PresentList.Present present in data.presents)
		{
			GameObject obj = Instantiate(m_ListItemResource) as GameObject;
			PresentListItemScript item = obj.GetComponent<PresentListItemScript>();
			// The card's detail window is not opened from here; the checks are read by TapMultiGet.
			item.Set(m_Prefabs, present, TapGet, (SIM_Monster monster) => { }, () => { });
			m_ScrollList.AddItem(obj);
			m_Items.Add(item);
		}
	}

	private void run(IEnumerator routine)
	{
		if (m_Busy)
		{
			return;
		}
		m_Busy = true;
		StartCoroutine(runThenFree(routine));
	}

	private IEnumerator runThenFree(IEnumerator routine)
	{
		yield return StartCoroutine(routine);
		m_Busy = false;
	}

	// The get is sent only when the confirm request succeeded; the page is asked again either way.
	private IEnumerator receive(Shop.INetAccessRequest confirm, Shop.INetAccessRequest get)
	{
		yield return StartCoroutine(m_NetAccess.Access(confirm));
		if (!confirm.IsError())
		{
			yield return StartCoroutine(m_NetAccess.Access(get));
		}
		yield return StartCoroutine(requestList(m_Page));
	}

	private void TapGet(SIM_PresentList.Present present)
	{
		CNetPresentGetConfirmRequest confirm = new CNetPresentGetConfirmRequest();
		confirm.Init(present.type, present.present_id);
		CNetPresentGetRequest get = new CNetPresentGetRequest();
		get.Init(present.type, present.present_id);
		run(receive(confirm, get));
	}

	private void TapMultiGet()
	{
		List<int> ids = new List<int>();
		foreach (PresentListItemScript item in m_Items)
		{
			if (item.GetBtnChecked())
			{
				ids.Add(item.Present.present_id);
			}
		}
		if (ids.Count == 0)
		{
			return;
		}
		// Only presents of type 1 can be checked.
		CNetPresentMultiGetConfirmRequest confirm = new CNetPresentMultiGetConfirmRequest();
		confirm.Init(1, ids.ToArray());
		CNetPresentMultiGetRequest get = new CNetPresentMultiGetRequest();
		get.Init(1, ids.ToArray());
		run(receive(confirm, get));
	}

	private void setPage(int page)
	{
		page = Mathf.Clamp(page, 0, m_PageMax - 1);
		if (page != m_Page)
		{
			run(requestList(page));
		}
	}

	private void TapNext()
	{
		setPage(m_Page + 1);
	}

	private void TapBefore()
	{
		setPage(m_Page - 1);
	}

	// The page window: a page number typed, from 1.
	private void TapPage()
	{
		run(coPage());
	}

	private IEnumerator coPage()
	{
		GameObject obj = Instantiate(ResourceManager.Load("SIM/Present/PresentInputPageWindow")) as GameObject;
		SceneManager.AppendSceneRoot(obj);
		PresentInputPageWindowScript script = obj.GetComponent<PresentInputPageWindowScript>();
		script.Init(m_Page + 1, m_PageMax);
		while (script.Status == PresentInputPageWindowScript.STATUS.SCREEN_DETAIL)
		{
			yield return null;
		}
		PresentInputPageWindowScript.STATUS status = script.Status;
		int page = script.GetPage() - 1;
		Destroy(obj);
		if (status == PresentInputPageWindowScript.STATUS.OK && page != m_Page)
		{
			yield return StartCoroutine(requestList(page));
		}
	}

	// The sort window: the condition and the order; a new order starts at the first page.
	private void TapSort()
	{
		run(coSort());
	}

	private IEnumerator coSort()
	{
		GameObject obj = Instantiate(ResourceManager.Load("SIM/Present/PresentSortWindow")) as GameObject;
		SceneManager.AppendSceneRoot(obj);
		PresentSortWindowManagerScript script = obj.GetComponent<PresentSortWindowManagerScript>();
		script.Init(m_SortKey, m_SortType);
		while (script.Status == PresentSortWindowManagerScript.STATUS.NONE)
		{
			yield return null;
		}
		bool ok = script.Status == PresentSortWindowManagerScript.STATUS.OK;
		if (ok)
		{
			m_SortKey = script.GetConditionsId();
			m_SortType = script.GetOrderId();
		}
		Destroy(obj);
		if (ok)
		{
			yield return StartCoroutine(requestList(0));
		}
	}
}
