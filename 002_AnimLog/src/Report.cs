/*
 * Static helpers that turn report data into display strings. Monster, skill and commander names
 * come from AppGlobal master tables, rarity prefixes and fixed labels come from MLTable, and the
 * result and date lines come from the report in ReportContextScript.Current. Each monster-name
 * overload that takes a SIM_Monster splits it into id, awake level and edition type and forwards
 * to the int overload, so callers without a unit can use the int forms directly. ResultText and
 * TimeStampText read that shared current report and return an empty string when it is absent. The
 * nested enums name report kinds, battle sides, results and buff kinds used by the list rows and
 * battle logs.
 */
using System;
using System.Text;

/// <summary>
/// レポート関係の文章
/// </summary>
public static class Report {
	// レポートのID数
	// (Define.REPORT_ID.RID_MAX+1)に依存しているので変更の際はこちらもチェック
	public const int REPORT_ID_MAX = 17;
	// 本文のテキスト最大数
	public const int REPORT_MAIN_TEXT_MAX = 1024;
	// 詳細のテキスト最大数
	public const int REPORT_DETAIL_TEXT_MAX = 24576;
	// 白兵戦ログ文字分割制御文字
	public const char	SCRIPT_SPLIT_CODE = ' ';

	// 先頭に戻るページ
	public const int	REPORT_TOP_PAGE = 1;

	///
	/// マスターテーブルから引いた値へアクセスします
	///

	#region MonsterGirl_Access
	// マスターテーブルから必要な文字列を引いてくる関数たち

	public static BTL_SIDE_KIND	GetPlayerSide( int type ) {
		// Maps a report type to the side the viewing player fought on. Only the eight listed types
		// count as attack; every other value, including unknown ones, falls to defense. For
		// example, type 15 gives ATTACK and type 14 gives DEFENSE.
		switch( type ) {
		// 攻撃
		case 1:		case 6:		case 8:		case 10:	case 15:
		case 17:	case 20:	case 22:
			return BTL_SIDE_KIND.ATTACK;

		// 防衛
		default:
			return BTL_SIDE_KIND.DEFENSE;
		}
	}

	// 名前のみ
	public static string			GetMonsterNameNoRarity( SIM_Monster mns ) {
		// 分解
		var	m_id		= mns.m_id;
		// A unit without unique data is treated as awake level 0, and one without edition data as
		// edition type 0, so the int overload always receives plain numbers.
		var	awake_level	= (mns.uniqData != null) ? mns.uniqData.awake_level : 0;
		var	edition_type= (mns.edition != null)  ? mns.edition.type       : 0;
		return GetMonsterNameNoRarity( m_id, awake_level, edition_type );
	}
	// 名前のみ	ユニットに依存しないように
	public static string			GetMonsterNameNoRarity( int id, int awake_level, int edition_type ) {
		// 名前を出してくる
		var	mst	= AppGlobal.GetMonster( id );

		// The master name is combined with the awake level and edition type by AppGlobal; unlike
		// GetMonsterName, no rarity label is put in front.
		return AppGlobal.GetMonsterAwakeName( mst.name, awake_level, edition_type );
	}


	// 名前のみ＋ランク
	public static string			GetMonsterName( SIM_Monster mns ) {
		// 分解
		var	m_id		= mns.m_id;
		var	awake_level	= (mns.uniqData != null) ? mns.uniqData.awake_level : 0;
		var	edition_type= (mns.edition != null)  ? mns.edition.type       : 0;
		return GetMonsterName( m_id, awake_level, edition_type );
	}
	// 名前のみ＋ランク	ユニットに依存しないように
	public static string			GetMonsterName( int id, int awake_level, int edition_type) {
		// 名前を出してくる
		var	mst	= AppGlobal.GetMonster( id );

		// Same lookup as GetMonsterNameNoRarity with the GetRarity label prepended. For rarity 4
		// that label is empty, so the result equals the name without rarity.
		return GetRarity( mst.rarity ) + AppGlobal.GetMonsterAwakeName( mst.name, awake_level, edition_type );
	}

