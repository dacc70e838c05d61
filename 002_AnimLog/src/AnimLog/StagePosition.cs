/*
 * A new instance holds zero for both the side and the mask.
 */
namespace AnimLog
{
	/** ステージ上の位置（陣営と陣形のビットマスク） */
	public class StagePosition
	{
		public Report.BTL_SIDE_KIND	m_Side;
		public int					m_Pos;
	}
}
