/// <summary>
/// An item received when leaving a city, keyed by the tile id and the tile's value.
/// </summary>
public class SIM_CityLeaveGetItem
{
	public int	tile_id;	// タイルID
	public int	tile_val;	// タイルの値
}