	// スキルの名前を出してくる
	public static string			GetSkillName( int id ) {
		var	mst = AppGlobal.GetMonsterSkill( id );
		return mst.name;
	}

	// 指揮官のレア度を出してくる
	public static string			GetCommanderRarity( int id ) {
		// 先に数値を出してからの GetRarity
		return GetRarity(GetCommanderRarityLevel( id ));
	}

	// レア度 数値->文字
	public static string			GetRarity( int num ) {
		// Rarity 0 and any value outside 0 to 4, negatives included, share the first label. Values
		// 1 to 3 each get their own label, and 4 gets an empty string, so nothing is prepended for
		// it.
		switch( num ) {
		case 0:
		default:		return MLTable.GetString( 1290 );
		case 1:			return MLTable.GetString( 1291 );
		case 2:			return MLTable.GetString( 1292 );
		case 3:			return MLTable.GetString( 1293 );
		case 4:			return string.Empty;
		}
	}

	/// <summary>
	/// Raw rarity number of a commander from the master table; GetCommanderRarity turns it into a
	/// label through GetRarity.
	/// </summary>
	public static int			GetCommanderRarityLevel( int id ) {
		var	mst = AppGlobal.GetCommander( id );
		return mst.rarity;
	}

	// 指揮官のコマンド名を出してくる
	public static string			GetCommanderCommand( int id ) {
		var	mst = AppGlobal.GetCommanderCommand( id );
		return mst.name;
	}
	// 指揮官のコマンド説明を出してくる
	public static string			GetCommanderCommandMessage( int id ) {
		var	mst = AppGlobal.GetCommanderCommand( id );
		return mst.desc;
	}

	/// <summary>
	/// Front positions are tested before back ones, so a mask holding any of P1 to P3 returns false
	/// even when back bits are also set. A mask with none of the six bits, such as 0, also returns
	/// false.
	/// </summary>
	public static bool IsBackPos(int posmask)
	{
		// 前衛
		if((posmask & (byte)Define.POS.P1) != 0) return false;
		if((posmask & (byte)Define.POS.P2) != 0) return false;
		if((posmask & (byte)Define.POS.P3) != 0) return false;
		
		// 後衛
		if((posmask & (byte)Define.POS.P4) != 0) return true;
		if((posmask & (byte)Define.POS.P5) != 0) return true;
		if((posmask & (byte)Define.POS.P6) != 0) return true;

		// ここにはこないはず
		return false;
	}


	/// <summary>
	/// Each of these three helpers returns one fixed MLTable string.
	/// </summary>
	public static string			WeaponName( int type ) {
		return MLTable.GetString( 3464 );
	}
	public static string			HospitalName() {
		return MLTable.GetString( 3465 );
	}
	public static string			OfficerName() {
		return MLTable.GetString( 3600 );
	}

	#endregion


	#region Arena_REPORT

	/// <summary>
	/// Puts the winner's user name into the [USER_01] placeholder and the winner's alliance into
	/// [ALLIANCE_01] of the text shown to an onlooker.
	/// </summary>
	private static string	OtherResultText( string winner_name, string winner_alliance ) {
		string	line = MLTable.GetString( 3629 );
		line = line.Replace( "[USER_01]",     winner_name );
		line = line.Replace( "[ALLIANCE_01]", winner_alliance );
		return line;
	}

	/// <summary>
	/// Result worded from the viewer's own side. Any value other than WIN or LOSE, including
	/// RESULT_MAX, reads as a draw.
	/// </summary>
	private static string	PlayerResultText( Report.BTL_END_RESULT result ) {
		switch( result ) {
		case Report.BTL_END_RESULT.WIN:		return MLTable.GetString( 3626 );
		case Report.BTL_END_RESULT.LOSE:	return MLTable.GetString( 3627 );
		default/*DRAW*/:					return MLTable.GetString( 3628 );
		}
	}

