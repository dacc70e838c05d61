using System;
using System.Collections;
using UnityEngine;

using ReportNS;

/// <summary>
/// The root of the "Report" scene (the battle-report list): one page of reports in their rows,
/// paging, the search, and a report's battle (ReportBattle, whence its replay). The list is the
/// player's own reports, the alliance's (ReportContextScript's alliance mode, set by the alliance
/// top), or the arena's when an arena screen sent the player here (the arena transition).
/// </summary>
[AddComponentMenu("")]
public class ReportApplicationScript : MonoBehaviour
{
	/// <summary>
	/// What the report list shows: ordinary battle reports, or arena reports (whose items have no
	/// location link). NORMAL is 0, the items' default.
	/// </summary>
	public enum MODE
	{
		NORMAL,
		ARENA,
	}

	public UIScrollList			m_ScrollList;
	public ArrowSliderScript	m_ArrowSlider;
	public GameObject			m_PrefabListItem;		// 行 (ReportListItemProxyScript)
	public SpriteText			m_PageNumber;
	public SpriteText			m_NoItemText;
	public ShopNetAccessScript	m_NetAccess;

	protected MODE						m_Mode			= MODE.NORMAL;
	protected AppGlobal.ArenaTransition	m_Transition	= AppGlobal.ArenaTransition.None;
	protected bool						m_AllianceMode	= false;
	protected CNetUserListRequest		m_ListRequest;
	protected int						m_CurrentPage	= 0;
	protected int						m_TotalPage		= 0;
	protected GameObject				m_OuterUI		= null;

	private void Start()
	{
		ReportContextScript.SetDestroyFlg(true);
		m_Transition = AppGlobal.GetArenaTransition();
		m_Mode = (m_Transition != AppGlobal.ArenaTransition.None) ? MODE.ARENA : MODE.NORMAL;
		m_AllianceMode = ReportContextScript.GetAllianceMode();
		if (m_Mode == MODE.ARENA)
		{
			m_ListRequest = new CNetArenaListRequest();
		}
		else
		{
			m_ListRequest = new CNetUserListRequest();
			m_ListRequest.Mode = m_AllianceMode ? CNetUserListRequest.MODE.ALLIANCE : CNetUserListRequest.MODE.USER;
		}
		StartCoroutine(AccessPage(ReportContextScript.Page));
	}

	private void OnDestroy()
	{
		ReportContextScript.OnSceneChange();
	}

	private IEnumerator AccessPage(int page)
	{
		// The first page may have been fetched during the fade (the arena's list is not).
		if (CommonPrefetch.Mode != CommonPrefetch.EXEC_MODE.NONE && m_Mode == MODE.NORMAL)
		{
			while (CommonPrefetch.Mode == CommonPrefetch.EXEC_MODE.BUSY)
			{
				yield return null;
			}
			m_ListRequest = CReportPrefetch.s_Result;
			CommonPrefetch.Reset();
		}
		else
		{
			CommonPrefetch.Reset();
			m_ListRequest.Init(ReportContextScript.Type, page
				, ReportContextScript.m_FilterNameType, ReportContextScript.m_FilterName
				, ReportContextScript.m_FilterCoordType, ReportContextScript.m_FilterCoordX, ReportContextScript.m_FilterCoordY);
			yield return StartCoroutine(m_NetAccess.Access(m_ListRequest));
		}
		if (m_ListRequest.IsError())
		{
			yield break;
		}

		SIM_ReportList list = m_ListRequest.ResponseData.data;
		m_CurrentPage = Math.Max(list.page, 1);
		m_TotalPage = Math.Max(list.page_max, 1);
		m_PageNumber.Text = string.Format("{0}/{1}", m_CurrentPage, m_TotalPage);

		m_ScrollList.ClearList(true);
		m_NoItemText.gameObject.SetActive(list.reports.Length <= 0);
		m_NoItemText.Text = MLTable.GetString(2223);
		foreach (SIM_ReportList.SIM_Report report in list.reports)
		{
			GameObject item = Instantiate(m_PrefabListItem) as GameObject;
			item.SetActive(true);
			ReportListItemProxyScript proxy = item.GetComponent<ReportListItemProxyScript>();
			proxy.m_SimReport = new ReportDataAdapter();
			proxy.m_SimReport.m_SimList = list;
			proxy.m_SimReport.m_SimReport = report;
			proxy.m_TapReport = TapReport;
			proxy.m_TapLocation = TapLocation;
			proxy.m_TapSearch = TapItemSearch;
			proxy.m_Mode = m_Mode;
			m_ScrollList.AddItem(item);
		}
		m_ArrowSlider.AdjustSlider();
	}

	private void SetPage(int page)
	{
		if (page != m_CurrentPage)
		{
			StartCoroutine(AccessPage(page));
		}
	}

	private void TapNext()		{ SetPage(Math.Min(m_CurrentPage + 1, m_TotalPage)); }
	private void TapBefore()	{ SetPage(Math.Max(m_CurrentPage - 1, 1)); }
	private void TapFirst()		{ SetPage(1); }
	private void TapLast()		{ SetPage(m_TotalPage); }

	/// <summary>
	/// The report's battle: the list, page and report go with the player, and the arena mode too.
	/// </summary>
	private void TapReport(ReportDataAdapter report)
	{
		ReportContextScript.Current = report.m_SimReport;
		ReportContextScript.Page = m_CurrentPage;
		ReportContextScript.SetAllianceMode(m_AllianceMode);
		ReportContextScript.SetDestroyFlg(false);
		AppGlobal.SetArenaTransition(m_Transition);
		StartCoroutine(WaitFadeOut("ReportBattle"));
	}

