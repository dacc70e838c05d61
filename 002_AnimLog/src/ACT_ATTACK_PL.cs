/// <summary>
/// Player attacks (rows of the player attack table).
/// </summary>
public enum ACT_ATTACK_PL
{
	NONE = -1,
	WARRI_01_ATTACK01,
	NUM,
}
