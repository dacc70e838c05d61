/// <summary>
/// What opened a boss's chance: one of the ailments or one of the elements.
/// </summary>
public enum ACT_CHANCE_BOSS_ID
{
	NONE,
	STAGGER,
	POISON,
	FLINCH,
	PARALYSIS,
	FREEZE,
	STUN,
	SLEEP,
	BURN,
	KB,
	CURSE,
	FIRE,
	WATER,
	WIND,
	THUNDER,
}
