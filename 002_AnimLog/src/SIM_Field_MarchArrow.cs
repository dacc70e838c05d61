/// <summary>
/// One march drawn as an arrow on the field map: from (sx, sy) to (ex, ey), arriving at tm.
/// </summary>
public class SIM_Field_MarchArrow
{
	public int	sx;		// 出発X
	public int	sy;		// 出発Y
	public int	ex;		// 到着X
	public int	ey;		// 到着Y
	public long	tm;		// 到着時刻

	public SIM_Field_MarchArrow()
	{
	}
}
