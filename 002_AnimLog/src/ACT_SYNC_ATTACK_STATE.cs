/// <summary>
/// Steps of a boss attack shared by all players.
/// </summary>
public enum ACT_SYNC_ATTACK_STATE
{
	NONE,
	READY,
	READY_WAIT,
	READY_SEND_WAIT,
	READY_SEND_OK,
	READY_OK,
	TGT_CHANGE_LOCK,
	ACT_END,
	END_WAIT,
	END,
}
