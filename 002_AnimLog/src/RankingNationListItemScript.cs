/*
 * Fills one nation row of a ranking list from the record given to Set: rank number, rank badge,
 * flag, name, score, player count and alliance count. Start only draws what Set stored before it
 * ran, and a later Set does not redraw the row. Unlike the alliance, personal, raid and rank rows,
 * this row takes no tap callback.
 */
using UnityEngine;

[AddComponentMenu("")]
public class RankingNationListItemScript : MonoBehaviour
{
	protected SIM_RankingTypeNationData m_Ranking = null;
	
	public SpriteText m_RankingNo;
	public SystemText_Active2Script m_NameText;
	
	public PackedSprite m_Rank;
	
    public NationalFlag m_Nation;

	public SpriteText m_Score;
	public SpriteText m_PlayerNum;
	public SpriteText m_AllianceNum;
	private long ClipMaxScore( long score )
	{
		return System.Math.Min( score, 99999999999999L );
	}
	
	// リストをセットアップ
	public void Set(SIM_RankingTypeNationData ranking )
	{
		if (ranking == null) return;
		m_Ranking = ranking;
	}
	
	private void Start()
	{
		if ( m_Ranking == null ) return;
		
		m_RankingNo.Text				= System.Convert.ToString( m_Ranking.rank );
		
		SIM_RankingTypeNationData.RANKINGTYPE_ARENA type = (SIM_RankingTypeNationData.RANKINGTYPE_ARENA)m_Ranking.type;
		
		int iPlaySetting = 0;
		
		switch( type )
		{
		case SIM_RankingTypeNationData.RANKINGTYPE_ARENA.DAN_GOLD:
			iPlaySetting = 0;
			break;
		// Types outside the three listed get setting 1, the same as DAN_SLIVER.
		default:
		case SIM_RankingTypeNationData.RANKINGTYPE_ARENA.DAN_SLIVER:
			iPlaySetting = 1;
			break;
		case SIM_RankingTypeNationData.RANKINGTYPE_ARENA.DAN_NORMAL:
			iPlaySetting = 2;
			break;
		}
		
		m_Rank.PlayAnim( 0, iPlaySetting );
		m_Rank.PauseAnim();
		
		// The nation record's id is the value that picks the flag.
		m_Nation.Initialize( m_Ranking.id, false );
		
		m_NameText.Text = m_Ranking.name;
		
		m_Score.Text = m_Ranking.score.ToString();
		m_PlayerNum.Text = m_Ranking.player_num.ToString();
		m_AllianceNum.Text = m_Ranking.alliance_num.ToString();
	}
}
