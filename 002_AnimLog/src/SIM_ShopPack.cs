/// <summary>
/// One pack of the shop lineup (filled by SimShopPack.Parse). Each pack has up to three draw
/// buttons g1..g3: the draw type, the ticket it takes, the price and how many cards it gives.
/// Times ending in _c are absolute client times made from the relative seconds the server sends.
/// </summary>
public class SIM_ShopPack
{
	/// <summary>
	/// High-low pack state: wins in a row, the bonus time and the price once it runs out.
	/// </summary>
	public class HighLow
	{
		public int		win_num;				// 連勝数
		public int		base_cost;				// 基本価格
		public int		next_prize_num;			// 次の賞品数
		public int		t_bonus_tm;				// ボーナス残り秒数
		public int		t_over_cp;				// ボーナス終了後のCP
		public string	t_over_button_name;		// ボーナス終了後のボタン名
		public long		t_bonus_tm_c;			// ボーナス終了時刻(クライアント時刻)
	}

	public int		id;						// パックID
	public int		level;					// レベル

	public int		g1_type;				// ボタン1 種別
	public int		g1_ticket_type;			// ボタン1 チケット種別
	public int		g1_point_base;			// ボタン1 基本価格
	public int		g1_point;				// ボタン1 価格
	public int		g1_point_sub;			// ボタン1 割引
	public int		g1_multi_num;			// ボタン1 連続回数
	public int		g1_card_num;			// ボタン1 枚数
	public string	g1_button_name;			// ボタン1 名前
	public string	g1_ticket_name;			// ボタン1 チケット名
	public int		g1_ticket_num;			// ボタン1 必要チケット数

	public int		g2_type;				// ボタン2 種別
	public int		g2_ticket_type;			// ボタン2 チケット種別
	public int		g2_point_base;			// ボタン2 基本価格
	public int		g2_point;				// ボタン2 価格
	public int		g2_point_sub;			// ボタン2 割引
	public int		g2_multi_num;			// ボタン2 連続回数
	public int		g2_card_num;			// ボタン2 枚数
	public string	g2_button_name;			// ボタン2 名前
	public string	g2_ticket_name;			// ボタン2 チケット名
	public int		g2_ticket_num;			// ボタン2 必要チケット数

	public int		g3_type;				// ボタン3 種別
	public int		g3_ticket_type;			// ボタン3 チケット種別
	public int		g3_point_base;			// ボタン3 基本価格
	public int		g3_point;				// ボタン3 価格
	public int		g3_point_sub;			// ボタン3 割引
	public int		g3_multi_num;			// ボタン3 連続回数
	public int		g3_card_num;			// ボタン3 枚数
	public string	g3_button_name;			// ボタン3 名前
	public string	g3_ticket_name;			// ボタン3 チケット名
	public int		g3_ticket_num;			// ボタン3 必要チケット数

	public int		status;					// 状態
	public int		ticket_num;				// 所持チケット数
	public int		is_ticket_only;			// チケット専用フラグ
	public string	message;				// 説明
	public string	name;					// パック名
	public string	image;					// 画像名
	public string	term_message;			// 期間の説明
	public int		is_box;					// ボックスガチャフラグ
	public int		is_boss;				// 迎撃(ボス)パックフラグ
	public long		mode_tm;				// モード残り秒数
	public long		mode_tm_c;				// モード終了時刻(クライアント時刻)
	public HighLow	high_low;				// ハイ＆ロー情報 (無いときnull)
	public int		is_selection;			// セレクションパックフラグ
	public int		is_rate_view;			// 提供割合表示フラグ
}
