/// <summary>
/// Darkness levels of a boss floor.
/// </summary>
public enum ACT_ENB_DARKNESS_TYPE
{
	NONE,
	DARKNESS_1,
}
