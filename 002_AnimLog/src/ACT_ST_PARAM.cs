/// <summary>
/// Status ailments that build up from hits, used as indexes of the per-ailment values (NUM of them); NONE (-1) is no ailment.
/// </summary>
public enum ACT_ST_PARAM
{
	NONE = -1,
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
	NUM,
}
