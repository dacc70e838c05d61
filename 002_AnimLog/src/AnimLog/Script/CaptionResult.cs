/*
 * Script data that holds which battle result the caption shows.
 */
namespace AnimLog.Script
{
	/** 戦闘結果のキャプション表示 */
	public class CaptionResult : BaseAction
	{
		public Report.BTL_END_RESULT	m_Result;
	}
}
