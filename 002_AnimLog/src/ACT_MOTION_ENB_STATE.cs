/// <summary>
/// Boss motion states.
/// </summary>
public enum ACT_MOTION_ENB_STATE
{
	NONE = -1,
	IDLE,
	WALK,
	ATTACK01,
	ATTACK02,
	DEAD,
	NUM,
}
