/// <summary>
/// One row of the raid ranking (raid_point is the reply's "raid_score").
/// </summary>
public class SIM_RankingTypeRaidData
{
	public int		rank;				// 順位
	public int		id;					// ユーザーID
	public string	name;				// ユーザー名
	public long		raid_point;			// 襲撃ポイント
	public int		rank_last_week;		// 先週の順位
	public int		rank_max;			// 最高順位
	public int		win_max;			// 最大連勝数
}
