/// <summary>
/// The roads of a town, read from the reply's "road" object. roads holds one 64-bit row per grid
/// z; bit (63 - x), i.e. 0x8000000000000000 &gt;&gt; x, is set where a road lies at x.
/// </summary>
public class SIM_CityRoad
{
	public bool		road_enable;	// 道を表示するか
	public ulong[]	roads;			// 行ごとの道のビット (64行)
}
