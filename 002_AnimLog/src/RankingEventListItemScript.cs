using UnityEngine;

/// <summary>
/// One row of an event ranking (RankingViewEvent). The event's captions say what score and the
/// three values are; a value the reply left out shows as "-".
/// </summary>
[AddComponentMenu("")]
public class RankingEventListItemScript : MonoBehaviour
{
	public delegate void Callback(SIM_RankingTypeEventData ranking);
	protected Callback m_TapCallback = null;

	protected SIM_RankingTypeEventData m_Ranking = null;

	public SpriteText	m_RankingNo;
	public SpriteText	m_RankingScore;
	public SpriteText	m_RankingValue1;
	public SpriteText	m_RankingValue2;
	public SpriteText	m_RankingValue3;
	public SystemText_Active2Script m_RankingButtonName;
	public PackedSprite	m_IconArena;

	public NationalFlag m_Nation;

	private long ClipMaxScore( long score )
	{
		return System.Math.Min( score, 99999999999999L );
	}

	// リストをセットアップ
	public void Set(SIM_RankingTypeEventData ranking, Callback dlgt)
	{
		if (ranking == null) return;

		m_Ranking = ranking;
		m_TapCallback = dlgt;
	}

	/// <summary>
	/// Fills the row once, so Set must come before Start. score, value_1 and value_2 read -1 when
	/// the reply has none (RankingNetAccessScript).
	/// </summary>
	private void Start()
	{
		if ( m_Ranking == null ) return;

		m_RankingNo.Text = System.Convert.ToString( m_Ranking.rank );
		m_RankingButtonName.Text = System.Convert.ToString( m_Ranking.name );
		m_RankingScore.Text = m_Ranking.score < 0 ? "-" : System.Convert.ToString( ClipMaxScore( m_Ranking.score ) );
		m_RankingValue1.Text = m_Ranking.value_1 < 0 ? "-" : System.Convert.ToString( m_Ranking.value_1 );
		m_RankingValue2.Text = m_Ranking.value_2 < 0 ? "-" : System.Convert.ToString( m_Ranking.value_2 );
		m_RankingValue3.Text = System.Convert.ToString( m_Ranking.value_3 );

		// Grades 1 to 4 show frames 0 to 3 of the award icon; any other grade hides it, as in
		// RankingPersonalListItemScript.
		if ( 1 <= m_Ranking.arena_award_grade && m_Ranking.arena_award_grade <= 4 )
		{
			m_IconArena.PlayAnim( 0, m_Ranking.arena_award_grade - 1 );
			m_IconArena.PauseAnim();
		}
		else
		{
			m_IconArena.transform.localScale = Vector3.zero;
		}

		m_Nation.Initialize( m_Ranking.nation, false );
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
