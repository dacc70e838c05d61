/// <summary>
/// Result of one draw (GachaExec.do), filled by SimShopPackGachaExecResponse: the prizes, the
/// interceptor boss, high-low and arithmetic blocks when the pack has them (null otherwise), the
/// resources after the draw and the telop lines to show.
/// </summary>
public class SIM_ShopPackGachaExec
{
	/// <summary>
	/// One prize. monster is set only for a monster prize; the damage values are those the card
	/// dealt to the boss of an interceptor pack.
	/// </summary>
	public class Array
	{
		public int			prize_type;		// 賞品の種類 (100:モンスター 200:アイテム)
		public int			prize_id;		// 賞品ID
		public int			add_u_id;		// 追加されたユニークID
		public SIM_Monster	monster;		// 獲得したモンスター
		public int			damage_base;	// 基本ダメージ
		public int			effect;			// 効果
		public int			effect_mul;		// 効果倍率
		public int			damage;			// ダメージ
	}

	/// <summary>
	/// Interceptor boss state after the draw.
	/// </summary>
	public class Boss
	{
		public int			m_id;				// ボスのモンスターID
		public int			t_id;				// テクスチャID (無いとき-1)
		public int			hp;					// 残りHP
		public int			hp_max;				// 最大HP
		public int			mode_exec;			// 実行されたモード
		public int			mode_result;		// モードの結果
		public long			mode_tm;			// モード残り秒数
		public long			mode_tm_c;			// モード終了時刻(クライアント時刻)
		public string[]		telop;				// テロップ
		public int			is_change;			// モードが変わったか
		public string		mode_msg;			// モードのメッセージ
		public string		mode_annotation;	// モードの注釈
	}

	/// <summary>
	/// High-low state after the draw.
	/// </summary>
	public class HighLow
	{
		public long			t_bonus_tm;			// ボーナス残り秒数
		public long			t_bonus_tm_c;		// ボーナス終了時刻(クライアント時刻)
		public string[]		telop;				// テロップ
		public int			is_change;			// ボーナスが変わったか
		public string		t_bonus_msg;		// ボーナスのメッセージ
		public string		t_bonus_annotation;	// ボーナスの注釈
	}

	/// <summary>
	/// Arithmetic pack: only the telop lines it adds.
	/// </summary>
	public class Arithmetic
	{
		public string[]		telop;				// テロップ
	}

	public int					actplay_level;	// アクションのレベル (無いとき-1)
	public int					id;				// パックID
	public int					monster_now;	// 所持モンスター数
	public int					monster_max;	// 所持モンスター上限
	public int					ticket_num;		// 残りチケット数
	public Array[]				array;			// 賞品
	public Boss					boss;			// 迎撃ボス (無いときnull)
	public HighLow				high_low;		// ハイ＆ロー (無いときnull)
	public Arithmetic			arithmetic;		// 計算パック (無いときnull)
	public SIM_ResourceData		resource;		// 資源
	public int					next_multi_num;	// 次の連続回数
	public string[]				telop;			// テロップ
}
