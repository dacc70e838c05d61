public class AwardDef
{
//=======================================
//	アワード種別定数
//=======================================
	public const int	SEASONEND_LOGIN			= 10200;	// シーズン最終日ログインボーナス
	/// <summary>
	/// Award types step by 100, from 10200 to 15200.
	/// </summary>
	public const int	FORTRESS				= 10300;	// 領地レベル
	public const int	FORTRESS_LVMAX			= 10400;	// 領地レベルが最大
	public const int	PRODUCT					= 10500;	// 生産量
	public const int	CAPACITY				= 10600;	// キャパシティ合計
	public const int	ALLIANCE_MEMBER			= 10700;	// 連合メンバー数
	public const int	BBS_WRITE				= 10800;	// 連合BBS書込み
	public const int	ALLIANCE_DONATION		= 10900;	// 連合寄付
	public const int	FRIEND_PRESENT			= 11000;	// 友達プレゼント
	public const int	MAIL_RECEIVE			= 11100;	// メール受信
	public const int	TOTAL_CRYSTAL			= 11200;	// クリスタル合計所持
	public const int	AUCTION_BID				= 11300;	// 交易出品
	public const int	AUCTION_RARITY			= 11400;	// 交易レア出品
	public const int	TOWNTILE_LVMAX			= 11500;	// 領地内のルーンレベルMax数
	public const int	SLAVE_MEMBER			= 11600;	// 徴用中の人材数
	public const int	BUILDPLAN				= 11700;	// 建設契約
	public const int	TOTAL_SCORE				= 11800;	// 獲得スコア合計
	public const int	ENEMY_LAND				= 11900;	// 防衛軍を打ち破った
	public const int	ENEMY_TOWN				= 12000;	// 常駐軍を打ち破った
	public const int	ROBBER					= 12100;	// 野盗掃討数
	public const int	BATTLE_PC				= 12200;	// 対人戦を行った
	public const int	REINFORCEMENT			= 12300;	// 勤王軍を派遣した
	public const int	BATTLE_SKILL			= 12400;	// 武将・武勲強化合成数
	public const int	MONSTER_COMBINE			= 12500;	// 武将・戦力合成数
	public const int	MONSTER_CREATE			= 12600;	// 武将・雇用/開墾数
	public const int	MONSTER_LEVELUP			= 12700;	// 武将・レベルアップ数
	public const int	UNIT_NUM				= 12800;	// 人材雇用数
	public const int	TOTAL_SOUL				= 12900;	// 野盗討伐・Lastミッション
	public const int	ATTACK_SCORE			= 13000;	// 攻撃獲得スコア
	public const int	DEFENSE_SCORE			= 13100;	// 防衛獲得スコア
	public const int	MONSTER_RARITY_SR		= 13200;	// 武将・レアリティSR獲得
	public const int	MONSTER_RARITY_R		= 13300;	// 武将・レアリティR獲得
	public const int	ITEM_RARITY_SR			= 13400;	// アイテム・レアリティSR獲得
	public const int	ITEM_RARITY_R			= 13500;	// アイテム・レアリティR獲得
	public const int	GACHA					= 13600;	// ガチャ・通常
	public const int	GACHA_CAMPAIGN			= 13700;	// ガチャ・キャンペーン
	public const int	GACHA_GOLD				= 13800;	// ガチャ・金銀宮
	public const int	JOB_LVMAX				= 13900;	// 武将・職業レベルMax
	public const int	ACTPLAY_CLEAR			= 14000;	// 戦乱ステージ・クリア
	public const int	DEFEAT_SCORE			= 14100;	// 防衛失敗獲得スコア
	public const int	RESURRECTION			= 14200;	// 死者の祭壇・復活
	public const int	DROPITEM				= 14300;	// 討伐確定ドロップ
	public const int	TREASURE_BOX			= 14400;	// お宝BOX解除
	public const int	ACTPLAY_CLEAR_ALLIANCE	= 14500;	// 戦乱ステージ連合クリア
	public const int	ACTPLAY_FRIEND_GHOST	= 14600;	// 戦乱ステージ親友武将参戦数
	public const int	WEAPON_LVMAX			= 14700;	// 武将・武器レベルMax
	public const int	LOGIN_CONTINUOUS		= 14800;	// 連続ログイン日数
	public const int	FRIEND_NUM				= 14900;	// 親友数
	public const int	TOTAL_USE_CP			= 15000;	// CP消費量合計
	public const int	QUEST_CLEAR				= 15100;	// クエストクリア
	public const int	TOTAL_DP				= 15200;	// DP獲得合計
	
	// 称号
	public const int	SURVIVOR				= 100000;	// 生存者
	public const int	SUCCESSOR				= 100100;	// 遺志を継ぐ者
	public const int	WITH_SUCCESSOR			= 100200;	// 遺志と共にある者
	public const int	WINNER					= 100300;	// 勝者
	public const int	THW_VICTOR				= 100400;	// 戦いと勝利に導く者
	public const int	HERO					= 100500;	// 英雄
}
