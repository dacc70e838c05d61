/// <summary>
/// Result of a selection pack draw (GachaSelectionExec.do), filled by
/// SimShopPackGachaSelectionExecResponse: the candidates, how many may be held and at what price,
/// and the retries left.
/// </summary>
public class SIM_ShopPackGachaSelectionExec
{
	/// <summary>
	/// One candidate; monster is set only for a monster prize.
	/// </summary>
	public class Array
	{
		public int			prize_type;		// 賞品の種類 (100:モンスター 200:アイテム)
		public int			prize_id;		// 賞品ID
		public SIM_Monster	monster;		// モンスター
		public int			is_hold;		// 保留中フラグ
	}

	public SIM_ResourceData		resource;			// 資源
	public Array[]				array;				// 候補 (無いときnull)
	public string[]				telop;				// テロップ
	public int					hold_num;			// 保留できる数
	public int					hold_cp;			// 保留に必要なCP
	public int					remain_retry_num;	// 残りリトライ回数
	public int					retry_cp;			// リトライに必要なCP
}
