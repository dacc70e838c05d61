/*
 * Script data: which side's commander the cut-in shows, and which command.
 */
namespace AnimLog.Script
{
	/** 指揮官コマンドのカットイン */
	public class CutIn_Commander : BaseAction
	{
		public Report.BTL_SIDE_KIND	m_Side;
		public int					m_CommandID;
	}
}
