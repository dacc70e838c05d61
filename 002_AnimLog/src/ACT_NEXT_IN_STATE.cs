/// <summary>
/// Steps of entering the next floor.
/// </summary>
public enum ACT_NEXT_IN_STATE
{
	OK,
	FADE_OUT,
	FADE_IN,
	PREV_KAISOU,
	PREV_KAISOU_EVENT_END,
}
