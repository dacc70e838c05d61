/// <summary>
/// Icon shown for a status change; the icons counted run from 0 to NUM, NONE (-1) shows none.
/// </summary>
public enum ACT_ST_ICON_TYPE
{
	NONE = -1,
	POISON,
	PARALYSIS,
	SLEEP,
	FREEZE,
	CURSE,
	STUN,
	BURN,
	ANGER,
	CAPTURE,
	STOP,
	AT_UP,
	DF_UP,
	MV_UP,
	AT_DOWN,
	DF_DOWN,
	MV_DOWN,
	HPSP_PLUS,
	DF_PLUS,
	NUM,
}
