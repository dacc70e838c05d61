/// <summary>
/// State of a revival asked of the server, for oneself or a friend.
/// </summary>
public enum ACT_RES_RESURRECTION
{
	NONE,
	NO,
	MYSELF_REQ,
	MYSELF_OK,
	MYSELF_NG,
	MYSELF_NG_ALREADY,
	FRIEND_REQ,
	FRIEND_OK,
	FRIEND_NG,
	FRIEND_NG_ALREADY,
	FRIEND_NG_EXIT,
}
