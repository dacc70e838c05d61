/*
 * Fills one raid row of a ranking list from the record passed to Set and hands that record to the
 * callback on tap. Start, run once by Unity, writes the rank, name, clipped raid points, last
 * week's rank, best rank and win max, so Set must come before it.
 */
using UnityEngine;

[AddComponentMenu("")]
public class RankingRaidListItemScript : MonoBehaviour
{
	public delegate void Callback(SIM_RankingTypeRaidData ranking);
	protected Callback m_TapCallback = null;

	protected SIM_RankingTypeRaidData m_Ranking = null;

	public SpriteText	m_RankingNo;
	public SpriteText	m_RankingRaidPoint;
	public SpriteText	m_RankingLastWeek;
	public SpriteText	m_RankingRankMax;
	public SpriteText	m_RankingWinMax;
	public SystemText_Active2Script m_RankingButtonName;
	public PackedSprite m_IconRaid;

	private long ClipMaxScore( long score )
	{
		return System.Math.Min( score, 99999999999999L );
	}

	// リストをセットアップ
	public void Set(SIM_RankingTypeRaidData ranking, Callback dlgt)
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
		// raid_point holds the server's raid_score value and is capped at 99999999999999 for
		// display.
		m_RankingRaidPoint.Text = System.Convert.ToString( ClipMaxScore( m_Ranking.raid_point ) );
		m_RankingLastWeek.Text = System.Convert.ToString( m_Ranking.rank_last_week );
		m_RankingRankMax.Text = System.Convert.ToString( m_Ranking.rank_max );
		m_RankingWinMax.Text = System.Convert.ToString( m_Ranking.win_max );

	// The raid icon is always hidden by a zero scale, and no animation is set for it.
	m_IconRaid.transform.localScale = Vector3.zero;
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
