/// <summary>
/// Header of a ranking page (RankingNetAccessScript.parseField): which ranking it is, the page,
/// the captions of an event ranking and the list of event tabs.
/// </summary>
public class SIM_RankingCommon
{
	/// <summary>
	/// Ranking kinds as the server sends them in "type"; they choose which ranking_* array of
	/// SIM_Ranking is filled. Any other value is an event ranking (SIM_RankingEvent.type). The
	/// knight-order rankings are 14 to 16, the types RankingNetAccessScript.getForm does not send
	/// (15 and 16 with a view type).
	/// </summary>
	public enum RANKINGTYPE
	{
		ALLIANCE,					// 同盟
		POWER,						// 個人(総合)
		KILL,						// 個人(侵攻)
		FC,							// 個人(防衛)
		DEFEAT,						// 個人(撃破)
		NATION,						// 陣営
		ARENA,						// 戦技場
		ARENA_STOCK,				// 戦技場(先週)
		RAID,						// 襲撃
		RAID_REINFORCEMENT,			// 襲撃(功績)
		RANK_ARENA = 14,			// 騎士団ランキング
		RANK_ARENA_TOTAL = 15,		// 年間ランキング
		RANK_ARENA_TOTAL_LAST = 16,	// 年間ランキング(前年度)
	}

	/// <summary>
	/// The same "type" values seen from the screen: which view shows the page.
	/// </summary>
	public enum RANKING_TYPE
	{
		ALLIANCE			= RANKINGTYPE.ALLIANCE,					// 同盟ランキング
		PERSONAL_TOTAL		= RANKINGTYPE.POWER,					// 個人(総合)
		PERSONAL_ATTACK		= RANKINGTYPE.KILL,						// 個人(侵攻)
		PERSONAL_DEFENCE	= RANKINGTYPE.FC,						// 個人(防衛)
		NATION				= RANKINGTYPE.NATION,					// 陣営ランキング
		ARENA				= RANKINGTYPE.ARENA,					// 戦技場
		ARENA_LAST_WEEK		= RANKINGTYPE.ARENA_STOCK,				// 戦技場：先週の結果
		RAID				= RANKINGTYPE.RAID,						// 投擲イベント
		RAID_LAST_WEEK		= RANKINGTYPE.RAID_REINFORCEMENT,		// 投擲イベント：先週の結果
		RANK				= RANKINGTYPE.RANK_ARENA,				// ランキングランキング
		RANK_TOTAL			= RANKINGTYPE.RANK_ARENA_TOTAL,			// ランキングランキング:総合
		RANK_LAST			= RANKINGTYPE.RANK_ARENA_TOTAL_LAST,	// ランキングランキング:最終結果
	}

	public int					res_code;			// 結果コード
	public int					type;				// ランキングの種類 (RANKINGTYPE / イベント種別)
	public int					page;				// ページ
	public int					page_max;			// 最大ページ
	public int					blink_cursor_line;	// 点滅させる行
	public string				str_tm;				// 集計時刻の文字列
	public string				name;				// ランキング名
	public int					is_event;			// イベントランキングか (1:イベント)
	public string				tab_name;			// イベントのタブ名
	public string				score_caption;		// スコアの見出し
	public string				caption_1;			// 見出し1
	public string				caption_2;			// 見出し2
	public string				caption_3;			// 見出し3
	public SIM_RankingEvent[]	_event;				// イベントのタブ ("event", 無いときnull)
	public int					my_nation;			// 自分の陣営
}
