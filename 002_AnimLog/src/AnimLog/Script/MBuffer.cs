/*
 * Script data: the group the buff applies to; m_Data starts out null.
 */
namespace AnimLog.Script
{
	/** バフ演出 */
	public class MBuffer : BaseAction
	{
		public StagePosition	m_Who = new StagePosition();
		public BufferData		m_Data;
	}
}
