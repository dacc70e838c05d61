/// <summary>
/// What awakening one commander costs: the price and success rate in CP and in DP, and the CP of
/// a retry after a failure when one is offered.
/// </summary>
public class SIM_CommanderAwake
{
	public int		cp;				// CPでの価格
	public int		dp;				// DPでの価格
	public int		rate_cp;		// CPでの成功率
	public int		rate_dp;		// DPでの成功率
	public bool		can_retry_cp;	// 失敗時にCPでリトライできるか
	public int		retry_cp;		// リトライのCP
}
