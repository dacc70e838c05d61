/// <summary>
/// A monster production task: num of monster mons_id (with its awake level and edition) made
/// for unit unit_idx (0-based), ending at tm.
/// </summary>
public class SIM_CityTaskCreate
{
	public int		unit_idx;			// 軍番号 (0から)
	public int		mons_id;			// モンスターID
	public int		mons_awake_level;	// 覚醒レベル
	public int		mons_edition_type;	// エディション種別
	public int		num;				// 生産数
	public long		tm;					// 終了時刻

	public SIM_CityTaskCreate()
	{
	}
}
