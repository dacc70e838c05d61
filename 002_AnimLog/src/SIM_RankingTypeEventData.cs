/// <summary>
/// One row of an event ranking. A missing score, value_1 or value_2 reads as -1.
/// </summary>
public class SIM_RankingTypeEventData
{
	public int		rank;				// 順位
	public int		id;					// ID
	public string	name;				// 名前
	public long		score;				// スコア
	public int		value_1;			// 値1
	public int		value_2;			// 値2
	public int		value_3;			// 値3
	public int		arena_award_grade;	// 戦技場の称号
	public int		type;				// 表示の種類
	public int		nation;				// 陣営
}
