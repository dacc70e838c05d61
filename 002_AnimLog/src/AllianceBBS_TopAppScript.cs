/*
 * Scene controller for the board top screen: four tabs, each with a panel that carries a list
 * panel script, plus a share-management panel. InitItems fills the tab strip once, reads the
 * alliance id, picks a tab from the stored transition, loads its first page and waits for that
 * panel's setup. The page buttons move m_ListPageIndex and call ChangeViewPage on the active
 * panel. Panels call back into ClearList, AddListItem, FixAddListItem, SetPageNum and
 * SetSideButtons. Back-key handlers are pushed and popped with QuitManager in Start and OnDestroy,
 * and again when entering and leaving share management.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Scripts/AllianceBBS/TopAppScript")]
public class AllianceBBS_TopAppScript : AllianceAppBaseScript
{
	[SerializeField] private UIPanel m_PanelShareManage;

	[SerializeField] private UIPanelTab m_TabAllianceBBS;
	[SerializeField] private UIPanelTab m_TabJoinBBS;
	[SerializeField] private UIPanelTab m_TabWorldBBS;
	[SerializeField] private UIPanelTab m_TabWarLog;
	[SerializeField] private UIScrollList m_TabList;
	[SerializeField] private CommonButton m_ButtonNewBoard;
	[SerializeField] private CommonButton m_ButtonShareManage;
	[SerializeField] private CommonButton m_ButtonReturn;
	[SerializeField] private CommonButton m_ButtonShareManageQuit;
	[SerializeField] private GameObject m_OffsetNewBoard2;
	[SerializeField] private GameObject m_OffsetNewBoard3;
	[SerializeField] private UIScrollList m_ScrollList;
	[SerializeField] private ArrowSliderScript m_ArrowSlider;
	[SerializeField] private SpriteText m_PageText;
	[SerializeField] private SpriteText m_TitleText;

	/// <summary>
	/// The panel the page buttons act on; it is null when no tab or share panel is selected.
	/// </summary>
	private AllianceBBS_ListPanelScript m_ActivePanel;
	/// <summary>
	/// The current page (0-based) and the page count, both overwritten by panels through
	/// SetPageNum.
	/// </summary>
	private int m_ListPageIndex;
	private int m_ListPageIndexMax;
	/// <summary>
	/// Stays -1 until InitItems reads the id from the context.
	/// </summary>
	private int m_AllianceID = -1;

	public int MyAllianceID { get { return m_AllianceID; } }

	//override MonoBehaviour
	private void OnDestroy()
	{
		// Undoes Start in reverse order: unregisters the handler, then pops the level it pushed.
		QuitManager.UnregisterBackDelegate(TapReturn);
		QuitManager.PopBackDelegate();
	}

	public override void Start()
	{
		// Pushes a new back-key level before registering TapReturn on it.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapReturn);
		base.Start();
	}

	protected override IEnumerator InitItems()
	{
		// Tab containers are added only while the strip is active and empty, so running this again
		// adds no duplicates.
		if (m_TabList.gameObject.activeInHierarchy && m_TabList.Count <= 0)
		{
			m_TabList.AddItem(m_TabAllianceBBS.transform.GetComponentInParent<UIListItemContainer>().gameObject);
			m_TabList.AddItem(m_TabJoinBBS.transform.GetComponentInParent<UIListItemContainer>().gameObject);
			m_TabList.AddItem(m_TabWorldBBS.transform.GetComponentInParent<UIListItemContainer>().gameObject);
			m_TabList.AddItem(m_TabWarLog.transform.GetComponentInParent<UIListItemContainer>().gameObject);
		}

		m_AllianceID = AllianceBBSContextScript.RecvAllianceID();

		AppGlobal.BBSTransition enter_type = AppGlobal.GetBBSTransition(false);
		// Undefined opens the alliance board tab. A value naming one of the other three tabs opens
		// that tab, and any other value passes null so no tab is selected.
		if (enter_type == AppGlobal.BBSTransition.Undefined)
		{
			SelectTab(m_TabAllianceBBS);
		}
		else if (enter_type == AppGlobal.BBSTransition.AllianceJoinBBS)
		{
			SelectTab(m_TabJoinBBS);
		}
		else if (enter_type == AppGlobal.BBSTransition.WorldBBS)
		{
			SelectTab(m_TabWorldBBS);
		}
		else if (enter_type == AppGlobal.BBSTransition.WarLog)
		{
			SelectTab(m_TabWarLog);
		}
		else
		{
			SelectTab((UIPanelTab)null);
		}
		TapPageFirst();

		// Holds the initialization until the first list load of the active panel is finished.
		if (m_ActivePanel != null)
		{
			while (!m_ActivePanel.IsSetupFinished)
			{
				yield return null;
			}
		}
	}

	protected void SelectTab( UIPanelTab _selected_tab )
	{
		// Reset first, so it ends on the selected tab's panel or stays null when no tab matches.
		m_ActivePanel = null;

		SelectTab(m_TabAllianceBBS, m_TabAllianceBBS == _selected_tab, AppGlobal.BBSTransition.AllianceBBS);
		SelectTab(m_TabJoinBBS, m_TabJoinBBS == _selected_tab, AppGlobal.BBSTransition.AllianceJoinBBS);
		SelectTab(m_TabWorldBBS, m_TabWorldBBS == _selected_tab, AppGlobal.BBSTransition.WorldBBS);
		SelectTab(m_TabWarLog, m_TabWarLog == _selected_tab, AppGlobal.BBSTransition.WarLog);
	}

	protected void SelectTab( UIPanelTab _selected_tab, bool _value, AppGlobal.BBSTransition _flag )
	{
		// Every tab is switched on or off with its panel shown or hidden. The selected one also
		// records its transition and becomes the active panel.
		_selected_tab.Value = _value; 
		_selected_tab.panel.gameObject.SetActive(_value);

		if (_value)
		{
			AppGlobal.SetBBSTransition(_flag, true);
			m_ActivePanel = _selected_tab.panel.GetComponent<AllianceBBS_ListPanelScript>();
		}
	}

	private IEnumerator CoChangeShareManage( bool _is_share_manage )
	{
		// Input is locked through the fade so taps cannot act on a half-switched screen.
		if (m_uiManager)
		{
			m_uiManager.LockInput();
		}

		// Fades out over 0.2 seconds and waits that long before swapping panels.
		FadeManager.BlackOut(0.2f);
		yield return new WaitForSeconds(0.2f);

		if (_is_share_manage)
		{
			m_TitleText.Text = MLTable.GetString(1254);
			// Passing null hides all four tab panels before the share panel is shown.
			SelectTab(null);
			m_PanelShareManage.gameObject.SetActive(true);
			AppGlobal.SetBBSTransition(AppGlobal.BBSTransition.ShareManage, true);
			// SelectTab(null) left the active panel null, so the share panel's list script takes
			// over.
			m_ActivePanel = m_PanelShareManage.GetComponent<AllianceBBS_ListPanelScript>();
		}
		else
		{
			m_TitleText.Text = MLTable.GetString(1817);
			// Leaving share management always returns to the join-board tab.
			SelectTab(m_TabJoinBBS);
			m_PanelShareManage.gameObject.SetActive(false);
		}
		m_TabList.gameObject.SetActive(!_is_share_manage);
		AppGlobal.SetBBSJoinManageMode(_is_share_manage);
		// Loads page 0 of the new active panel; the fade-in waits until its setup has finished.
		TapPageFirst();

		if (m_ActivePanel != null)
		{
			while (!m_ActivePanel.IsSetupFinished)
			{
				yield return null;
			}
		}

		FadeManager.BlackIn(0.2f);
		yield return new WaitForSeconds(0.2f);

		if (m_uiManager)
		{
			m_uiManager.UnlockInput();
		}
	}

	private void TapTab_AllianceBBS()
	{
		SelectTab(m_TabAllianceBBS);
		TapPageFirst();
	}

	private void TapTab_JoinBBS()
	{
		SelectTab(m_TabJoinBBS);
		TapPageFirst();
	}

	private void TapTab_WorldBBS()
	{
		SelectTab(m_TabWorldBBS);
		TapPageFirst();
	}

	private void TapTab_WarLog()
	{
		SelectTab(m_TabWarLog);
		TapPageFirst();
	}

	private void TapReturn()
	{
		StartCoroutine(WaitFadeOut( "AllianceReboot"));
	}

	private void TapNewBoard()
	{
		StartCoroutine(WaitFadeOut( "AllianceBBS_New"));
	}

	private void TapShareManage()
	{
		StartCoroutine(CoChangeShareManage(true));

		// While share management is open, the back key quits it, and TapQuitShareManage removes
		// this handler again.
		QuitManager.PushBackDelegate();
		QuitManager.RegisterBackDelegate(TapQuitShareManage);
	}

	private void TapQuitShareManage()
	{
		StartCoroutine(CoChangeShareManage(false));

		QuitManager.UnregisterBackDelegate(TapQuitShareManage);
		QuitManager.PopBackDelegate();
	}

	private void TapPageBefore()
	{
		// Clamped at the first page.
		--m_ListPageIndex; 
		if (m_ListPageIndex < 0)
		{
			m_ListPageIndex = 0;
		}

		if (m_ActivePanel != null)
		{
			m_ActivePanel.ChangeViewPage(m_ListPageIndex);
		}
	}

	private void TapPageNext()
	{
		++m_ListPageIndex; 
		// Clamped at the last page. Before any SetPageNum the count is 0, so this gives -1.
		if (m_ListPageIndex >= m_ListPageIndexMax)
		{
			m_ListPageIndex = m_ListPageIndexMax - 1;
		}

		if (m_ActivePanel != null)
		{
			m_ActivePanel.ChangeViewPage(m_ListPageIndex);
		}
	}

	private void TapPageFirst()
	{
		m_ListPageIndex = 0;
		
		if (m_ActivePanel != null)
		{
			m_ActivePanel.ChangeViewPage(m_ListPageIndex);
		}
	}

	private void TapPageLast()
	{
		// Uses the page count last reported by the panel; with a count of 5 this shows index 4.
		m_ListPageIndex = m_ListPageIndexMax - 1;
		
		if (m_ActivePanel != null)
		{
			m_ActivePanel.ChangeViewPage(m_ListPageIndex);
		}
	}

	private void TapTabBefore()
	{
		// Scrolls the tab strip by one item width to the left, and TapTabNext does the same to the
		// right.
		CommonMenuBase.ScrollItemWidth(m_TabList, -1);
	}

	private void TapTabNext()
	{
		CommonMenuBase.ScrollItemWidth(m_TabList, 1);
	}

	// scripts/AllianceBBS_ListPanelScript.cs
	public void ClearList()
	{
		m_ScrollList.ClearList(true);
		m_ArrowSlider.AdjustSlider();
	}

	// scripts/AllianceBBS_ListPanelScript.cs
	public void AddListItem( GameObject _game_object )
	{
		m_ScrollList.AddItem(_game_object);
	}

	// scripts/AllianceBBS_ListPanelScript.cs
	public void FixAddListItem()
	{
		m_ArrowSlider.AdjustSlider();
	}

	public void SetSideButtons( bool _valid_new_board, bool _valid_share_manage, bool _valid_return )
	{
		m_ButtonNewBoard.gameObject.SetActive(_valid_new_board);
		if (_valid_share_manage)
		{
			// The new-board button is reparented to one of two anchors, depending on whether the
			// share button is visible. Zeroing localPosition then puts it exactly on that anchor.
			m_ButtonNewBoard.transform.parent = m_OffsetNewBoard3.transform;
		}
		else
		{
			m_ButtonNewBoard.transform.parent = m_OffsetNewBoard2.transform;
		}
		m_ButtonNewBoard.transform.localPosition = Vector3.zero;

		m_ButtonShareManage.gameObject.SetActive(_valid_share_manage);

		m_ButtonReturn.gameObject.SetActive(_valid_return);
		// The return and quit-share buttons are never shown together.
		m_ButtonShareManageQuit.gameObject.SetActive(!_valid_return);
	}

	// scripts/AllianceBBS_ListPanelScript.cs
	public void SetPageNum( int _now_index, int _max_index )
	{
		m_ListPageIndex = _now_index;
		m_ListPageIndexMax = _max_index;

		// Shown 1-based, so index 0 of 3 reads "1/3".
		m_PageText.Text = string.Format("{0}/{1}", m_ListPageIndex + 1, m_ListPageIndexMax);
	}

	//receivers
	private void TapSelectBoard()
	{
		StartCoroutine(WaitFadeOut( "AllianceBBS_Select"));
	}
}
