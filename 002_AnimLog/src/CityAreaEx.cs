/// <summary>
/// Which of the town's 35 expandable areas are open. The town and field-detail replies send one
/// byte per area ("areas"), non-zero meaning open; the area a grid square belongs to comes from
/// the city area list held by AppGlobal. The areas only matter on towns that use area expansion
/// (IsValid, set from the field type).
/// </summary>
public class CityAreaEx
{
	/// <summary>
	/// Number of expandable areas in a town.
	/// </summary>
	private const int AREA_MAX = 35;

	private static byte[]	m_open = new byte[AREA_MAX];

	/// <summary>
	/// True while the current town uses area expansion.
	/// </summary>
	public static bool IsValid { get; set; }

	/// <summary>
	/// Stores the open state of every area. Copies at most AREA_MAX values; a null array leaves
	/// the state as it was.
	/// </summary>
	public static void SetOpen(byte[] areas)
	{
		if (areas == null) return;

		byte[] open = new byte[AREA_MAX];
		System.Array.Copy(areas, open, System.Math.Min(areas.Length, AREA_MAX));
		m_open = open;
	}

	/// <summary>
	/// The area containing grid square (x, z), or -1 when it lies in none.
	/// </summary>
	public static int GetNo(int x, int z)
	{
		return AppGlobal.GetCityAreaId(x, z);
	}

	/// <summary>
	/// Whether area no is open. A number outside 0..AREA_MAX-1 (such as -1 for "no area") is
	/// never open.
	/// </summary>
	public static bool IsOpen(int no)
	{
		if (no < 0 || no >= m_open.Length) return false;
		return m_open[no] != 0;
	}

	/// <summary>
	/// Whether the area holding grid square (x, z) is open. On a town without area expansion
	/// every square counts as open.
	/// </summary>
	public static bool IsOpen(int x, int z)
	{
		if (!IsValid) return true;
		return IsOpen(GetNo(x, z));
	}
}
