/// <summary>
/// Flags of a flying shot.
/// </summary>
public enum ACT_FLY_FLAG
{
	NONE,
	PLAY,
}
