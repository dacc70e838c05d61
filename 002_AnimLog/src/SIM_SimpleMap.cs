/// <summary>
/// The mini map: its centre and the towns and arena towers drawn on it.
/// </summary>
public class SIM_SimpleMap
{
	public class Town
	{
		public int	lx;		// X座標
		public int	ly;		// Y座標
		public int	type;	// 種類
	}

	public class Tower
	{
		public int	lx;		// X座標
		public int	ly;		// Y座標
	}

	public int		center_x;	// 中心X
	public int		center_y;	// 中心Y
	/// <summary>
	/// towns and towers stay null when the reply has no such list.
	/// </summary>
	public Town[]	towns;		// ミニマップ（施設）
	public Tower[]	towers;		// ミニマップ（闘技場）

	public SIM_SimpleMap()
	{
	}
}
