/// <summary>
/// Kind of an attack's damage.
/// </summary>
public enum ACT_AT_DAMAGE_TYPE
{
	RECOVERY,
	PHYSICAL,
	MAGIC,
	S_ATTACK,
	S_RECOVERY,
	PER,
}
