/*
 * Wraps one report from a report list and exposes its type, opened state, raw timestamp and a
 * medium-style formatted date, plus a priority built from these.
 */
using Modal;
public class ReportDataAdapter
{
	public SIM_ReportList m_SimList;

	public SIM_ReportList.SIM_Report m_SimReport;

	public int GetPriority()
	{
		// Adds 2 for an unopened report and 1 for a report of type 2, so an unopened type-2 report
		// gives 3 and an opened report of another type gives 0.
		int num = 0;
		if (!this.GetOpenFlg())
		{
			num |= 2;
		}
		int type = this.m_SimReport.type;
		if (type == 2)
		{
			num |= 1;
		}
		return num;
	}

	public int GetReportType()
	{
		return this.m_SimReport.type;
	}

	public bool GetOpenFlg()
	{
		return this.m_SimReport.open_flg == 1;
	}

	private string ToTimeStamp(string sim)
	{
		return BundleInfo.GetSystemDateTime0(this.m_SimReport.timestamp, BundleInfo.DateStyle.MEDIUM);
	}

	public long Time()
	{
		return this.m_SimReport.timestamp;
	}

	public string TimeStampText()
	{
		return BundleInfo.GetSystemDateTime0(this.m_SimReport.timestamp, BundleInfo.DateStyle.MEDIUM);
	}

	protected enum PRIORITY_ORDER
	{
		TYPE_DEFENSE,
		OPENED
	}
}
