/// <summary>
/// Charge state of an attack.
/// </summary>
public enum ACT_CHARGE_STATE
{
	NONE,
}
