/// <summary>
/// One battle of a report (the battle detail reply): the report it belongs to and its
/// neighbours, both commanders, the six monster slots of each side before and after, the battle
/// script the AnimLog parser replays (newline-separated "CODE arg..." lines, kept as text) and the
/// result text ReportParseResult reads.
/// </summary>
public class SIM_ReportBattleDetail
{
	/// <summary>
	/// Effect types the battle script gives to moving effects (AnimLogEffectMoverScript).
	/// </summary>
	public enum BTL_EFF
	{
		BTLEFF_BULLET_MAGIC,		// 魔法弾
		BTLEFF_BULLET_ARROW,		// 矢
		BTLEFF_FIRE,				// 火
		BTLEFF_WORLD_FIRE,			// 全体火
		BTLEFF_ICE,					// 氷
		BTLEFF_WORLD_ICE,			// 全体氷
		BTLEFF_THUNDER,				// 雷
	}

	/// <summary>
	/// A side's commander. id 0 means no commander.
	/// </summary>
	public class SIM_BattleCommander
	{
		public int		id;				// 将軍マスターID
		public string	name;			// 名前
		public int		lev_before;		// 戦闘前レベル
		public int		lev_after;		// 戦闘後レベル
		public int		awake_exp;		// 獲得覚醒経験値
	}

	/// <summary>
	/// One monster slot. id 0, or hc_before 0, means the slot is empty; posmask holds the
	/// positions it stands on.
	/// </summary>
	public class SIM_BattleMonster
	{
		public int		id;				// モンスターマスターID
		public int		hc_before;		// 戦闘前の兵数
		public int		hc_after;		// 戦闘後の兵数
		public int		lev_before;		// 戦闘前レベル
		public int		lev_after;		// 戦闘後レベル
		public int		lev_awake;		// 覚醒レベル
		public int		stamina;		// スタミナ
		public int		edition_type;	// エディション種別
		public int		posmask;		// 配置位置のビット
	}

	public SIM_ReportList.SIM_Report	report;			// このレポート
	public int							page;			// レポート一覧のページ
	public SIM_ReportList.SIM_Report	prev_report;	// 前の戦闘 (無いときnull)
	public SIM_ReportList.SIM_Report	next_report;	// 次の戦闘 (無いときnull)
	public string						battle_script	= string.Empty;	// 戦闘スクリプト
	public string						result			= string.Empty;	// 結果テキスト
	public string						telop			= string.Empty;	// 戦闘終了時のテロップ

	public SIM_BattleCommander			comm_a;			// 攻撃側の将軍
	public SIM_BattleCommander			comm_d;			// 防衛側の将軍
	public SIM_BattleMonster			mons_a0;		// 攻撃側モンスター
	public SIM_BattleMonster			mons_a1;
	public SIM_BattleMonster			mons_a2;
	public SIM_BattleMonster			mons_a3;
	public SIM_BattleMonster			mons_a4;
	public SIM_BattleMonster			mons_a5;
	public SIM_BattleMonster			mons_d0;		// 防衛側モンスター
	public SIM_BattleMonster			mons_d1;
	public SIM_BattleMonster			mons_d2;
	public SIM_BattleMonster			mons_d3;
	public SIM_BattleMonster			mons_d4;
	public SIM_BattleMonster			mons_d5;
}
