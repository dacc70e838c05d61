/// <summary>
/// The part of the 64x64 town grid that can be seen, as the reply's town_x0, town_x1, town_y0
/// and town_y1 (bytes, 0..255). A value type, so the readers fill it in place.
/// </summary>
public struct SIM_ValidSize
{
	public byte	town_x0;	// 左端
	public byte	town_x1;	// 右端
	public byte	town_y0;	// 下端
	public byte	town_y1;	// 上端
}
