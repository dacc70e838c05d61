/*
 * Fills one arena rank row from the record passed to Set and returns that record through the
 * callback on tap. Start writes the rank, name, clipped duel score and last week's rank, so Set
 * has to run before it.
 */
using UnityEngine;

[AddComponentMenu("")]
public class RankingRankListItemScript : MonoBehaviour
{
	public delegate void Callback(SIM_RankingTypeArenaRankData ranking);
	protected Callback m_TapCallback = null;

	protected SIM_RankingTypeArenaRankData m_Ranking = null;

	public SpriteText	 m_RankingNo;
	public SpriteText	 m_RankingPoint;
	public SpriteText	 m_RankingLastWeek;
	public SystemText_Active2Script m_RankingRank;
	public SystemText_Active2Script m_RankingRankBest;
	public SystemText_Active2Script m_RankingButtonName;
	public PackedSprite m_IconArena;

	private long ClipMaxScore( long score )
	{
		return System.Math.Min( score, 99999999999999L );
	}

	// リストをセットアップ
	public void Set(SIM_RankingTypeArenaRankData ranking, Callback dlgt)
	{
		if (ranking == null) return;

		m_Ranking = ranking;
		m_TapCallback = dlgt;
	}

	private void Start()
	{
		if ( m_Ranking == null ) return;

		m_RankingNo.Text = System.Convert.ToString( m_Ranking.rank );
		m_RankingButtonName.Text = System.Convert.ToString( m_Ranking.name );
		m_RankingPoint.Text = System.Convert.ToString( ClipMaxScore( m_Ranking.duel_score ) );
		m_RankingLastWeek.Text = System.Convert.ToString( m_Ranking.rank_last_week );
		// The rank_id strings go straight to the labels with no conversion.
		m_RankingRank.Text = m_Ranking.rank_id;
		m_RankingRankBest.Text = m_Ranking.rank_id_best;
		// The arena icon is always hidden by a zero scale.
		m_IconArena.transform.localScale = Vector3.zero;
	}

	/**
	タップイベント
	*/
	private void Tap()
	{
		// Without a callback from Set, a tap does nothing.
		if ( m_TapCallback != null )
		{
			m_TapCallback( m_Ranking );
		}
	}
}
