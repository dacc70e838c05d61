/// <summary>
/// Whether a guard is up.
/// </summary>
public enum ACT_GUARD_FLAG
{
	OFF,
	ON,
}
