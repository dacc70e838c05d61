/*
 * Script data holding the wait length; it defaults to zero seconds.
 */
namespace AnimLog.Script
{
	/** 指定秒数（再生レート換算）待つ */
	public class Wait_Second : BaseAction
	{
		public float	m_Second;
	}
}
