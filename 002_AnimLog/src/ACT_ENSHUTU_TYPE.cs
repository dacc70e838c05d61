/// <summary>
/// Stage entrance effects.
/// </summary>
public enum ACT_ENSHUTU_TYPE
{
	NONE,
	DENGEKI,
}
