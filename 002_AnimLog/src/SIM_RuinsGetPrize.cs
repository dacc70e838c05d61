/// <summary>
/// The prize of a cleared ruin (RuinsGetPrize.do); prize_str is the text of what was given.
/// </summary>
public class SIM_RuinsGetPrize
{
	/// <summary>
	/// One prize item: its kind, id and count.
	/// </summary>
	public class Prize
	{
		public int		type;		// 種類
		public int		id;			// ID
		public int		num;		// 数
	}

	public int		ruins_id;		// 遺跡ID
	public int		user_id;		// ユーザーID
	public int		level;			// レベル
	public string	name;			// 遺跡名
	public string	prize_str;		// 賞品の説明
}
