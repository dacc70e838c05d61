/*
 * A plain holder for one buff event: its action kind, its target type and its value.
 */
namespace AnimLog
{
	/** バフ（M-BUFF）のデータ */
	public class BufferData
	{
		public Report.BTL_BUF_ACT_KIND	m_Kind;
		public Report.BTL_BUF_TYPE		m_Type;
		public int						m_Val;
	}
}
