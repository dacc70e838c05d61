/// <summary>
/// Enemy attacks (rows of the enemy attack table).
/// </summary>
public enum ACT_ATTACK_EN
{
	NONE = -1,
	GOBFI_ATTACK01,
	NUM,
}
