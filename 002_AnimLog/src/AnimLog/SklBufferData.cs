/*
 * A plain holder for one skill buff event: its kind, its type and its value.
 */
namespace AnimLog
{
	/** スキルバフ（M-SKL-BUFF）のデータ */
	public class SklBufferData
	{
		public Report.BTL_SKL_BUF_ACT_KIND	m_Kind;
		public Report.BTL_SKL_BUF_TYPE		m_Type;
		public int							m_Val;
	}
}
