using UnityEngine;

/// <summary>
/// The info panel of one side of a battle report: the player, the player's alliance and the
/// field the side fought from. The screen's buttons beside it open them.
/// </summary>
[AddComponentMenu("")]
public class ReportBattlePlayerInfoScript : MonoBehaviour
{
	// パーツ
	public SpriteText	m_UserName;
	public SpriteText	m_AllianceName;
	public SpriteText	m_FieldName;

	public void Setup( SIM_ReportList.SIM_Report.SIM_Battle.SIM_Player player )
	{
		if( m_UserName ) {
			m_UserName.Text = player.user_name;
		}
		if( m_AllianceName ) {
			m_AllianceName.Text = player.alliance_name;
		}
		if( m_FieldName ) {
			m_FieldName.Text = player.field_name;
		}
	}
}
