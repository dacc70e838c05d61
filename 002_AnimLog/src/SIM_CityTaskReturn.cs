/// <summary>
/// A return task: unit unit_idx (0-based) led by commander commander_id coming back from
/// (x, y) to field from_field_id, arriving at tm. immediate tells whether it may return at once.
/// </summary>
public class SIM_CityTaskReturn
{
	public long		id;				// バッチID
	public int		from_field_id;	// フィールドID
	public int		unit_idx;		// 軍番号 (0から)
	public int		commander_id;	// 将軍ID
	public int		x;				// X座標
	public int		y;				// Y座標
	public long		tm;				// 到着時刻
	public int		immediate;		// 即時帰還可能フラグ

	public SIM_CityTaskReturn()
	{
	}
}
