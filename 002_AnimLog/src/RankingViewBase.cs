using System.Collections;
using UnityEngine;

/// <summary>
/// One ranking list of the Ranking screen (RankingViewManager finds each in its children). A view
/// asks for its own ranking type, one page at a time, and fills its scroll list with a row a
/// ranking entry; the subclass says which type it shows and which rows it makes. All views share
/// RankingNetAccessScript's Mode and Nation, which the manager sets before it calls a view.
/// </summary>
[AddComponentMenu("")]
public abstract class RankingViewBase : MonoBehaviour
{
	public UIScrollList		m_ScrollList;		// ランキングのリスト
	public GameObject		m_ListItem;			// 行のプレファブ
	public GameObject		m_ArrowSlider;		// リストの矢印スライダー
	public SpriteText		m_PageText;			// ページ "page/page_max"
	public SpriteText		m_TimeText;			// 集計時刻

	protected int			m_Page = 1;			// 表示中のページ
	protected int			m_PageMax = 1;		// 最大ページ
	// The URL choice of the last SetRankingView (RankingNetAccessScript.getURL): -1 follows Mode.
	protected int			m_ForceMode = -1;

	private bool			m_Requesting = false;
	private RankingNetAccessScript.RankingResponse	m_Response;

	/// <summary>The ranking "type" this view asks for (SIM_RankingCommon.RANKINGTYPE or an event type).</summary>
	public abstract int RankingType { get; }

	/// <summary>Adds one row a ranking entry of the page to m_ScrollList.</summary>
	protected abstract void AddItems(SIM_Ranking data);

	/// <summary>
	/// Shows the page the server picks first (the one holding the player); force_mode chooses the
	/// URL as RankingNetAccessScript.getURL does (-1 normal, 1 arena, 2 raid, 3 rank, 4 rank total/last).
	/// The normal tabs set no request mode of their own, so -1 puts it back to NORMAL after an arena tab.
	/// </summary>
	public IEnumerator SetRankingView(int force_mode)
	{
		m_ForceMode = force_mode;
		if (force_mode < 0) RankingNetAccessScript.Mode = RankingNetAccessScript.MODE.NORMAL;
		yield return StartCoroutine(Access(0, string.Empty));
	}

	/// <summary>Shows the page holding the first entry whose name contains the word.</summary>
	public IEnumerator Search(string name)
	{
		yield return StartCoroutine(Access(0, name == null ? string.Empty : name));
	}

	public IEnumerator FirstPage()
	{
		yield return StartCoroutine(Access(1, string.Empty));
	}

	public IEnumerator LastPage()
	{
		yield return StartCoroutine(Access(m_PageMax, string.Empty));
	}

	// At the first page there is no page before it, so nothing is asked.
	public IEnumerator BeforePage()
	{
		if (m_Page <= 1)
		{
			yield break;
		}
		yield return StartCoroutine(Access(m_Page - 1, string.Empty));
	}

	public IEnumerator NextPage()
	{
		if (m_Page >= m_PageMax)
		{
			yield break;
		}
		yield return StartCoroutine(Access(m_Page + 1, string.Empty));
	}

	/// <summary>Shows a page already fetched (the screen's first response).</summary>
	public void SetUp(RankingNetAccessScript.RankingResponse resp)
	{
		ClearScrollList();
		SetPage(resp.m_data);
	}

	// スタックを空にする
	public void ClearScrollList()
	{
		m_ScrollList.ClearList(true);
		m_ArrowSlider.SetActive(false);
	}

	/// <summary>
	/// Asks for one page (0: the page the server chooses) and shows it; a failed request leaves
	/// the list empty. A second call while a request is out returns at once.
	/// </summary>
	protected IEnumerator Access(int page, string name)
	{
		if (m_Requesting)
		{
			yield break;
		}
		m_Requesting = true;
		m_Response = null;

		IndicatorView.Start();
		// サーバーアクセスのスリープ解除
		ServerWebAccessMain.Wakeup();
		// リクエスト生成
		ServerWebRequest req = RankingNetAccessScript.callDelegate(true, new ServerWebRequest.ResponseDelegate(RankingRequestDlgt),
																   new ServerWebRequest.ErrorDelegate(ErrorDelegate), RankingType, page, name, m_ForceMode);
		// リクエスト積み込み
		ServerWebAccessMain.Request(req);

		while (m_Requesting)
		{
			yield return null;
		}
		IndicatorView.Stop();

		ClearScrollList();
		if (m_Response != null)
		{
			SetPage(m_Response.m_data);
		}
		m_Response = null;
	}

	protected CIResponse RankingRequestDlgt(ServerWebRequest req)
	{
		RankingNetAccessScript.RankingResponse res = new RankingNetAccessScript.RankingResponse();
		if ((req.isDone == true) && (req.error == null))
		{
			// パース
			RankingNetAccessScript.Parse(req.stReturn, res);
		}
		else
		{
			res.res_code = ServerConst.UNKNOWN_CODE;
			res.error = req.error;
		}
		// Only a good page is kept; a failed one shows as an empty list.
		if (res.res_code == 0)
		{
			m_Response = res;
		}
		m_Requesting = false;
		return res;
	}

	// The connection failed: the response delegate is not called, so the wait ends here.
	void ErrorDelegate(ServerConst.RESPONSE_TYPE type, bool isFatal)
	{
		m_Requesting = false;
	}

	/// <summary>
	/// Fills the list, the page number and the time from one page; the list shows the row of the
	/// player (or the searched name), blink_cursor_line, when it is on the page.
	/// </summary>
	protected void SetPage(SIM_Ranking data)
	{
		SIM_RankingCommon common = data.ranking_common;
		m_PageMax = Mathf.Max(common.page_max, 1);
		m_Page = Mathf.Min(Mathf.Max(common.page, 1), m_PageMax);
		m_PageText.Text = m_Page + "/" + m_PageMax;
		m_TimeText.Text = common.str_tm;

		AddItems(data);

		m_ArrowSlider.SetActive(m_ScrollList.Count > 0);
		if (0 < common.blink_cursor_line && common.blink_cursor_line <= m_ScrollList.Count)
		{
			m_ScrollList.ScrollToItem(common.blink_cursor_line - 1, 0f);
		}
	}

	/// <summary>A new row from m_ListItem, added to the list; the caller sets it up before its Start.</summary>
	protected T AddItem<T>() where T : Component
	{
		GameObject item = Instantiate(m_ListItem) as GameObject;
		item.SetActive(true);
		m_ScrollList.AddItem(item);
		return item.GetComponent<T>();
	}
}
