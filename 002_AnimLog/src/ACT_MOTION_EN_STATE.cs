/// <summary>
/// Enemy motion states.
/// </summary>
public enum ACT_MOTION_EN_STATE
{
	NONE = -1,
	IDLE,
	WALK,
	ATTACK01,
	DAMAGE,
	DOWN,
	SMN_END,
	NUM,
}
