using UnityEngine;

/// <summary>
/// The tab rows of the Ranking screen. m_TabsReport holds the tabs of the normal rankings and one
/// tab an event, m_TabsArena those of the arena, raid and rank rankings; RankingViewManager shows
/// both rows and a Setup keeps the row of the screen's mode, shows the tabs of that mode and turns
/// on the tab of the ranking the reply holds (ranking_common.type).
/// </summary>
[AddComponentMenu("")]
public class RankingTabControler : MonoBehaviour
{
	public GameObject		m_TabsArena;			// 戦技場・投擲イベント・ランキングランキングのタブ
	public GameObject		m_TabsReport;			// 通常ランキングのタブ

	// 通常ランキングのタブ
	public UIPanelTab		m_TabAlliance;			// 同盟
	public UIPanelTab		m_TabPersonalAll;		// 個人(総合)
	public UIPanelTab		m_TabPersonalAttack;	// 個人(侵攻)
	public UIPanelTab		m_TabPersonalDefense;	// 個人(防衛)
	public UIPanelTab		m_TabNation;			// 陣営

	// 戦技場・投擲イベント・ランキングランキングのタブ
	public UIPanelTab		m_TabArena;				// 戦技場
	public UIPanelTab		m_TabArenaLastWeek;		// 戦技場：先週の結果
	public UIPanelTab		m_TabRaid;				// 投擲イベント
	public UIPanelTab		m_TabRaidLastWeek;		// 投擲イベント：先週の結果
	public UIPanelTab		m_TabRank;				// ランキングランキング
	public UIPanelTab		m_TabRankTotal;			// ランキングランキング：総合
	public UIPanelTab		m_TabRankLast;			// ランキングランキング：最終結果

	// イベントタブの雛形（非表示）とそのパネルの雛形、タブの間隔
	public UIPanelTab		m_EventTab;
	public UIPanel			m_EventPanel;
	public float			m_EventTabSpace;

	/// <summary>全陣営: the normal tabs with the nation ranking, and the event tabs.</summary>
	public void Setup(SIM_Ranking data, ref RankingViewManager.CEventManage[] events)
	{
		SetupReport(data, events, true);
	}

	/// <summary>自陣営: the normal tabs without the nation ranking (the player's own nation only), and the event tabs.</summary>
	public void SetupNation(SIM_Ranking data, ref RankingViewManager.CEventManage[] events)
	{
		SetupReport(data, events, false);
	}

	public void SetupArena(SIM_Ranking data)
	{
		SetupArenaTabs(data, m_TabArena, m_TabArenaLastWeek);
	}

	public void SetupRaid(SIM_Ranking data)
	{
		SetupArenaTabs(data, m_TabRaid, m_TabRaidLastWeek);
	}

	public void SetupRank(SIM_Ranking data)
	{
		SetupArenaTabs(data, m_TabRank, m_TabRankTotal, m_TabRankLast);
	}

	private void SetupReport(SIM_Ranking data, RankingViewManager.CEventManage[] events, bool nation)
	{
		m_TabsArena.SetActive(false);

		m_TabNation.gameObject.SetActive(nation);

		MakeEventTabs(events);

		UIPanelTab tab = GetEventTab(events, data.ranking_common.type);
		if (tab == null)
		{
			tab = GetTab(data.ranking_common.type);
		}
		SelectTab(tab);
	}

	private void SetupArenaTabs(SIM_Ranking data, params UIPanelTab[] shown)
	{
		m_TabsReport.SetActive(false);

		UIPanelTab[] all = { m_TabArena, m_TabArenaLastWeek, m_TabRaid, m_TabRaidLastWeek, m_TabRank, m_TabRankTotal, m_TabRankLast };
		foreach (UIPanelTab tab in all)
		{
			tab.gameObject.SetActive(System.Array.IndexOf(shown, tab) >= 0);
		}

		SelectTab(GetTab(data.ranking_common.type));
	}

	/// <summary>
	/// One tab and one panel an event, copied from the templates beside them: the tab reads the
	/// event's tab name, calls the manager's TapEvent0, TapEvent1... in event order and brings in
	/// its panel, which holds the event's view. They are kept in the event entries, whose owner
	/// destroys them.
	/// </summary>
	private void MakeEventTabs(RankingViewManager.CEventManage[] events)
	{
		if (events == null)
		{
			return;
		}

		RankingViewManager manager = GetComponentInParent<RankingViewManager>();
		for (int i = 0; i < events.Length; ++i)
		{
			RankingViewManager.CEventManage man = events[i];

			UIPanel panel = Instantiate(m_EventPanel) as UIPanel;
			panel.transform.parent = m_EventPanel.transform.parent;
			panel.transform.localPosition = m_EventPanel.transform.localPosition;
			panel.gameObject.SetActive(false);
			man.m_View.transform.parent = panel.transform;
			man.m_View.transform.localPosition = Vector3.zero;

			UIPanelTab tab = Instantiate(m_EventTab) as UIPanelTab;
			tab.transform.parent = m_EventTab.transform.parent;
			tab.transform.localPosition = m_EventTab.transform.localPosition + new Vector3(m_EventTabSpace * i, 0f, 0f);
			tab.gameObject.SetActive(true);
			tab.Text = man.m_SimData.tab_name;
			tab.panel = panel;
			tab.scriptWithMethodToInvoke = manager;
			tab.methodToInvoke = "TapEvent" + i;

			man.m_Tab = tab;
			man.m_Panel = panel;
		}
	}

	private UIPanelTab GetEventTab(RankingViewManager.CEventManage[] events, int type)
	{
		if (events == null)
		{
			return null;
		}
		foreach (RankingViewManager.CEventManage man in events)
		{
			if (man.m_SimData.type == type)
			{
				return man.m_Tab;
			}
		}
		return null;
	}

	// The tab of a ranking type; none for an event type or one without a tab.
	private UIPanelTab GetTab(int type)
	{
		switch ((SIM_RankingCommon.RANKING_TYPE)type)
		{
		case SIM_RankingCommon.RANKING_TYPE.ALLIANCE:			return m_TabAlliance;
		case SIM_RankingCommon.RANKING_TYPE.PERSONAL_TOTAL:		return m_TabPersonalAll;
		case SIM_RankingCommon.RANKING_TYPE.PERSONAL_ATTACK:	return m_TabPersonalAttack;
		case SIM_RankingCommon.RANKING_TYPE.PERSONAL_DEFENCE:	return m_TabPersonalDefense;
		case SIM_RankingCommon.RANKING_TYPE.NATION:				return m_TabNation;
		case SIM_RankingCommon.RANKING_TYPE.ARENA:				return m_TabArena;
		case SIM_RankingCommon.RANKING_TYPE.ARENA_LAST_WEEK:	return m_TabArenaLastWeek;
		case SIM_RankingCommon.RANKING_TYPE.RAID:				return m_TabRaid;
		case SIM_RankingCommon.RANKING_TYPE.RAID_LAST_WEEK:		return m_TabRaidLastWeek;
		case SIM_RankingCommon.RANKING_TYPE.RANK:				return m_TabRank;
		case SIM_RankingCommon.RANKING_TYPE.RANK_TOTAL:			return m_TabRankTotal;
		case SIM_RankingCommon.RANKING_TYPE.RANK_LAST:			return m_TabRankLast;
		}
		return null;
	}

	// Turning the tab on brings its panel in and turns the other tabs of its row off.
	private void SelectTab(UIPanelTab tab)
	{
		if (tab != null)
		{
			tab.Value = true;
		}
	}
}
