/// <summary>
/// Enemy attack hits (rows of the enemy hit table).
/// </summary>
public enum ACT_ATTACK_EN_HIT
{
	NONE = -1,
	GOBFI_ATTACK01,
	NUM,
}
