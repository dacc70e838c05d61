/// <summary>
/// Enemy attacks (rows of the enemy attack table).
/// </summary>
public enum ACT_ATTACK_EN
{
	NONE = -1,
	NUM,
}
