/// <summary>
/// A facility level-up (build) task on town grid (tx, ty): it raises tile to lev and ends at
/// tm. is_exec is not 0 while it runs and 0 while it is reserved; cancel 0 forbids cancelling.
/// </summary>
public class SIM_CityTaskBuild
{
	public long		id;			// バッチID
	public int		tile;		// タイルID
	public int		lev;		// レベル
	public int		tx;			// X座標
	public int		ty;			// Y座標
	public long		tm;			// 終了時刻
	public int		is_exec;	// 実行中フラグ (0:予約)
	public int		cancel;		// キャンセル可能フラグ

	public SIM_CityTaskBuild()
	{
	}
}