	// テキスト生成
	public static string		ResultText() {
		// 無い場合
		if(	ReportContextScript.Current		== null ||
			ReportContextScript.Current	.battle	== null ) {
			// A current report without battle data has no result to describe.
			return string.Empty;
		}

		// 攻撃側視点決め打ち
		BTL_END_RESULT	attaker = ReportContextScript.ResultAttackSide();
		// 表示関連につき内部表現が攻撃して発生しても防衛視点にして表現する例外があります
		bool	is_force_defense = false;
		// Types 27 and 28 set the flag. A viewer who defended then skips the defender branch below
		// and gets the onlooker wording.
		switch( ReportContextScript.Current.type ) {
		case 27:	case 28:						// 英雄戦は報告が多重
			is_force_defense = true;
			break;

		default:
			is_force_defense = false;
			break;
		}

		// 攻撃側として参戦していた場合
		if( ServerComWork.userID == ReportContextScript.Current.battle.attack.user_id ) {
			// The attacker is checked first, so a user id that matches both sides gets the
			// attacker wording.
			return PlayerResultText( attaker );
		}
		// 防衛側として参戦していた場合
		else if( (ServerComWork.userID == ReportContextScript.Current.battle.defense.user_id) && false == is_force_defense) {
			// The result is stored from the attacker's side and is inverted for a defending
			// viewer, so an attacker LOSE reads as a WIN here.
			return PlayerResultText( ReportContextScript.InvertResult( attaker ) );
		}
		// 第三者が見ていた場合
		else switch( attaker ) {
		// Onlooker view: WIN names the attacking player and alliance, LOSE names the defending
		// ones, and anything else uses the draw text.
		case Report.BTL_END_RESULT.WIN:		// 攻撃側勝利
			return OtherResultText( ReportContextScript.Current.battle.attack.user_name
								  , ReportContextScript.Current.battle.attack.alliance_name );
		case Report.BTL_END_RESULT.LOSE:	// 攻撃側敗北
			return OtherResultText( ReportContextScript.Current.battle.defense.user_name
								  , ReportContextScript.Current.battle.defense.alliance_name );
		default:							// ドロー
			return MLTable.GetString( 3630 );
		}
	}

	// 開催日テキスト
	public static string		TimeStampText() {
		if( ReportContextScript.Current == null ) {
			return string.Empty;
		}

		// Date template whose [TIME_STAMP] placeholder receives the current report's timestamp in
		// MEDIUM date style.
		string line = MLTable.GetString( 2171 );
		line = line.Replace( "[TIME_STAMP]", BundleInfo.GetSystemDateTime0( ReportContextScript.Current.timestamp
																		  , BundleInfo.DateStyle.MEDIUM ) );
		return line;
	}
	#endregion

	/// <summary>
	/// レポート戦闘種別
	/// </summary>
	public enum REPORT_BATTLE_KIND
	{
		/// <summary>
		/// ReportListItemScript casts a report's sub_type to this enum, so declaration order fixes
		/// the numbers: UNKNOWN is 0, ATTACK is 1, and DEFENCE_DAMAGE is 7. Reordering the members
		/// changes which summary a row shows.
		/// </summary>
		UNKNOWN,					// 不明

		ATTACK,						// 攻撃:
		ATTACK_ROBBERY,				// 攻撃:略奪
		ATTACK_DAMAGE,				// 攻撃:被害あり

		DEFENCE,					// 防衛:
		DEFENCE_SUPPORT,			// 防衛:援軍
		DEFENCE_ROBBERY,			// 防衛:略奪
		DEFENCE_DAMAGE,				// 防衛:被害あり
	}

	// 戦闘マップ種別
	public enum BTL_MAP_TYPE
	{
		NONE,
		BALLISTA, // バリスタ
	}

	public enum BTL_SKL_BUF_ACT_KIND {
		NONE,
		ADD,
		DELETE,
		CONF,
		BREAK,
		IN,
		SUB,
		ICON_ADD,
		ICON_DEL,
		ACT_MAX
	}
	public enum BTL_SKL_BUF_TYPE
	{
		NONE,
		ACTIVE_RATE = 0,
		ACTIVE_ALPHA,
		ACTIVE_BETA,
		STARTUP_RATE,
		STARTUP_ALPHA,
		STARTUP_BETA,
		SHIFT_RATE,
		SHIFT_ALPHA,
		SHIFT_BETA,
		PIERCE_RATE,
		PIERCE_ALPHA,
		PIERCE_BETA,
		SWEEP_RATE,
		SWEEP_ALPHA,
		SWEEP_BETA,
		DAMAGE,
		WAIT_TURN,
		EFFECTIVE_TURN,
		ABILITY_RATE,
		ABILITY_ALPHA,
		ABILITY_BETA,
		ABILITY_TURN,
		STARTUP_TURN,
		TYPE_MAX
	}

