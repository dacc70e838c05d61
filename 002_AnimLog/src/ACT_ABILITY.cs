/// <summary>
/// A player's abilities.
/// </summary>
public enum ACT_ABILITY
{
	SELF_CURE,
	ENAGY_SAVE,
	BASE_BUST_RATE,
	EXTRA_BUST_RATE,
	PASSIVE_BUST_RATE,
	SABOTAGE_PROB,
}
