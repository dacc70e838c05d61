/// <summary>
/// One page of the ruins the player or the alliance found (RuinsList.do).
/// </summary>
public class SIM_RuinsList
{
	/// <summary>
	/// One ruin: where it is, its guardian's HP and whether it can still be attacked.
	/// </summary>
	public class Ruin
	{
		public long		ruins_id;		// 遺跡ID
		public int		user_id;		// 発見したユーザーID
		public int		field_id;		// フィールドID
		public int		field_lx;		// X座標
		public int		field_ly;		// Y座標
		public int		field_type;		// フィールドの種類
		public string	field_name;		// 場所の名前
		public string	name;			// 遺跡名
		public int		status;			// 状態
		public long		discovery_tm;	// 発見時刻
		public long		limit_tm;		// 期限
		public int		hp;				// 残りHP
		public int		hp_max;			// 最大HP
		public int		alliance_flg;	// 同盟の遺跡か
		public int		alliance_id;	// 同盟ID
		public int		is_discovery;	// 自分が発見したか
		public int		is_attack;		// 攻撃できるか
		public int		battle_count;	// 戦闘回数
	}

	public int		type;			// 一覧の種類
	public int		page;			// ページ
	public int		page_max;		// 最大ページ
	public int		num_all;		// 全件数
	public int		num_user;		// 自分の件数
	public int		num_alliance;	// 同盟の件数
	public Ruin[]	ruins;			// 遺跡
}
