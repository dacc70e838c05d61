/// <summary>
/// Elements of an attack, used as indexes of the per-element values (NUM of them); NONE (-1) is no element.
/// </summary>
public enum ACT_ATTRIBUTE
{
	NONE = -1,
	FIRE,
	WATER,
	WIND,
	THUNDER,
	NUM,
}
