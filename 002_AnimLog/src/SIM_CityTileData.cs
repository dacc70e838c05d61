/// <summary>
/// One tile of a town ("tiles" list): the facility (tile id) and its level standing at grid
/// (x, y), its unique id, the times its touch action becomes possible (t1) and full (t2), and
/// the item it holds.
/// </summary>
public class SIM_CityTileData
{
	public int		x;			// X座標
	public int		y;			// Y座標
	public int		tile;		// タイルID
	public int		lev;		// レベル
	public long		uniq;		// ユニークID
	public long		t1;			// タッチ可能時刻
	public long		t2;			// タッチ満タン時刻
	public int		item;		// アイテム

	public SIM_CityTileData()
	{
	}
}
