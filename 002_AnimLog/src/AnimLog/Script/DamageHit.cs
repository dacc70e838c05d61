/*
 * Script data: who is hit, the attack type, and a rate that defaults to 1.
 */
namespace AnimLog.Script
{
	/** 被弾演出 */
	public class DamageHit : BaseAction
	{
		public StagePosition	m_Who = new StagePosition();
		public int				m_Type;
		public float			m_Rate = 1.0f;
	}
}
