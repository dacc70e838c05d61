/// <summary>
/// Reply of Trade.do: the exchange rate in percent and the resources after the trade.
/// </summary>
public class SIM_Trade
{
	public int					trade_rate;		// 交換レート (%)
	public SIM_ResourceData		resource;		// 資源
}
