/// <summary>
/// Motion states of a player, as held in its m_motion_state; NONE (-1) is no state.
/// </summary>
public enum ACT_MOTION_PL_STATE
{
	NONE = -1,
	IDLE,
	WALK,
	ATTACK01,
	DAMAGE,
	DEAD,
	NUM,
}
