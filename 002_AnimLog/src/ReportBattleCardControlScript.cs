using UnityEngine;

using ReportNS;

/// <summary>
/// The cards of both sides on the battle report screen: each side's commander and its six monster
/// slots, with levels and troops before and after the battle. The losing side's cards are greyed.
/// They show in the card view (SHOWMODE.CARDINFO) and hide while the players' info is shown.
/// </summary>
[AddComponentMenu("")]
public class ReportBattleCardControlScript : MonoBehaviour
{
	// パーツ
	public GameObject	m_AttackCards;			// 攻撃側のカード
	public GameObject	m_DefenseCards;			// 防衛側のカード
	public SpriteText	m_AttackCommander;		// 攻撃側の将軍
	public SpriteText	m_DefenseCommander;		// 防衛側の将軍
	public SpriteText[]	m_AttackMonsters;		// 攻撃側のモンスター (6枠)
	public SpriteText[]	m_DefenseMonsters;		// 防衛側のモンスター (6枠)

	/// <summary>
	/// Fills the cards from the battle detail. result is the attacking side's result; the
	/// defending side's is its inverse.
	/// </summary>
	public void Setup( SimReportBattleDetailResponse response, Report.BTL_END_RESULT result )
	{
		SIM_ReportBattleDetail detail = response.data;

		SetupSide( m_AttackCommander, m_AttackMonsters, detail.comm_a,
			new SIM_ReportBattleDetail.SIM_BattleMonster[] { detail.mons_a0, detail.mons_a1, detail.mons_a2, detail.mons_a3, detail.mons_a4, detail.mons_a5 },
			result );
		SetupSide( m_DefenseCommander, m_DefenseMonsters, detail.comm_d,
			new SIM_ReportBattleDetail.SIM_BattleMonster[] { detail.mons_d0, detail.mons_d1, detail.mons_d2, detail.mons_d3, detail.mons_d4, detail.mons_d5 },
			ReportContextScript.InvertResult( result ) );
	}

	public void SetShowMode( SHOWMODE mode )
	{
		bool show = ( mode == SHOWMODE.CARDINFO );
		if( m_AttackCards ) {
			m_AttackCards.SetActive( show );
		}
		if( m_DefenseCards ) {
			m_DefenseCards.SetActive( show );
		}
	}

	// 片側のカード
	private void SetupSide( SpriteText commander_text, SpriteText[] monster_texts,
		SIM_ReportBattleDetail.SIM_BattleCommander commander, SIM_ReportBattleDetail.SIM_BattleMonster[] monsters,
		Report.BTL_END_RESULT result )
	{
		Color col = ( result == Report.BTL_END_RESULT.LOSE ) ? Color.gray : Color.white;

		if( commander_text ) {
			// id 0: 将軍なし
			if( commander == null || commander.id == 0 ) {
				commander_text.Text = string.Empty;
			} else {
				commander_text.Text = string.Format( "{0} Lv{1}>{2}", commander.name, commander.lev_before, commander.lev_after );
			}
			commander_text.SetColor( col );
		}

		if( monster_texts == null ) {
			return;
		}
		for( int i = 0 ; i < monster_texts.Length && i < monsters.Length ; i++ ) {
			if( monster_texts[i] == null ) {
				continue;
			}
			SIM_ReportBattleDetail.SIM_BattleMonster mns = monsters[i];
			// id 0 か 戦闘前の兵数 0: 空き枠
			if( mns == null || mns.id == 0 || mns.hc_before == 0 ) {
				monster_texts[i].Text = string.Empty;
			} else {
				monster_texts[i].Text = string.Format( "{0} Lv{1}>{2} {3}>{4}",
					Report.GetMonsterName( mns.id, mns.lev_awake, mns.edition_type ),
					mns.lev_before, mns.lev_after, mns.hc_before, mns.hc_after );
			}
			monster_texts[i].SetColor( col );
		}
	}
}
