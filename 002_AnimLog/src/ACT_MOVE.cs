/// <summary>
/// How a character moves.
/// </summary>
public enum ACT_MOVE
{
	NONE,
	SETTI,
}
