using UnityEngine;

using ReportNS;

/// <summary>
/// State the report screens share across scenes (Report, ReportBattle, AnimationLog and the
/// boards that attach reports): the list type and page shown, the search filters, the report
/// being viewed (Current, or only its ReportID when opened from a board) and its battle detail.
/// Every report scene sets the destroy flag when it starts and clears it before moving on to
/// another report scene; when a scene closes with the flag still set (the player left the report
/// screens), OnSceneChange clears the whole context.
/// </summary>
[AddComponentMenu("")]
public static class ReportContextScript
{
	/// <summary>
	/// Report types (SIM_ReportList.SIM_Report.type) that the arena sets as Type before replaying
	/// a battle.
	/// </summary>
	public enum TYPE
	{
		ARENA_RANK_BATTLE	= 29,	// 雑兵ランキング_バトル
		ARENA_EVENT_BATTLE	= 31,	// 公開戦_バトル
		ARENA_FREE_BATTLE	= 33,	// 試し斬り_バトル
	}

	public static SIM_ReportList.SIM_Report	Current		= null;		// 表示中のレポート
	public static long						ReportID	= 0;		// レポートIDだけ分かっているとき (0以下:なし)
	public static int						Type		= 0;		// 一覧の種類 / レポートの種類
	public static int						Page		= 1;		// 一覧のページ

	public static SIM_ReportBattleDetail	m_Detail	= null;		// 表示中の戦闘詳細
	public static SIM_Telop					m_Telop		= null;		// 再生後に出すテロップ
	public static bool						m_HasDebris	= false;	// 廃墟襲撃を実行した
	public static bool						m_TutorialMode = false;	// チュートリアル中

	// 検索条件
	public static int		m_FilterNameType	= 0;				// 名前 (0:なし 1:防衛側 2:攻撃側 3:両方)
	public static string	m_FilterName		= string.Empty;		// 検索する名前
	public static int		m_FilterCoordType	= 0;				// 座標 (0:なし 2:指定)
	public static int		m_FilterCoordX		= 0;				// X座標
	public static int		m_FilterCoordY		= 0;				// Y座標

	private static bool		s_AllianceMode		= false;			// 同盟のレポートを扱う
	private static bool		s_DestroyFlg		= false;			// シーン切り替えで消す

	/// <summary>
	/// Whether the next scene change (OnSceneChange) clears the context.
	/// </summary>
	public static bool DestroyFlg
	{
		get { return s_DestroyFlg; }
		set { s_DestroyFlg = value; }
	}

	public static void SetDestroyFlg(bool flg)
	{
		s_DestroyFlg = flg;
	}

	public static void SetAllianceMode(bool mode)
	{
		s_AllianceMode = mode;
	}

	public static bool GetAllianceMode()
	{
		return s_AllianceMode;
	}

	/// <summary>
	/// Called when a report scene closes: clears the context when the destroy flag is still set.
	/// </summary>
	public static void OnSceneChange()
	{
		if (s_DestroyFlg)
		{
			Clear();
		}
	}

	/// <summary>
	/// Back to the starting state: no report, the first page of list type 0, no filters, and both
	/// flags off. The tutorial flag is left as it is.
	/// </summary>
	public static void Clear()
	{
		Current				= null;
		ReportID			= 0;
		Type				= 0;
		Page				= 1;
		m_Detail			= null;
		m_Telop				= null;
		m_HasDebris			= false;
		m_FilterNameType	= 0;
		m_FilterName		= string.Empty;
		m_FilterCoordType	= 0;
		m_FilterCoordX		= 0;
		m_FilterCoordY		= 0;
		s_AllianceMode		= false;
		s_DestroyFlg		= false;
	}

	/// <summary>
	/// The list a report was opened from, as the battle detail request names it: the player's own
	/// reports or the alliance's.
	/// </summary>
	public static int ListType(bool alliance_mode)
	{
		return (int)(alliance_mode ? CNetUserListRequest.MODE.ALLIANCE : CNetUserListRequest.MODE.USER);
	}

