/*
 * Set stores one arena ranking entry and its tap callback; Start then writes rank, name, capped
 * duel points, last week's rank, best rank and most wins in a row into the texts, and a tap hands
 * the entry back.
 */
using UnityEngine;

/// <summary>
/// One row of the arena ranking (RankingViewArena, RankingViewArenaLastWeek).
/// </summary>
[AddComponentMenu("")]
public class RankingArenaListItemScript : MonoBehaviour
{
	public delegate void Callback(SIM_RankingTypeArenaData ranking);
	protected Callback m_TapCallback = null;

	protected SIM_RankingTypeArenaData m_Ranking = null;

	public SpriteText	m_RankingNo;
	public SpriteText	m_RankingDuelPoint;		// 戦技場ポイント
	public SpriteText	m_RankingLastWeek;		// 先週の順位
	public SpriteText	m_RankingRankMax;		// 最高順位
	public SpriteText	m_RankingWinMax;		// 最大連勝数
	public SystemText_Active2Script m_RankingButtonName;

	/// <summary>
	/// Caps at fourteen nines: 123456789012345 shows as 99999999999999.
	/// </summary>
	private long ClipMaxScore( long score )
	{
		return System.Math.Min( score, 99999999999999L );
	}

	// リストをセットアップ
	public void Set(SIM_RankingTypeArenaData ranking, Callback dlgt)
	{
		// A null entry is ignored, so Start later writes nothing.
		if (ranking == null) return;

		m_Ranking = ranking;
		m_TapCallback = dlgt;
	}

	/// <summary>
	/// Runs once, so Set must come before it; a later Set leaves the texts unchanged.
	/// </summary>
	private void Start()
	{
		if ( m_Ranking == null ) return;

		m_RankingNo.Text = System.Convert.ToString( m_Ranking.rank );
		m_RankingButtonName.Text = System.Convert.ToString( m_Ranking.name );
		m_RankingDuelPoint.Text = System.Convert.ToString( ClipMaxScore( m_Ranking.duel_point ) );
		m_RankingLastWeek.Text = System.Convert.ToString( m_Ranking.rank_last_week );
		m_RankingRankMax.Text = System.Convert.ToString( m_Ranking.rank_max );
		m_RankingWinMax.Text = System.Convert.ToString( m_Ranking.win_max );
	}

	/**
	タップイベント
	*/
	private void Tap()
	{
		if ( m_TapCallback != null )
		{
			m_TapCallback( m_Ranking );
		}
	}
}
