/// <summary>
/// A facility destroy task on town grid (tx, ty).
/// </summary>
public class SIM_CityTaskDestroy
{
	public int		tx;			// X座標
	public int		ty;			// Y座標

	public SIM_CityTaskDestroy()
	{
	}
}
