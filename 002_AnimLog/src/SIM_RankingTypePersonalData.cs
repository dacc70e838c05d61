/// <summary>
/// One row of a personal ranking (total, attack or defence).
/// </summary>
public class SIM_RankingTypePersonalData
{
	/// <summary>
	/// Badge of the row ("type"), shown as frames 0, 1 and 2.
	/// </summary>
	public enum RANKINGTYPE_PERSONAL
	{
		GOLD,		// 金
		NORMAL,		// 通常
		SEVEROTY,	// 上位
	}

	public int		id;					// ユーザーID
	public int		rank;				// 順位
	public string	name;				// ユーザー名
	public int		population;			// 人口
	public long		total;				// 総合
	public long		attack;				// 侵攻
	public long		defense;			// 防衛
	public int		arena_award_grade;	// 戦技場の称号
	public int		type;				// 表示の種類 (RANKINGTYPE_PERSONAL)
	public int		nation;				// 陣営
}
