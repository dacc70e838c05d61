/// <summary>
/// Everything the field map reply (FieldMap.do) carries, as read by SimFieldMap.Parse.
/// </summary>
public class SIM_FieldMapData
{
	public long						server_tm;				// 時刻
	public long						reload_time;			// データ再取得時刻
	public SIM_ResourceData			res;					// リソース情報 ("resource")
	public SIM_Field[]				fields;					// フィールドリスト
	/// <summary>
	/// users and alliances are null when the reply leaves the list out.
	/// </summary>
	public SIM_Field_User[]			users;					// ユーザーリスト
	public SIM_Field_Alliance[]		alliances;				// 同盟リスト
	public string					friendly_message;		// フレンドリーメッセージ
	public string					inviolability_message;	// 無敵化状態説明メッセージ
	/// <summary>
	/// null when the reply has no "march".
	/// </summary>
	public SIM_Field_March			march;					// 行軍リスト
	public SIM_CityTaskSortie[]		task_sortie;			// 出撃タスク
	public int						sortie_count;			// 出撃済タスク数
	public int						sortie_unit;			// 出撃単位数
	public SIM_CityTaskReturn[]		task_return;			// 帰還状態
	public int						return_unit;			// 帰還単位数
	public SIM_OtherCityTask[]		other_town_task;		// 他都市タスク
	public SIM_QuestData			quest;					// クエストデータ
	public SIM_SupportData			support;				// 救援行軍データ
	public SIM_SkitData				skit;					// skitデータ
	public SIM_News					news;					// 新着お知らせ件数情報
	public SIM_Bookmark[]			bookmarks;				// ブックマーク情報
	/// <summary>
	/// The three base lists are empty arrays until a reply that has them is read.
	/// </summary>
	public SIM_BaseBuild[]			baseBuilds = new SIM_BaseBuild[0];	// 基地リスト ("base_build")
	public SIM_BaseBuild[]			baseRemoves = new SIM_BaseBuild[0];	// 基地リスト(アイテム削除) ("base_remove")
	public SIM_BaseBuild[]			landRemoves = new SIM_BaseBuild[0];	// 地形リスト(アイテム削除) ("land_remove")
	public SIM_SimpleMap			smap;					// ミニマップ情報 ("simple_map")
	public int						tutorial_mode;			// チュートリアルモード
	public int						tutorial_val;			// チュートリアルモードで使われる施設ID

	public SIM_FieldMapData()
	{
	}
}
