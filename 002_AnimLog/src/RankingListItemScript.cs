/*
 * Shows one alliance row of a ranking list and reports taps on it. Set stores the record and a
 * callback; Unity then runs Start once, which copies the stored fields into the labels and sets
 * the rank badge and the flag. Set therefore has to run before Start, or the row stays blank, and
 * a later Set does not redraw the row. Tap hands the same stored record back to the callback.
 */
using UnityEngine;

[AddComponentMenu("")]
public class RankingListItemScript : MonoBehaviour
{
	public delegate void Callback(SIM_RankingTypeAllianceData ranking);
	protected Callback m_TapCallback = null;

	protected SIM_RankingTypeAllianceData m_Ranking = null;

	public SpriteText m_RankingNo;
	public SystemText_Active2Script m_RankingAllianceButtonName;
	public SpriteText m_RankingAlliancePoint;		// 拠点スコア
	public SpriteText m_RankingAllianceMemberNum;	// メンバー数
	public SpriteText m_RankingAllianceLevel;		// 拠点レベル
	public SpriteText m_RankingAllianceTowerNum;	// だんじょん
	public SpriteText m_RankingRecruitState;		//勧誘の状態

	public PackedSprite m_Rank;

	public NationalFlag m_Nation;

	/// <summary>
	/// Caps a score at 99999999999999 for display; for example 123456789012345 is shown as
	/// 99999999999999, and smaller values pass through unchanged.
	/// </summary>
	private long ClipMaxScore( long score )
	{
		return System.Math.Min( score, 99999999999999L );
	}

	// リストをセットアップ
	public void Set(SIM_RankingTypeAllianceData ranking, Callback dlgt)
	{
		// A null record is ignored, so any earlier record and callback stay in place.
		if (ranking == null) return;

		m_Ranking = ranking;
		m_TapCallback = dlgt;
	}

	private void Start()
	{
		if ( m_Ranking == null ) return;

		m_RankingNo.Text				= System.Convert.ToString( m_Ranking.rank );
		m_RankingAllianceButtonName.Text = m_Ranking.name;
		m_RankingAlliancePoint.Text		= System.Convert.ToString( ClipMaxScore( m_Ranking.score ) );
		m_RankingAllianceMemberNum.Text	= System.Convert.ToString( m_Ranking.member_num );
		m_RankingAllianceLevel.Text		= System.Convert.ToString( m_Ranking.level );
		m_RankingAllianceTowerNum.Text	= System.Convert.ToString( m_Ranking.dungeon_num );
		m_RankingRecruitState.Text		= Alliance.GetRecruitmentStateName( m_Ranking.recruit_flg );

		// 納品中は明るさを半分に
		if( m_Ranking.recruit_flg == 2 )
		{
			// Color is a struct, so it is copied, its alpha is halved (1.0 becomes 0.5) and the
			// copy is written back.
			Color setColor = m_RankingRecruitState.Color;
			setColor.a *= 0.5f;
			m_RankingRecruitState.Color = setColor;
		}

		SIM_RankingTypeAllianceData.RANKINGTYPE_ALLIANCE type = (SIM_RankingTypeAllianceData.RANKINGTYPE_ALLIANCE)m_Ranking.type;

		int iPlaySetting = 0;

		// 表示のアニメ設定
		switch( type )
		{
		case SIM_RankingTypeAllianceData.RANKINGTYPE_ALLIANCE.BASE:
			iPlaySetting = 0;
			break;
		// Type values not listed here share the NORMAL case and get setting 1.
		default:
		case SIM_RankingTypeAllianceData.RANKINGTYPE_ALLIANCE.NORMAL:
			iPlaySetting = 1;
			break;
		case SIM_RankingTypeAllianceData.RANKINGTYPE_ALLIANCE.SEVERE:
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
