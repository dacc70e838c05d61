/// <summary>
/// The purchase history (PackHistory.do): the cards drawn, newest as the server orders them.
/// </summary>
public class SIM_ShopPackHistory
{
	/// <summary>
	/// One drawn card with the pack it came from and when.
	/// </summary>
	public class HistoryMonster
	{
		public SIM_Monster	monster;		// 獲得したモンスター
		public int			pack_id;		// パックID
		public string		pack_name;		// パック名
		public long			timestamp;		// 獲得時刻 (ミリ秒)
	}

	public HistoryMonster[]	monsters;		// 履歴
}
