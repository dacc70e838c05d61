/// <summary>
/// One feed entry shown in the town ("feed" list).
/// </summary>
public class SIM_Feed
{
	public long		time;		// 時刻
	public long		uniq_id;	// ユニークID
	public string	detail;		// 内容
}
