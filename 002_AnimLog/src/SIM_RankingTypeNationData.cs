/// <summary>
/// One row of the nation ranking; each row is a nation, so id is the nation.
/// </summary>
public class SIM_RankingTypeNationData
{
	/// <summary>
	/// Badge of the row ("type"), shown as frames 0, 1 and 2.
	/// </summary>
	public enum RANKINGTYPE_ARENA
	{
		DAN_GOLD,		// 金
		DAN_SLIVER,		// 銀
		DAN_NORMAL,		// 通常
	}

	public int		type;			// 表示の種類 (RANKINGTYPE_ARENA)
	public int		rank;			// 順位
	public int		id;				// 陣営ID
	public string	name;			// 陣営名
	public long		score;			// スコア
	public int		player_num;		// プレイヤー数
	public int		alliance_num;	// 同盟数
}
