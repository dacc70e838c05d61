/// <summary>
/// Events the action game shares between its players, one class ActEvent_NAME each.
/// </summary>
public enum ACT_EVENT
{
	SYNC_INIT,
	SYNC_START,
	SET_POS,
	DAMAGE,
	DEAD,
	ALIVE,
	IKARI,
	CHANGE_TGT,
	SKILL_CHANGE,
	FLY_HIT_COUNT,
	NEXT_IN,
	DOOR_IN_OPEN,
	HEAL_STONE_GET,
	TAKARA_GET,
	GAME_OVER,
	EXIT,
	CHAT,
	CONTINUE_FRIEND_SEND,
	CONTINUE_FRIEND_RECV,
	HANYOU,
	DEBUG_SKILL_CHANGE,
	NUM,
}
