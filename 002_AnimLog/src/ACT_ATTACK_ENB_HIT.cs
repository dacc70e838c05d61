/// <summary>
/// Boss attack hits (rows of the boss hit table).
/// </summary>
public enum ACT_ATTACK_ENB_HIT
{
	NONE = -1,
	MINOB_ATTACK01,
	MINOB_ATTACK02,
	NUM,
}
