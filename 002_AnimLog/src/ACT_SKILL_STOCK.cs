/// <summary>
/// Stocked skills; NONE is none.
/// </summary>
public enum ACT_SKILL_STOCK
{
	NONE = -1,
	NUM,
}
