/// <summary>
/// Status changes a character can carry: the player's own, then the ailments dealt by a player,
/// an enemy and a boss, each group in the order poison, paralysis, freeze, stun, sleep, burn, curse.
/// </summary>
public enum ACT_STATUS_CHANGE
{
	NONE,
	PL_MUTEKI,				//	無敵
	PL_SKILL_AILMENT,		//	スキルによる状態異常

	PL_ST_DMG_POISUN,
	PL_ST_DMG_PARALYSIS,
	PL_ST_DMG_FREEZE,
	PL_ST_DMG_STUN,
	PL_ST_DMG_SLEEP,
	PL_ST_DMG_BURN,
	PL_ST_DMG_CURSE,

	EN_ST_DMG_POISUN,
	EN_ST_DMG_PARALYSIS,
	EN_ST_DMG_FREEZE,
	EN_ST_DMG_STUN,
	EN_ST_DMG_SLEEP,
	EN_ST_DMG_BURN,
	EN_ST_DMG_CURSE,

	ENB_ST_DMG_POISUN,
	ENB_ST_DMG_PARALYSIS,
	ENB_ST_DMG_FREEZE,
	ENB_ST_DMG_STUN,
	ENB_ST_DMG_SLEEP,
	ENB_ST_DMG_BURN,
	ENB_ST_DMG_CURSE,
}
