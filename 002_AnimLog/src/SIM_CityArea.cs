/// <summary>
/// One expandable area of the city grid. It covers grid x..x+w-1 and y..y+h-1, both ends
/// inclusive; floor is the ground set the area belongs to. Areas arrive sorted by floor.
/// </summary>
public class SIM_CityArea
{
	public int	id;		// エリアID
	public int	x;		// 左端のグリッドX
	public int	y;		// 下端のグリッドZ
	public int	w;		// 幅
	public int	h;		// 高さ
	public int	floor;	// 地面の番号
}
