/// <summary>
/// Forced damage kinds; NONE is an ordinary hit.
/// </summary>
public enum ACT_DAMAGE
{
	NONE = -1,
	FORCE_DAMAGE,
	FORCE_PHY_DAMAGE,
}
