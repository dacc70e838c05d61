/*
 * Script data: the group to heal and how much it recovers.
 */
namespace AnimLog.Script
{
	/** 回復演出 */
	public class Heal : BaseAction
	{
		public StagePosition	m_Who = new StagePosition();
		public int				m_Recover;
	}
}
