/// <summary>
/// Everything the town reply (Town.do / OpeningTown.do) carries, as read by
/// SimGotoCityResponse.Parse. The optional lists stay null when the reply leaves them out or
/// sends them empty.
/// </summary>
public class SIM_GotoCityData
{
	public long						server_tm;				// サーバー時刻
	public long						reload_time;			// データ再取得時刻
	public int						field_id;				// フィールドID
	public string					field_name;				// フィールドの名前
	public int						field_type;				// フィールドタイプ (2:範囲拡張あり)
	public int						lev;					// レベル
	public int						vari;					// バリエーション
	public int						castle_tile_level;		// 城のレベル
	public int						university_tile_level;	// 大学のレベル
	public int						hp_now;					// 現在HP
	public int						hp_max;					// 最大HP
	public int						headcount_now;			// 実際に使用している戦士の出現責任数
	public int						monster_max;			// 戦士の出現責任数の最大値
	public SIM_ValidSize			valid_size;				// 街のサイズ
	public int						build_sametime;			// 同時建設可能数
	public int						build_reserve_free;		// 現在消化している予約建てゴールド分
	public int						build_reserve_cp;		// 利用可能予約建てクリスタル分
	public int						now_build_sametime;		// 現在の同時建築数
	public int						now_build_reserve;		// 現在の予約建て数
	public int						tutorial_mode;			// チュートリアルモード
	public int						tutorial_val;			// チュートリアルモードで使われる施設ID
	public int						final_area_flag;		// 最終エリアフラグ

	public SIM_QuestData			quest;					// クエスト
	public SIM_SupportData			support;				// 支援兵
	public SIM_SkitData				skit;					// 掛け合い
	public SIM_ResourceData			res;					// 資源総数 ("resource")
	public SIM_CityTileData[]		tiles;					// 全てのタイルデータ
	public SIM_CityRoad				road;					// 町中の道コマンド情報
	public TileTypeCount[]			tile_type_count;		// 町中のタイルカウント数
	public int[]					workers_house_boost;	// 内政官ブースト ("workers_house_touch_boost")
	public float[]					support_build_bonus;	// 支援兵建設ボーナス
	public SupportCrystalBonus[]	support_crystal_bonus;	// 支援兵クリスタル増加

	public SIM_CityTaskBuild[]		task_build;				// タスクレベルアップ
	public SIM_CityTaskDestroy[]	task_destroy;			// タスク破棄
	public SIM_CityTaskCreate[]		task_create;			// タスク生産
	public SIM_CityTaskSortie[]		task_sortie;			// タスク派兵
	public SIM_CityTaskReturn[]		task_return;			// タスク帰還
	public SIM_OtherCityTask[]		other_town_task;		// 他城で行っているタスク

	public SIM_News					news;					// ニュース情報
	public SIM_PopupMessageList[]	popup_message_list;		// ポップアップメッセージ
	/// <summary>
	/// The war summary ("war_summary_msg"), as a board log with id -1; null when absent.
	/// </summary>
	public SIM_AllianceBbsWarLog	war_summary;			// 戦況情報
	public SIM_RecommendAlliance[]	recommend_alliance;		// 同盟推奨
	public SIM_InvitationAlliance[]	invite_alliance;		// 同盟勧誘
	public SIM_Feed[]				feed;					// フィード
	public string					commander_employment;	// 将軍雇用
	public SIM_OfficerMessage		officer_message;		// 内政官メッセージ
	public SIM_CitySelection[]		selection;				// 戦況予想

	public SIM_GotoCityData()
	{
	}
}
