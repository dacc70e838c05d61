/// <summary>
/// Player attacks (rows of the player attack table).
/// </summary>
public enum ACT_ATTACK_PL
{
	NONE = -1,
	NUM,
}
