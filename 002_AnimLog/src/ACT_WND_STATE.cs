/// <summary>
/// Which dialog of the action game is open (or waiting).
/// </summary>
public enum ACT_WND_STATE
{
	NONE,
	OK,
	NO_TOUCH,
	INFO,
	CHAT,
	EXIT,
	ERROR,
	REVIVE_A,
	REVIVE_B,
	REVIVE_WAIT,
	REVIVE_FRIEND_A,
	REVIVE_FRIEND_B,
	REVIVE_FRIEND_C,
	REVIVE_FRIEND_D,
}
