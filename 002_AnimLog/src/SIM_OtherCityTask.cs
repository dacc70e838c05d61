/// <summary>
/// One task running at another of the player's bases ("other_town_task" list), shown in the
/// base list: what runs there (name), on field (lx, ly), ending at tm.
/// </summary>
public class SIM_OtherCityTask
{
	public int		field_id;	// フィールドID
	public int		lx;			// X座標
	public int		ly;			// Y座標
	public string	name;		// 内容
	public long		tm;			// 終了時刻

	public SIM_OtherCityTask()
	{
	}
}
