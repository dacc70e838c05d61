/// <summary>
/// Forced damage kinds.
/// </summary>
public enum ACT_DAMAGE
{
	FORCE_DAMAGE,
	FORCE_PHY_DAMAGE,
}
