/// <summary>
/// How a tower run ended.
/// </summary>
public enum ACT_CLEAR_TYPE
{
	NONE,
	NORMAL,
	GAME_OVER,
}