	private void TapLocation(ReportDataAdapter report)
	{
		UICommon common = GetComponent<UICommon>();
		if (common)
		{
			AppGlobal.fieldJumpID = ServerUtility.GetMapFieldId(report.m_SimReport.battle.defense.lx, report.m_SimReport.battle.defense.ly);
			common.SendMessage("PushMapButton");
		}
	}

	private IEnumerator WaitFadeOut(string next_scene)
	{
		CNetworkPrefetch.instance.Prefetch(next_scene);
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);
		SceneTransitionScript.LoadLevel(next_scene);
	}

	// 検索 ------------------------------------------------------------

	private void TapSearch()
	{
		if (m_OuterUI == null)
		{
			StartCoroutine(CoSearch(null, ReportSelectSearchWindowScript.SELECT_STATUS.NONE));
		}
	}

	/// <summary>
	/// A row's search: which side's player or place to look for, then the search window with it.
	/// </summary>
	private void TapItemSearch(ReportDataAdapter report)
	{
		if (m_OuterUI == null)
		{
			StartCoroutine(CoSelectSearch(report.m_SimReport));
		}
	}

	private GameObject OpenWindow(string path)
	{
		m_OuterUI = Instantiate(ResourceManager.Load(path)) as GameObject;
		m_OuterUI.transform.localPosition = new Vector3(0, 0, transform.localPosition.z - 2);
		SceneManager.AppendSceneRoot(m_OuterUI);
		return m_OuterUI;
	}

	private IEnumerator CoSelectSearch(SIM_ReportList.SIM_Report report)
	{
		ReportSelectSearchWindowScript select = OpenWindow("SIM/Report/Prefabs/ReportSelectSearchWindow").GetComponent<ReportSelectSearchWindowScript>();
		select.SetInitData(report, m_ListRequest.Mode);
		while (select.Status == PoleGenericWindowScript.STATUS.SCREEN_DETAIL
			&& select.SelectStatus == ReportSelectSearchWindowScript.SELECT_STATUS.NONE)
		{
			yield return null;
		}
		ReportSelectSearchWindowScript.SELECT_STATUS status = select.SelectStatus;
		Destroy(m_OuterUI);
		m_OuterUI = null;
		if (status != ReportSelectSearchWindowScript.SELECT_STATUS.NONE)
		{
			yield return StartCoroutine(CoSearch(report, status));
		}
	}

	/// <summary>
	/// The search window, filled from the filters in use or from the side of a report chosen; OK
	/// keeps its filters (name type 1 defence, 2 attack, 3 both; place type 2) and lists page 1.
	/// </summary>
	private IEnumerator CoSearch(SIM_ReportList.SIM_Report report, ReportSelectSearchWindowScript.SELECT_STATUS select)
	{
		ReportSearchWindowScript script = OpenWindow("SIM/UI/ReportSearchWindow").GetComponent<ReportSearchWindowScript>();
		script.Mode = m_ListRequest.Mode;
		if (report != null)
		{
			bool attack = select == ReportSelectSearchWindowScript.SELECT_STATUS.ATTACK_PLAYER || select == ReportSelectSearchWindowScript.SELECT_STATUS.ATTACK_LOCATION;
			bool player = select == ReportSelectSearchWindowScript.SELECT_STATUS.ATTACK_PLAYER || select == ReportSelectSearchWindowScript.SELECT_STATUS.DEFENSE_PLAYER;
			SIM_ReportList.SIM_Report.SIM_Battle.SIM_Player side = attack ? report.battle.attack : report.battle.defense;
			script.EnablePlayer = player;
			script.PlayerName = side.user_name;
			script.Attack = player;
			script.Defense = player;
			script.EnableLocation = !player;
			script.LocationX = side.lx;
			script.LocationY = side.ly;
		}
		else
		{
			int name_type = ReportContextScript.m_FilterNameType;
			script.EnablePlayer = name_type != 0;
			script.PlayerName = ReportContextScript.m_FilterName;
			script.Attack = name_type == 2 || name_type == 3;
			script.Defense = name_type == 1 || name_type == 3;
			script.EnableLocation = ReportContextScript.m_FilterCoordType != 0;
			script.LocationX = ReportContextScript.m_FilterCoordX;
			script.LocationY = ReportContextScript.m_FilterCoordY;
		}

		while (script.Status == PoleGenericWindowScript.STATUS.SCREEN_DETAIL)
		{
			yield return null;
		}
		bool ok = script.Status == PoleGenericWindowScript.STATUS.OK;
		if (ok)
		{
			ReportContextScript.m_FilterName = script.PlayerName;
			ReportContextScript.m_FilterNameType = !script.EnablePlayer ? 0 : (script.Attack ? 2 : 0) + (script.Defense ? 1 : 0);
			ReportContextScript.m_FilterCoordType = script.EnableLocation ? 2 : 0;
			ReportContextScript.m_FilterCoordX = script.LocationX;
			ReportContextScript.m_FilterCoordY = script.LocationY;
		}
		Destroy(m_OuterUI);
		m_OuterUI = null;
		if (ok)
		{
			m_CurrentPage = 0;
			yield return StartCoroutine(AccessPage(1));
		}
	}
}
