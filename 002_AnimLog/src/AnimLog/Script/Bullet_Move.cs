/*
 * Script data for one bullet: start and end positions, type and rate.
 */
namespace AnimLog.Script
{
	/** 弾の移動 */
	public class Bullet_Move : BaseAction
	{
		public StagePosition	m_From = new StagePosition();
		public StagePosition	m_To = new StagePosition();
		public int				m_Type;
		public float			m_Rate = 1.0f;
	}
}
