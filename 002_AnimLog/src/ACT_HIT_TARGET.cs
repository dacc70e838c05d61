/// <summary>
/// Body parts an attack can aim at.
/// </summary>
public enum ACT_HIT_TARGET
{
	NONE,
	TARGET_LEGS,
}
