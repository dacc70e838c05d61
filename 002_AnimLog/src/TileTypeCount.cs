/// <summary>
/// How many tiles of one kind stand, and how many may: sent as a positional triple
/// [id, count, count_max], e.g. [12, 3, 5] means tile 12 with 3 placed out of 5.
/// </summary>
public class TileTypeCount
{
	public int	id;			// タイルID
	public int	count;		// 現在数
	public int	count_max;	// 上限数
}
