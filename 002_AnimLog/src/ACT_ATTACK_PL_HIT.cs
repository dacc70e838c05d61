/// <summary>
/// Player attack hits (rows of the player hit table).
/// </summary>
public enum ACT_ATTACK_PL_HIT
{
	NONE = -1,
	WARRI_01_ATTACK01,
	NUM,
}
