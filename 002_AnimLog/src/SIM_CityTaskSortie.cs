/// <summary>
/// A sortie task: unit unit_idx (0-based) led by commander commander_id marching from field
/// from_field_id to (x, y), arriving at tm. cancel 0 forbids cancelling.
/// </summary>
public class SIM_CityTaskSortie
{
	public long		id;				// バッチID
	public int		from_field_id;	// 出発フィールドID
	public int		unit_idx;		// 軍番号 (0から)
	public int		commander_id;	// 将軍ID
	public int		x;				// X座標
	public int		y;				// Y座標
	public long		tm;				// 到着時刻
	public int		cancel;			// キャンセル可能フラグ

	public SIM_CityTaskSortie()
	{
	}
}