	public enum BTL_BUF_ACT_KIND {
		NONE,
		ADD,
		DELETE,
		CONF,
		BREAK,
		IN,
		SUB,
		ICON_ADD,
		ICON_DEL,
		ACT_MAX
	}
	public enum BTL_BUF_TYPE {
		NONE,
		ATTACK,
		DEFENCE,
		INTELLI,
		SPEED,
		OCCUPY,
		RANGE,
		GUARD,
		BARRIER,
		STUN,
		FIRST_STRIKE,
		COUNTER,
		SKILL_ALL_FIRES,
		SKILL_PROHIBITED,
		SKILL_INVALID,
		GUARD_IGNORE,
		BARRIER_IGNORE,
		PURSUIT,
		PROVOKE,
		
		ATTACK_UP,
		DEFENSE_UP,
		INTELLI_UP,
		SPEED_UP,
		OCCUPY_UP,
		RANGE_UP,
		
		ATTACK_DOWN,
		DEFENSE_DOWN,
		INTELLI_DOWN,
		SPEED_DOWN,
		OCCUPY_DOWN,
		RANGE_DOWN,
		ILLNESS,
		ILLNESS_ATTACK,
		ILLNESS_DEFENCE,
		ILLNESS_INTELLI,
		ILLNESS_SPEED,
		ILLNESS_RANGE,
		ILLNESS_BARRIER,
		ILLNESS_GUARD,
		ILLNESS_COUNTER,
		ILLNESS_PURSUIT,
		NOTSKILL_ACTIVE,
		NOTSKILL_ABILITY,
		NOTSKILL_STARTUP,
		NOTSKILL_PASSIVE,
		POISON,
		DEADLY_POISON,
		AVOID,
		CONFUSION,
		CHARM,
		REDUCTION,
		BLIND,
		PRE,
		SLOW,
		RESURRECTION,
		HEALING,
		DOUBLE_ATTACK,
		DOUBLE_SKILL,
		ARMOR,
		ARMOR_SKILL,
		DOUBLE_ACTION,
		COPY,
		PERSISTENT_BUFF,
		PERSISTENT_DEBUFF,
		PREVENT_DEBUFF,
		TURN,
		
		RACE_INSECT,
		RACE_BEAST,
		RACE_DEMIHUMAN,
		RACE_UNDEAD,
		RACE_SPIRIT,
		RACE_CRYPTID,
		RACE_GIANT,
		RACE_DEVIL,
		RACE_DRAGON,
		RACE_ALL,
		RACE_QUESTION,
		DECOY_COUNTER,
		DECOY_DEATH,
		TYPE_MAX
	}
	
	/// <summary>
	/// ATK and BTL_SIDE_ATTACK_ID are aliases of ATTACK (0), and KIND_MAX is 2, the number of
	/// sides.
	/// </summary>
	public enum BTL_SIDE_KIND {
		ATTACK,
		DEFENSE,
		KIND_MAX,
		ATK = ATTACK,
		BTL_SIDE_ATTACK_ID = ATTACK,
	}
	
	/// <summary>
	/// ResultText and PlayerResultText treat every value that is neither WIN (0) nor LOSE (1) as a
	/// draw.
	/// </summary>
	public enum BTL_END_RESULT {
		WIN,
		LOSE,
		DRAW,
		RESULT_MAX
	}
	
	public enum BTL_TRAP_TYPE {
		ACT,
		ATTACK,
		SKILL
	}

	public enum BTL_TRAP_PLACE {
		ALL,
		ATTACK,
		DEFENCE,
	}

	public enum BTL_DAMAGE_TYPE {
		POISON
	}
}
