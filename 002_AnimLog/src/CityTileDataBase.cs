/// <summary>
/// Master data of city tiles: one Type row per tile id and one Level row per tile id and level.
/// Both arrays are filled by AppGlobal.ParseCityTileTypeDataBase / ParseCityTileLevelDataBase
/// from the "tile_type" and "tile_level" lists, whose keys are the field names.
/// </summary>
public class CityTileDataBase
{
	/// <summary>
	/// Tile categories compared with Type.category, which is a plain number (1 is a resource
	/// tile, 3 a castle), so these are int constants rather than an enum.
	/// </summary>
	public class TILE_CATEGORY
	{
		public const int TILE_FIELD			= 0;	// 空き地
		public const int TILE_RARE_RESOURCE	= 2;	// 資源レア売り
	}

	/// <summary>
	/// Tile ids named by the code.
	/// </summary>
	public enum TYPE
	{
		CASTLE_KING		= 2040,	// 君主城
	}

	public class Type
	{
		public int		id;						// タイルID
		public string	name = string.Empty;	// 名前
		public int		category;				// カテゴリ (1:資源 3:城)
		public int		lev_max;				// 最大レベル
		public int		rebuild_after_tile;		// 最大レベルから建て替えた後のタイルID (0:なし)
		public int		is_leave;				// 離脱施設フラグ
		public int		is_touch;				// タッチ可能フラグ
		public int		is_battle;				// 戦闘施設フラグ
		public int		castle_lev;				// 建設に必要な城レベル
		public int		university_lev;			// 建設に必要な大学レベル
		public int		size_w;					// 横のチップ数
	}

	public class Level
	{
		public int		id;						// タイルID
		public int		level;					// レベル
		public int		wood;					// 必要木材
		public int		stone;					// 必要石材
		public int		iron;					// 必要鉄
		public int		time;					// 建設秒数
		public int		a_val;					// 効果値 (資源タイルは生産量)
	}

	public Type[]	type;
	public Level[]	level;
}
