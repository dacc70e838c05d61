/// <summary>
/// One page of reports of one list type, with the unread counts.
/// </summary>
public class SIM_ReportList
{
	/// <summary>
	/// One report. A battle report fills battle, an alliance notice fills alliance; the other
	/// stays at its empty default.
	/// </summary>
	public class SIM_Report
	{
		/// <summary>
		/// Both sides of a battle and its result.
		/// </summary>
		public class SIM_Battle
		{
			/// <summary>
			/// One side: the player, the player's alliance and the field the side came from.
			/// </summary>
			public class SIM_Player
			{
				public int		user_id;						// ユーザーID (0以下:なし)
				public string	user_name		= string.Empty;	// ユーザー名
				public int		alliance_id;					// 同盟ID (0以下:なし)
				public string	alliance_name	= string.Empty;	// 同盟名
				public string	field_name		= string.Empty;	// 場所の名前
				public int		lx;								// X座標
				public int		ly;								// Y座標
			}

			public SIM_Player	attack	= new SIM_Player();		// 攻撃側
			public SIM_Player	defense	= new SIM_Player();		// 防衛側
			public int			battle_result;					// 結果 (Define.WINLOSE)
			public int			battle_draw;					// 引き分けフラグ
			public string		caption	= string.Empty;			// 見出し
			public string		_string	= string.Empty;			// 本文 ("string")
		}

		/// <summary>
		/// An alliance notice: who sent it, from which alliance, to which alliance.
		/// </summary>
		public class SIM_Alliance
		{
			public string	from_user_name		= string.Empty;	// 送信者名
			public string	from_alliance_name	= string.Empty;	// 送信者の同盟名
			public string	to_alliance_name	= string.Empty;	// 宛先の同盟名
			public string	caption				= string.Empty;	// 見出し
			public string	_string				= string.Empty;	// 本文 ("string")
		}

		public int				report_id;			// レポートID
		public int				type;				// レポート種別
		public int				sub_type;			// サブ種別
		public int				open_flg;			// 既読フラグ (1:既読)
		public long				timestamp;			// 時刻 (ミリ秒)
		public SIM_Battle		battle;				// 戦闘情報
		public SIM_Alliance		alliance;			// 同盟情報
	}

	public int				type;					// リスト種別
	public int				page;					// ページ
	public int				page_max;				// 最大ページ
	public int				no_read_num_all;		// 未読数(全体)
	public int				no_read_num_other;		// 未読数(その他)
	public SIM_Report[]		reports;				// レポート
}
