/// <summary>
/// An alliance recommended to a player without one ("recommend_alliance" list of the town reply).
/// </summary>
public class SIM_RecommendAlliance
{
	public int		job_id;			// 役職ID
	public string	alliance_name;	// 同盟名
	public int		alliance_id;	// 同盟ID
	public int		level;			// 同盟レベル
	public string	user_name;		// 盟主名
	public int		member;			// メンバー数
	public int		language;		// 言語
	public string	comment;		// コメント
}