	/// <summary>
	/// The result of the current report for the attacking side. battle_result is the attacker's
	/// result (nonzero: the attacker won) and the draw flag takes priority, as in the report list.
	/// Without a report (or its battle) the result is a draw.
	/// </summary>
	public static Report.BTL_END_RESULT ResultAttackSide()
	{
		SIM_ReportList.SIM_Report report = CurrentReport();
		if (report == null || report.battle == null)
		{
			return Report.BTL_END_RESULT.DRAW;
		}
		if (report.battle.battle_draw != 0)
		{
			return Report.BTL_END_RESULT.DRAW;
		}
		return (report.battle.battle_result != 0) ? Report.BTL_END_RESULT.WIN : Report.BTL_END_RESULT.LOSE;
	}

	/// <summary>
	/// The same result seen from the other side: a win becomes a loss and a loss a win.
	/// </summary>
	public static Report.BTL_END_RESULT InvertResult(Report.BTL_END_RESULT result)
	{
		switch (result)
		{
		case Report.BTL_END_RESULT.WIN:		return Report.BTL_END_RESULT.LOSE;
		case Report.BTL_END_RESULT.LOSE:	return Report.BTL_END_RESULT.WIN;
		default:							return result;
		}
	}

	/// <summary>
	/// The side the player fought on: defense when the player is the defender (and not also the
	/// attacker), otherwise attack, which is also the side a third party sees the battle from.
	/// </summary>
	public static Report.BTL_SIDE_KIND GetPlayerSide()
	{
		SIM_ReportList.SIM_Report report = CurrentReport();
		if (report != null && report.battle != null)
		{
			if (ServerComWork.userID != report.battle.attack.user_id
			 && ServerComWork.userID == report.battle.defense.user_id)
			{
				return Report.BTL_SIDE_KIND.DEFENSE;
			}
		}
		return Report.BTL_SIDE_KIND.ATTACK;
	}

	/// <summary>
	/// The result of the current report for the side the player fought on (GetPlayerSide).
	/// </summary>
	public static Report.BTL_END_RESULT GetPlayerResult()
	{
		Report.BTL_END_RESULT result = ResultAttackSide();
		if (GetPlayerSide() == Report.BTL_SIDE_KIND.DEFENSE)
		{
			return InvertResult(result);
		}
		return result;
	}

	/// <summary>
	/// The monster of the current battle detail that stands at position on the given side.
	/// position is a position mask as in the battle texts: the slot with exactly that mask, or
	/// else the slot whose mask covers it (a large monster stands on two positions). null when
	/// there is no detail or no such monster.
	/// </summary>
	public static SIM_ReportBattleDetail.SIM_BattleMonster GetMonster(Report.BTL_SIDE_KIND side, int position)
	{
		if (m_Detail == null)
		{
			return null;
		}

		SIM_ReportBattleDetail.SIM_BattleMonster[] slots;
		if (side == Report.BTL_SIDE_KIND.DEFENSE)
		{
			slots = new SIM_ReportBattleDetail.SIM_BattleMonster[] {
				m_Detail.mons_d0, m_Detail.mons_d1, m_Detail.mons_d2, m_Detail.mons_d3, m_Detail.mons_d4, m_Detail.mons_d5 };
		}
		else
		{
			slots = new SIM_ReportBattleDetail.SIM_BattleMonster[] {
				m_Detail.mons_a0, m_Detail.mons_a1, m_Detail.mons_a2, m_Detail.mons_a3, m_Detail.mons_a4, m_Detail.mons_a5 };
		}

		for (int i = 0; i < slots.Length; i++)
		{
			if (slots[i] != null && slots[i].id != 0 && slots[i].posmask == position)
			{
				return slots[i];
			}
		}
		if (position <= 0)
		{
			return null;
		}
		for (int i = 0; i < slots.Length; i++)
		{
			if (slots[i] != null && slots[i].id != 0 && (slots[i].posmask & position) == position)
			{
				return slots[i];
			}
		}
		return null;
	}

	// 表示中のレポート (無いときは戦闘詳細のレポート)
	private static SIM_ReportList.SIM_Report CurrentReport()
	{
		if (Current != null)
		{
			return Current;
		}
		return (m_Detail != null) ? m_Detail.report : null;
	}
}
