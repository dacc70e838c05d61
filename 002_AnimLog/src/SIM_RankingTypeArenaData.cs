/// <summary>
/// One row of the arena ranking.
/// </summary>
public class SIM_RankingTypeArenaData
{
	public int		rank;				// 順位
	public int		id;					// ユーザーID
	public string	name;				// ユーザー名
	public long		duel_point;			// 戦技場ポイント
	public int		rank_last_week;		// 先週の順位
	public int		rank_max;			// 最高順位
	public int		win_max;			// 最大連勝数
}
