/// <summary>
/// One executive (officer) that can be employed: price, effects, contract and standby periods in
/// seconds, and the times those end.
/// </summary>
public class SIM_Executive
{
	public string	textName;				// 名前
	public int		numPrice;				// 価格
	public bool		canBuy;					// 雇用できるか
	public int[]	numEffectID;			// 効果ID
	public long		secondContract;			// 契約期間 (秒)
	public long		secondStandby;			// 待機期間 (秒)
	public long		secondContractLimit;	// 契約の終了時刻
	public long		secondStandbyLimit;		// 待機の終了時刻
}
