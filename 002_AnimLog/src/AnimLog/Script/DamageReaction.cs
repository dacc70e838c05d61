/*
 * Script data: the group that takes damage and the amount of damage.
 */
namespace AnimLog.Script
{
	/** ダメージ値の表示とＨＣの減少 */
	public class DamageReaction : BaseAction
	{
		public StagePosition	m_Who = new StagePosition();
		public int				m_Damage;
		/** ダメージ後のヒットカウント */
		public int				m_HC;
	}
}
