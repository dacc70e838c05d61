/*
 * Script data that holds the turn number the caption displays.
 */
namespace AnimLog.Script
{
	/** ターン開始のキャプション表示 */
	public class CaptionTurn : BaseAction
	{
		public int	m_TurnNum;
	}
}
