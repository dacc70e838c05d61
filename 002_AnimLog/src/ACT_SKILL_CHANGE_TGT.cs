/// <summary>
/// What a skill change alters: damage, critical chance, or the build-up of one ailment.
/// </summary>
public enum ACT_SKILL_CHANGE_TGT
{
	DMG,
	CRITICAL_CHANCE,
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
}
