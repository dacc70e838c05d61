/// <summary>
/// Details of one field (FieldMapDetail.do), as read by SimFieldMapDetail.Response.Parse.
/// </summary>
public class SIM_FieldMapDetail
{
	/// <summary>
	/// Owner and durability of the land. hp_max 0 means the land is not held by battle.
	/// </summary>
	public class LandInfo
	{
		public int		hp;								// 耐久
		public int		hp_max;							// 最大耐久
		public int		user_id;						// 領主のユーザーID (0:なし)
		public string	user_name = string.Empty;		// 領主名
		public int		alliance_id;					// 同盟ID
		public string	alliance_name = string.Empty;	// 同盟名
		public int		parent_id;						// 親同盟ID
		public string	parent_name = string.Empty;		// 親同盟名
	}

	/// <summary>
	/// Where the ruins hint points; (-1, -1) when there is none.
	/// </summary>
	public struct RuinsHint
	{
		public int	tx;
		public int	ty;
	}

	public string				field_name;				// フィールド名
	public int					type;					// フィールドタイプ
	public int					sub_type;				// サブタイプ
	public int					lev;					// レベル
	public int					vari;					// バリエーション
	public int					field_x;				// X座標
	public int					field_y;				// Y座標
	public int					fortress_max;			// 施設の最大数
	public int					fortress_remain;		// 施設の残り数
	public int					is_sortie;				// 出撃可能
	public int					is_maneuver;			// 演習可能
	public int					is_reinforcement;		// 救援可能
	public int					is_fortress_build;		// 施設建造可能
	public int					is_fortress_destroy;	// 施設除却可能
	public int					is_land_remove;			// 地形撤去可能
	public int					is_town_operate;		// 街の操作可能
	public int					is_now_fortress_build;	// 施設建造中
	public int					is_now_fortress_destroy;// 施設除却中
	public int					is_now_land_remove;		// 地形撤去中
	public long					fortress_build_tm;		// 施設建造の終了時刻
	public long					fortress_destroy_tm;	// 施設除却の終了時刻
	public long					land_remove_tm;			// 地形撤去の終了時刻
	/// <summary>
	/// Five counts, one per CityDefine.FORTRESS_TYPE in order.
	/// </summary>
	public TileTypeCount[]		fortress_build;			// 施設建造物リスト
	public RuinsHint			ruins_hint;				// 遺跡ヒント
	public SIM_CityTileData[]	tiles;					// タイルリスト
	public SIM_CityRoad			road;					// 道データ
	public SIM_ValidSize		valid_size;				// 見渡せる街範囲
	public LandInfo				land_info;				// 地形情報

	public SIM_FieldMapDetail()
	{
	}
}
