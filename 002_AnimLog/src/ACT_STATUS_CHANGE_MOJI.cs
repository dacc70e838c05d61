/// <summary>
/// Status change captions.
/// </summary>
public enum ACT_STATUS_CHANGE_MOJI
{
	NONE = -1,
	COUNTER_ATK,
}
