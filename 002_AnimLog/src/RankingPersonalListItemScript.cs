/*
 * Fills one personal row of a ranking list and reports taps on it. Set stores the record and the
 * callback. Start, run once by Unity, then writes the rank, scores, population and name, sets the
 * arena award icon and the rank badge, and picks the flag. A Set after Start has run does not
 * redraw the row. Tap returns the stored record to the callback.
 */
using UnityEngine;

[AddComponentMenu("")]
public class RankingPersonalListItemScript : MonoBehaviour
{
	public delegate void Callback(SIM_RankingTypePersonalData ranking);
	protected Callback m_TapCallback = null;

	protected SIM_RankingTypePersonalData m_Ranking = null;

	public SpriteText m_RankingNo;
	public SpriteText m_RankingDefenseScore;
	public SpriteText m_RankingAttackScore;
	public SpriteText m_RankingArena;
	public SpriteText m_RankingAllScore;
	public SpriteText m_RankingAllPopulation;
	public SystemText_Active2Script m_RankingButtonName;
	public PackedSprite m_IconArena;
	public PackedSprite m_Rank;
	
	public NationalFlag m_Nation;

	private long ClipMaxScore( long score )
	{
		return System.Math.Min( score, 99999999999999L );
	}

	// リストをセットアップ
	public void Set(SIM_RankingTypePersonalData ranking, Callback dlgt)
	{
		if (ranking == null) return;

		m_Ranking = ranking;
		m_TapCallback = dlgt;
	}

	private void Start()
	{
		if ( m_Ranking == null ) return;

		m_RankingNo.Text = System.Convert.ToString( m_Ranking.rank );
		// Defense, attack and total are capped at 99999999999999 for display, while population is
		// shown as is.
		m_RankingDefenseScore.Text = System.Convert.ToString( ClipMaxScore( m_Ranking.defense ) );
		m_RankingAttackScore.Text = System.Convert.ToString( ClipMaxScore( m_Ranking.attack ) );
		m_RankingAllScore.Text = System.Convert.ToString( ClipMaxScore( m_Ranking.total ) );
		m_RankingAllPopulation.Text = System.Convert.ToString( m_Ranking.population );
		m_RankingButtonName.Text = System.Convert.ToString( m_Ranking.name );
		
		int iPlaySetting = -1;
		
		// 表示のアニメ設定
		switch( m_Ranking.arena_award_grade )
		{
		// Grade 0, and any grade outside 1 to 4, gets -1, which hides the icon below. Grades 1 to
		// 4 map to settings 0 to 3, so grade 3 plays setting 2.
		default:
		case 0:
			iPlaySetting = -1; // 上げない
			break;
		case 1:
			iPlaySetting = 0;
			break;
		case 2:
			iPlaySetting = 1;
			break;
		case 3:
			iPlaySetting = 2;
			break;
		case 4:
			iPlaySetting = 3;
			break;
		}
		
		if( iPlaySetting < 0 )
		{
			// A zero scale makes the icon invisible, and no animation is started for it.
			m_IconArena.transform.localScale = Vector3.zero;
		}
		else
		{
			m_IconArena.PlayAnim( 0, iPlaySetting );
			m_IconArena.PauseAnim();
		}
		
		SIM_RankingTypePersonalData.RANKINGTYPE_PERSONAL type = (SIM_RankingTypePersonalData.RANKINGTYPE_PERSONAL)m_Ranking.type;
		
		// The variable is reused for the rank badge, so it is reset here.
		iPlaySetting = 0;
		
		// 表示のアニメ設定
		switch( type )
		{
		case SIM_RankingTypePersonalData.RANKINGTYPE_PERSONAL.GOLD:
			iPlaySetting = 0;
			break;
		// Types other than GOLD and SEVEROTY get setting 1.
		default:
		case SIM_RankingTypePersonalData.RANKINGTYPE_PERSONAL.NORMAL:
			iPlaySetting = 1;
			break;
		case SIM_RankingTypePersonalData.RANKINGTYPE_PERSONAL.SEVEROTY:
			iPlaySetting = 2;
			break;
		}
		
		m_Rank.PlayAnim( 0, iPlaySetting );
		m_Rank.PauseAnim();
		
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
