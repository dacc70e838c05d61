/*
 * Script data for a skill effect: its count, target position and effect type.
 */
namespace AnimLog.Script
{
	/** 技のエフェクト：m_Count が１以下なら単体、それ以上なら m_Pos のマスク全体に出す */
	public class AttackEffect : BaseAction
	{
		public int				m_Count;
		public StagePosition	m_Pos = new StagePosition();
		public int				m_EffectType;
	}
}
