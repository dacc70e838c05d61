/// <summary>
/// Boss attacks (rows of the boss attack table).
/// </summary>
public enum ACT_ATTACK_ENB
{
	NONE = -1,
	MINOB_ATTACK01,
	MINOB_ATTACK02,
	NUM,
}
