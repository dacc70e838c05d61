/*
 * Script data for a shooting motion: who shoots and the attack type.
 */
namespace AnimLog.Script
{
	/** 射撃モーション */
	public class Attack_Shoot : BaseAction
	{
		public StagePosition	m_Who = new StagePosition();
		public int				m_Type;
	}
}
