/// <summary>
/// One row of the alliance ranking.
/// </summary>
public class SIM_RankingTypeAllianceData
{
	/// <summary>
	/// Badge of the row ("type"), shown as frames 0, 1 and 2.
	/// </summary>
	public enum RANKINGTYPE_ALLIANCE
	{
		BASE,		// 基本
		NORMAL,		// 通常
		SEVERE,		// 上位
	}

	public int		id;				// 同盟ID
	public int		rank;			// 順位
	public int		group_num;		// グループ数
	public int		level;			// レベル
	public int		dungeon_num;	// ダンジョン数
	public string	name;			// 同盟名
	public long		score;			// スコア
	public int		recruit_flg;	// 募集状態 (2:納品中)
	public int		member_num;		// メンバー数
	public int		type;			// 表示の種類 (RANKINGTYPE_ALLIANCE)
	public int		nation;			// 陣営
}
