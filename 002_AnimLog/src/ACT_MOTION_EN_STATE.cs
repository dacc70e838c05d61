/// <summary>
/// Enemy motion states.
/// </summary>
public enum ACT_MOTION_EN_STATE
{
	NONE = -1,
	IDLE,
	DOWN,
	SMN_END,
	NUM,
}
