/// <summary>
/// One row of a knight-order ranking (the rank, yearly and last year's rankings).
/// </summary>
public class SIM_RankingTypeArenaRankData
{
	public int		rank;				// 順位
	public int		id;					// ユーザーID
	public string	name;				// ユーザー名
	public long		duel_score;			// スコア
	public int		rank_last_week;		// 先週の順位
	public string	rank_id;			// 階級
	public string	rank_id_best;		// 最高階級
}
