/// <summary>
/// Kinds of dialog the action game opens.
/// </summary>
public enum ACT_WINDOW_TYPE
{
	CHAT,
	EXIT,
	ERROR,
	REVIVE_A,
	REVIVE_B,
	REVIVE_FRIEND_A,
	REVIVE_FRIEND_B,
	REVIVE_FRIEND_C,
	REVIVE_FRIEND_D,
}
